/*
 * Maps the ChromeOsScanningTarget entity for Entity Framework Core onto
 * dbo.ChromeOsScanningTargets, setting SQL types, lengths and which columns accept null, linking
 * each target to its scan schedule through ScheduleId, and leaving LastUpdate out of the table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Mappings.ChromeOs {
    public class ChromeOsScanningTargetMap : IEntityTypeConfiguration<ChromeOsScanningTarget> {
        public ChromeOsScanningTargetMap() { }

        public void Configure(EntityTypeBuilder<ChromeOsScanningTarget> builder) {
            builder.ToTable("ChromeOsScanningTargets", "dbo");
            builder.HasKey(x => x.Id);

            builder.Property(x => x.Id)
                   .HasColumnName("ID")
                   .IsRequired()
                   .ValueGeneratedOnAdd();

            builder.Property(x => x.Enabled)
                   .IsRequired();

            // LastScanned is optional, so its column accepts null; the varchar mappings below also
            // set each text column's maximum length.
            builder.Property(x => x.LastScanned)
                   .HasColumnType("datetime")
                   .IsRequired(false);

            builder.Property(x => x.ScanNow)
                   .IsRequired();

            builder.Property(x => x.ErrorText)
                   .HasColumnType("varchar")
                   .HasMaxLength(500)
                   .IsRequired(false);

            builder.Property(x => x.ServerName)
                   .HasColumnType("varchar")
                   .HasMaxLength(60)
                   .IsRequired();

            builder.Property(x => x.ScheduleId)
                   .IsRequired();

            builder.Property(x => x.Description)
                   .HasColumnType("varchar")
                   .HasMaxLength(1000)
                   .IsRequired(false);

            builder.Property(x => x.CloudId)
                   .HasColumnType("varchar")
                   .HasMaxLength(128)
                   .IsRequired(false);

            // Each target points to one schedule through ScheduleId; WithMany() has no argument,
            // so the schedule side needs no collection of targets.
            builder.HasOne(x => x.ScanSchedule)
                   .WithMany()
                   .HasForeignKey(x => x.ScheduleId);

            // LastUpdate has no column, so its value is neither saved to nor loaded from the
            // database.
            builder.Ignore(x => x.LastUpdate);
        }
    }
}
