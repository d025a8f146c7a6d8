/*
 * Maps the AssetTypeScanningTarget entity onto a SQL table in the app schema for Entity Framework
 * Core, giving most properties column names that differ from their property names. EF Core calls
 * Configure when this configuration is applied to the model, and the mapping also links each
 * target to its scanning server, system report and asset group.
 */
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class AssetTypeScanningTargetMap : IEntityTypeConfiguration<AssetTypeScanningTarget>
    {
        public AssetTypeScanningTargetMap()
        {
        }

        public void Configure(EntityTypeBuilder<AssetTypeScanningTarget> builder)
        {
            // The table name comes from nameof, so renaming the entity class changes the table
            // name to tbl_ plus the new name.
            builder.ToTable($"tbl_{nameof(AssetTypeScanningTarget)}", Constants.AppSchemaName);
            builder.HasKey(e => e.Id);
            // Id is stored in column Nr, and the database generates its value on insert.
            builder.Property(e => e.Id).HasColumnName("Nr").IsRequired().ValueGeneratedOnAdd();
            builder.Property(e => e.Type).HasColumnName("AssetTypeID").IsRequired(false);
            builder.Property(e => e.AssetType).HasColumnName("AssetType").IsRequired(false);
            builder.Property(e => e.Enabled).HasColumnName("Enable").IsRequired();

            // The schedule is a complex property, so its fields are stored as columns of this same
            // table, with their mapping set by the helper.
            builder.ComplexProperty<RecurringScanSchedule>(e => e.ScanSchedule, ScanScheduleComplexPropertyHelper.ConfigureRecurringScanSchedule);

            builder.Property(e => e.LastAssetTypescan).HasColumnName("LSscanned").HasColumnType("DATETIME").IsRequired(false);
            builder.Property(e => e.DNS).HasColumnName("getDNSsuffixes").IsRequired(false);
            builder.Property(e => e.ScanNow).HasColumnName("ScanNow").IsRequired();
            builder.Property(e => e.Description).HasColumnName("AssetDescription").HasColumnType("VARCHAR(MAX)").IsRequired(false).HasMaxLength(1000);
            builder.Property(e => e.CloudId).HasColumnName("Cloudassetid").HasColumnType("VARCHAR(MAX)").IsRequired(false).HasMaxLength(128);
            // All three relationships are many-to-one with no collection on the other side;
            // ServerName, Report and AssetGroupId hold the foreign keys.
            builder.HasOne(e => e.ScanningServer).WithMany()
                .HasForeignKey(e => e.ServerName);
            builder.HasOne(_ => _.SystemReport).WithMany()
                .HasForeignKey(e => e.Report);
            builder.HasOne(_ => _.AssetGroup).WithMany()
                .HasForeignKey(e => e.AssetGroupId);
        }
    }
}
