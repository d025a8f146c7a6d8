using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Extension;

namespace PrineMex.DL.Mappings.AutoUpdater
{
    public class AutoUpdateErrorMap : EntityTypeConfiguration<AutoUpdateError>
    {
        public AutoUpdateErrorMap() : this("glidr") {}

        public AutoUpdateErrorMap(string schema)
        {
            this.ToTable("ls_as_autoupdater_error", schema);

            this.HasKey(x => x.Id);

            this.Property(x => x.Id).HasColumnName("autoupdater_error_id").HasColumnType("int").IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Only the string form of the version is stored; the typed Version property is ignored
            // below and must be kept in step with this field.
            this.Property(x => x.VersionInternal).HasColumnName("autoupdate_version").HasColumnType("nvarchar")
                .IsRequired().HasMaxLength(20);
            // A null previous version is allowed, unlike the current version, which is required.
            this.Property(x => x.PreviousVersionInternal).HasColumnName("autoupdate_previous_version")
                .HasColumnType("nvarchar").HasMaxLength(20).IsOptional();
            this.Property(x => x.ErrorMessage).HasColumnName("error_message").HasColumnType("nvarchar").IsRequired()
                .IsMaxLength();
            this.Property(x => x.IsSentToApi).HasColumnName("sent_to_api").HasColumnType("bit").IsRequired();
            // Computed means Entity Framework never writes this column and rereads it after insert
            // and update, so the database must supply its value.
            this.Property(x => x.DateOccurred).HasColumnName("date_occurred").HasColumnType("datetime2").IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);

            // Version and PreviousVersion have no columns; their data persists only through the
            // Internal string properties.
            this.Ignore(x => x.Version);
            this.Ignore(x => x.PreviousVersion);
        }
    }
}
