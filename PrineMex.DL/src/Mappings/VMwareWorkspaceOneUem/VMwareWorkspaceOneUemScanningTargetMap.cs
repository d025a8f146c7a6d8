/*
 * Maps the VMware Workspace ONE UEM scanning target entity to a table in the "zaldelia" schema for
 * Entity Framework Core, with column names, types, lengths and nullability, and links each target
 * to a scan schedule.
 */
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.ScanSchedules;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.VMwareWorkspaceOneUem
{
    public class VMwareWorkspaceOneUemScanningTargetMap : IEntityTypeConfiguration<VMwareWorkspaceOneUemScanningTarget>
    {
        public VMwareWorkspaceOneUemScanningTargetMap()
        {
        }

        public void Configure(EntityTypeBuilder<VMwareWorkspaceOneUemScanningTarget> builder)
        {
            builder.ToTable("tblVMwareWorkspaceOneUemScanningTargets", "zaldelia");

            builder.HasKey(x => x.Id);
            // The key lives in a column named ScanningTargetId, and the database generates its
            // value on insert.
            builder.Property(x => x.Id).HasColumnName("ScanningTargetId").IsRequired().ValueGeneratedOnAdd();

            builder.Property(x => x.Enabled).IsRequired();
            builder.Property(x => x.LastScanned).HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.ScanNow).IsRequired();

            builder.Property(x => x.ErrorText).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(x => x.ServerName).HasColumnType("nvarchar").HasMaxLength(60).IsRequired();
            builder.Property(x => x.ScheduleId).IsRequired();
            builder.Property(x => x.Description).HasColumnType("nvarchar").HasMaxLength(1000).IsRequired(false);
            builder.Property(x => x.CloudId).HasColumnType("nvarchar").HasMaxLength(128).IsRequired(false);

            // WithMany() has no navigation, so many targets can share one schedule without
            // ScanSchedule listing them, and the required ScheduleId means every target needs a
            // schedule.
            builder.HasOne<ScanSchedule>(x => x.ScanSchedule).WithMany().HasForeignKey((x => x.ScheduleId));

            // LastUpdate gets no column, so its value is neither saved nor loaded.
            builder.Ignore(x => x.LastUpdate);
        }
    }
}
