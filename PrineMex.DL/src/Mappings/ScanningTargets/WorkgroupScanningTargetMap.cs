/*
 * Maps the WorkgroupScanningTarget entity onto the ScanningTargetWorkgroup table in the as2008
 * schema for Entity Framework Core. It renames each property to its as_-prefixed column and sets
 * the column types, lengths and nullability. EF Core calls Configure while building the model, and
 * the class keeps no state.
 */
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class WorkgroupScanningTargetMap : IEntityTypeConfiguration<WorkgroupScanningTarget>
    {
        public WorkgroupScanningTargetMap()
        {

        }

        public void Configure(EntityTypeBuilder<WorkgroupScanningTarget> builder)
        {
            builder.ToTable("ScanningTargetWorkgroup", "as2008");
            builder.HasKey(x => x.Id);
            // The database generates Id on insert, so new entities leave it unset.
            builder.Property(x => x.Id).HasColumnName("as_scant_id").HasColumnType("int").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.ServerName).HasColumnName("as_server").HasColumnType("nvarchar").IsRequired().HasMaxLength(60);
            builder.Property(x => x.Workgroup).HasColumnName("as_workgroup").HasColumnType("nvarchar").IsRequired().HasMaxLength(50);
            builder.Property(x => x.Description).HasColumnName("as_descr").HasColumnType("nvarchar").IsRequired(false).HasMaxLength(1000);
            builder.Property(x => x.ScanNow).HasColumnName("as_scan_now").IsRequired();
            builder.Property(x => x.LastScanned).HasColumnName("as_last_scan").HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.Enabled).HasColumnName("as_enable").IsRequired();
            builder.Property(x => x.ErrorText).HasColumnName("as_error_text").HasColumnType("nvarchar").IsRequired(false).HasMaxLength(250);
            builder.Property(x => x.CloudId).HasColumnName("as_cloud_id").HasColumnType("nvarchar").IsRequired(false).HasMaxLength(128);

            // Links each target to one scanner through ServerName, so ServerName values must match
            // the scanner's principal key. WithMany() takes no argument, so the scanner has no
            // collection navigation back to its targets.
            builder.HasOne(x => x.ScanningScanner).WithMany().HasForeignKey(x => x.ServerName);
        }
    }
}
