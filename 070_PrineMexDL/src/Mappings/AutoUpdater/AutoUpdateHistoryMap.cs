using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Extension;

namespace PrineMex.DL.Mappings.AutoUpdater
{
    public class AutoUpdateHistoryMap : EntityTypeConfiguration<AutoUpdateHistory>
    {
        public AutoUpdateHistoryMap() : this("glidr") {}

        public AutoUpdateHistoryMap(string schema)
        {
            // This table shares column names with the server update table, such as
            // autoupdater_status and scanservername, so the two must change together.
            this.ToTable("ls_as_autoupdater_history", schema);

            this.HasKey(x => x.Id);

            this.Property(x => x.Id).HasColumnName("autoupdater_history_id").HasColumnType("int").IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(x => x.InstallationDate).HasColumnName("date_installation").HasColumnType("datetime2")
                .IsRequired();
            this.Property(x => x.Status).HasColumnName("autoupdater_status").HasColumnType("int").IsRequired();
            this.Property(x => x.ScanServerName).HasColumnName("scanservername").HasColumnType("nvarchar")
                .HasMaxLength(60).IsRequired();
            this.Property(x => x.Description).HasColumnName("description").HasColumnType("nvarchar").IsRequired()
                .IsMaxLength();
            // Stored as nvarchar of at most 20 characters; longer version strings fail validation
            // on save.
            this.Property(x => x.VersionInternal).HasColumnName("autoupdate_version").HasColumnType("nvarchar")
                .IsRequired().HasMaxLength(20);
            this.Property(x => x.IsSentToApi).HasColumnName("sent_to_api").HasColumnType("bit").IsRequired();
            this.Property(x => x.PreviousVersionInternal).HasColumnName("autoupdate_previous_version")
                .HasColumnType("nvarchar").HasMaxLength(20).IsOptional();
            this.Property(x => x.OsBuildNumber).HasColumnName("os_build_number").HasColumnType("nvarchar")
                .HasMaxLength(200).IsOptional();
            // Feedback is kept as raw bytes, not text, so readers must decode it themselves; null
            // means no feedback was stored.
            this.Property(x => x.InstallationFeedbackMessage).HasColumnName("installation_feedback_message")
                .HasColumnType("varbinary(max)").IsOptional();

            // These typed versions are not stored; only their Internal string counterparts map to
            // columns.
            this.Ignore(x => x.Version);
            this.Ignore(x => x.PreviousVersion);
        }
    }
}
