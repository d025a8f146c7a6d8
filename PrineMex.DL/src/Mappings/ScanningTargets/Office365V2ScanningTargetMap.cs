/*
 * Maps the Office365V2ScanningTarget entity onto the Office365V2 table in the ScanningTarget
 * schema for Entity Framework Core. Configure sets the key, column names, types, lengths and
 * nullability, ties each target to one scan schedule, and leaves LastUpdate out of the table.
 */
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class Office365V2ScanningTargetMap : IEntityTypeConfiguration<Office365V2ScanningTarget>
    {
        public Office365V2ScanningTargetMap()
        {
        }

        public void Configure(EntityTypeBuilder<Office365V2ScanningTarget> builder)
        {
            // The second argument is the schema, so the table is ScanningTarget.Office365V2.
            builder.ToTable("Office365V2", "ScanningTarget");

            // Primary key
            builder.HasKey(t => t.Id);

            // Properties
            builder.Property(t => t.Id)
                .IsRequired()
                .HasColumnName("ScanningTargetID")
                .ValueGeneratedOnAdd();

            builder.Property(t => t.Enabled)
                .IsRequired();

            // Nullable, so a target that has never been scanned has no LastScanned value.
            builder.Property(t => t.LastScanned)
                .HasColumnType("datetime")
                .IsRequired(false);

            builder.Property(t => t.ScanNow)
                .IsRequired();

            builder.Property(t => t.ErrorText)
                .HasColumnType("nvarchar")
                .HasMaxLength(500)
                .IsRequired(false);

            builder.Property(t => t.ServerName)
                .HasColumnType("nvarchar")
                .HasMaxLength(60)
                .IsRequired();

            // ScheduleId is required, so every target must reference a schedule through the
            // foreign key configured below.
            builder.Property(t => t.ScheduleId)
                .IsRequired();

            builder.Property(t => t.Description)
                .HasColumnType("nvarchar")
                .HasMaxLength(1000)
                .IsRequired(false);

            builder.Property(t => t.CloudId)
                .HasColumnType("nvarchar")
                .HasMaxLength(128)
                .IsRequired(false);

            builder.Property(t => t.Name)
                .HasColumnType("nvarchar")
                .HasMaxLength(100)
                .IsRequired();

            // Navigation properties
            builder.HasOne(t => t.ScanSchedule)
                .WithMany()
                .HasForeignKey(t => t.ScheduleId);

            // Ignore properties not mapped to database
            builder.Ignore(t => t.LastUpdate);
        }
    }
}
