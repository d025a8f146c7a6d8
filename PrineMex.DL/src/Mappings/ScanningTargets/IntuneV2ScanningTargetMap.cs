/*
 * Maps the IntuneV2ScanningTarget entity to an Entity Framework Core table, setting its columns,
 * their lengths and nullability, and its link to a scan schedule.
 */
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class IntuneV2ScanningTargetMap : IEntityTypeConfiguration<IntuneV2ScanningTarget>
    {
        public IntuneV2ScanningTargetMap()
        {
        }

        public void Configure(EntityTypeBuilder<IntuneV2ScanningTarget> builder)
        {
            builder.ToTable("IntuneV2ScanningTargets", "dbo");
            builder.HasKey(t => t.Id);

            // The key is generated by the database when a row is inserted.
            builder.Property(t => t.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.Enabled).IsRequired();
            builder.Property(t => t.LastScanned).HasColumnName("LastScanned").IsRequired(false);
            builder.Property(t => t.ScanNow).IsRequired();
            // Text columns are nvarchar with fixed maximum lengths, so longer values will not fit.
            builder.Property(t => t.ErrorText).HasColumnType("nvarchar").HasMaxLength(500).IsRequired(false);
            builder.Property(t => t.ServerName).HasColumnType("nvarchar").HasMaxLength(60).IsRequired();

            builder.Property(t => t.ScheduleId).IsRequired();
            builder.Property(t => t.Description).HasColumnType("nvarchar").HasMaxLength(1000).IsRequired(false);
            builder.Property(t => t.CloudId).HasColumnType("nvarchar").HasMaxLength(128).IsRequired(false);
            builder.Property(t => t.Name).HasColumnType("nvarchar").HasMaxLength(100).IsRequired();
            builder.Property(t => t.AlwaysIncludeAllIntuneRecords).IsRequired();

            // Many targets can share one schedule, which keeps no list of them; the required
            // ScheduleId means every target needs a schedule.
            builder.HasOne(x => x.ScanSchedule).WithMany().HasForeignKey(t => t.ScheduleId);
            // LastUpdate is kept off the table and is never stored.
            builder.Ignore(x => x.LastUpdate);
        }
    }
}
