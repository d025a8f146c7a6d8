using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.AirWatch
{
    /// <summary>
    /// The AirWatch scanning targets on tsysAirWatchScanningTarget (the table the console's credential page lists them
    /// from, keyed by ScanningTargetId), with the schedule each one runs on, as the other scanning targets.
    /// </summary>
    public class AirWatchScanningTargetMap : IEntityTypeConfiguration<AirWatchScanningTarget>
    {
        public void Configure(EntityTypeBuilder<AirWatchScanningTarget> builder)
        {
            builder.ToTable("tsysAirWatchScanningTarget", "dbo");
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).HasColumnName("ScanningTargetId").ValueGeneratedOnAdd();
            builder.Property(t => t.LastScanned).HasColumnName("Lastscanned");
            builder.Property(t => t.ServerName).HasColumnName("Servername");
            builder.Property(t => t.ErrorText).HasMaxLength(500);
            builder.HasOne(t => t.ScanSchedule).WithMany().HasForeignKey(t => t.ScheduleId);
        }
    }
}
