/*
 * Maps scanning targets to the ScanningTargets table in the DataAccess schema for Entity Framework
 * Core. It sets which columns are required, caps string lengths, links each target to a scan
 * schedule and keeps one property out of the database.
 */
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace PrineMex.DL.Mappings.Sccm
{
    public class SccmScanningTargetMap : IEntityTypeConfiguration<SccmScanningTarget>
    {
        public SccmScanningTargetMap()
        {
        }       

        public void Configure(EntityTypeBuilder<SccmScanningTarget> builder)
        {
            builder.ToTable("ScanningTargets", "DataAccess");

            // Primary Key
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).HasColumnName("Id")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(t => t.Enabled).HasColumnName("Enabled").IsRequired();
            // LastScanned accepts null, so a target that has never been scanned can still be
            // stored.
            builder.Property(t => t.LastScanned).HasColumnName("LastScanned").IsRequired(false);
            builder.Property(t => t.ScanNow).HasColumnName("ScanNow").IsRequired();
            builder.Property(t => t.ErrorText).HasColumnName("ErrorText").IsRequired(false).HasMaxLength(500);
            builder.Property(t => t.ServerName).HasColumnName("ServerName").IsRequired().HasMaxLength(60);
            builder.Property(t => t.Name).HasColumnName("Name").IsRequired().HasMaxLength(100);
            builder.Property(t => t.ScheduleId).HasColumnName("ScheduleId").IsRequired();
            builder.Property(t => t.Description).HasColumnName("Description").IsRequired(false).HasMaxLength(1000);
            builder.Property(t => t.CloudId).HasColumnName("CloudId").IsRequired(false).HasMaxLength(128);

            // Each target must point at one schedule through ScheduleId, and WithMany() is left
            // empty, so schedules have no navigation back to their targets. With a required key
            // and no OnDelete, the EF Core default of cascade applies.
            builder.HasOne(t => t.ScanSchedule).WithMany().HasForeignKey(t => t.ScheduleId);

            // LastUpdate has no column, so it is never loaded or saved.
            builder.Ignore(t => t.LastUpdate);
        }
    }
}
