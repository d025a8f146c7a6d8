/*
 * Maps the Office365ScanningTarget entity to the Office365Scans table for Entity Framework Core,
 * setting its key, column types, text lengths and nullability, and linking each row to one scan
 * schedule through ScheduleId.
 */
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ScanningTargets
{
	/// <summary>
	/// Office365 ScanningTarget map.
	/// </summary>
	public class Office365ScanningTargetMap : IEntityTypeConfiguration<Office365ScanningTarget>
	{
		public Office365ScanningTargetMap()
		{
		}

        public void Configure(EntityTypeBuilder<Office365ScanningTarget> builder)
        {

            builder.ToTable("Office365Scans");
            builder.HasKey(ScanningTarget => ScanningTarget.Id);

            // The key is stored in a column named ID, and the database generates its value on
            // insert, so new targets are added without setting Id.
            builder.Property(ScanningTarget => ScanningTarget.Id)
                .IsRequired(true)
                .HasColumnName("ID")
                .ValueGeneratedOnAdd();

            builder.Property(ScanningTarget => ScanningTarget.Enabled)
                .IsRequired(true);

            // Optional, so a target that has never been scanned can be stored with no value.
            builder.Property(ScanningTarget => ScanningTarget.LastScanned)
                .HasColumnType("datetime")
                .IsRequired(false);

            builder.Property(ScanningTarget => ScanningTarget.ScanNow)
                .IsRequired(true);

            builder.Property(ScanningTarget => ScanningTarget.ErrorText)
                .HasColumnType("nvarchar")
                .HasMaxLength(500)
                .IsRequired(false);

            builder.Property(ScanningTarget => ScanningTarget.ServerName)
                .HasColumnType("nvarchar")
                .HasMaxLength(60)
                .IsRequired(false);

            builder.Property(o365ScannedTarget => o365ScannedTarget.ScheduleId)
                .IsRequired(true);

            builder.Property(ScanningTarget => ScanningTarget.Description)
                .HasColumnType("nvarchar")
                .HasMaxLength(1000)
                .IsRequired(false);

            builder.Property(ScanningTarget => ScanningTarget.CloudId)
                .HasColumnType("nvarchar")
                .HasMaxLength(128)
                .IsRequired(false);

            // WithMany takes no argument, so schedules have no collection of targets; since
            // ScheduleId is required, each target must reference a schedule.
            builder.HasOne(ScanningTarget => ScanningTarget.ScanSchedule)
                .WithMany()
                .HasForeignKey(ScanningTarget => ScanningTarget.ScheduleId);

            // LastUpdate has no column, so it is neither saved nor loaded.
            builder.Ignore(ScanningTarget => ScanningTarget.LastUpdate);

        }
    }
}
