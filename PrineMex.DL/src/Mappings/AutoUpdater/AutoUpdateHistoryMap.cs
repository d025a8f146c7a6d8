/*
 * Maps AutoUpdateHistory entities for Entity Framework Core onto ls_as_autoupdater_history in the
 * glidr schema. It stores the same status, date, server name and version columns as the other
 * auto-update tables, plus a required description and optional OS build number and binary feedback
 * message. As with the error table, only the string version properties are mapped, and Version and
 * PreviousVersion get no column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AutoUpdater;

namespace PrineMex.DL.Mappings.AutoUpdater
{
    public class AutoUpdateHistoryMap : IEntityTypeConfiguration<AutoUpdateHistory>
    {
        public void Configure(EntityTypeBuilder<AutoUpdateHistory> builder)
        {
            builder.ToTable("ls_as_autoupdater_history", "glidr");

            builder.HasKey(x => x.Id);

            builder.Property(x => x.Id).HasColumnName("autoupdater_history_id").HasColumnType("int").IsRequired()
                .ValueGeneratedOnAdd();
            builder.Property(x => x.InstallationDate).HasColumnName("date_installation").HasColumnType("datetime2")
                .IsRequired();
            builder.Property(x => x.Status).HasColumnName("autoupdater_status").HasColumnType("int").IsRequired();
            builder.Property(x => x.ScanServerName).HasColumnName("scanservername").HasColumnType("nvarchar")
                .HasMaxLength(60).IsRequired();
            // nvarchar(max) places no length bound on the description, but it must not be null.
            builder.Property(x => x.Description).HasColumnName("description").HasColumnType("nvarchar(max)").IsRequired();
            builder.Property(x => x.VersionInternal).HasColumnName("autoupdate_version").HasColumnType("nvarchar")
                .IsRequired().HasMaxLength(20);
            // The bit column maps to a bool flag, stored as 0 or 1.
            builder.Property(x => x.IsSentToApi).HasColumnName("sent_to_api").HasColumnType("bit").IsRequired();
            builder.Property(x => x.PreviousVersionInternal).HasColumnName("autoupdate_previous_version")
                .HasColumnType("nvarchar").HasMaxLength(20).IsRequired(false);
            // Optional, up to 200 characters.
            builder.Property(x => x.OsBuildNumber).HasColumnName("os_build_number").HasColumnType("nvarchar")
                .HasMaxLength(200).IsRequired(false);
            // varbinary(max) stores the feedback message as raw bytes of any length, and the
            // column accepts null.
            builder.Property(x => x.InstallationFeedbackMessage).HasColumnName("installation_feedback_message")
                .HasColumnType("varbinary(max)").IsRequired(false);

            // Excluded from the model, so no columns are expected for these two properties.
            builder.Ignore(x => x.Version);
            builder.Ignore(x => x.PreviousVersion);
        }
    }
}
