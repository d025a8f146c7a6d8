/*
 * Maps the IntuneScanningTarget entity onto the IntuneComputer table for Entity Framework Core,
 * setting column types, lengths and nullability. It also links each target to one scan schedule
 * and keeps one property out of the database.
 */
using System;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class IntuneScanningTargetMap: IEntityTypeConfiguration<IntuneScanningTarget>
    {
        public void Configure(EntityTypeBuilder<IntuneScanningTarget> builder)
        {
            builder.ToTable("IntuneComputer");
            builder.HasKey(m => m.Id);
            // The database generates the key when a row is inserted.
            builder.Property(m => m.Id).IsRequired().ValueGeneratedOnAdd();
            builder.Property(m => m.Enabled).IsRequired();
            builder.Property(m => m.LastScanned).HasColumnType("DateTime").IsRequired(false);
            builder.Property(m => m.ScanNow).IsRequired();
            builder.Property(m => m.ErrorText).HasColumnType("VARCHAR").HasMaxLength(500).IsRequired(false);
            builder.Property(m => m.ServerName).HasColumnType("VARCHAR").HasMaxLength(60).IsRequired();
            builder.Property(m => m.ScheduleId).IsRequired();
            builder.Property(m => m.Description).HasColumnType("NVARCHAR").HasMaxLength(1000).IsRequired(false);
            builder.Property(m => m.CloudId).HasColumnType("NVARCHAR").HasMaxLength(128).IsRequired(false);

            // WithMany() takes no argument, so the schedule has no collection navigation back to
            // its targets. ScheduleId is required, so each target must reference a schedule.
            builder.HasOne(m => m.ScanSchedule)
                   .WithMany()
                   .HasForeignKey(m => m.ScheduleId);

            // LastUpdate is neither stored nor loaded, so its value lasts only in memory.
            builder.Ignore(m => m.LastUpdate);
        }
    }
}
