using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AutoUpdater
{
    /// <summary>
    /// The service versions and their packages. The table stands beside the other
    /// auto-updater tables (glidr.ls_as_autoupdater*), its columns named as theirs are.
    /// </summary>
    public class AutoUpdateMap : IEntityTypeConfiguration<Domain.AutoUpdater.AutoUpdate>
    {
        public void Configure(EntityTypeBuilder<Domain.AutoUpdater.AutoUpdate> builder)
        {
            builder.ToTable("ls_as_autoupdate", "glidr");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("autoupdate_id").HasColumnType("int").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.VersionInternal).HasColumnName("autoupdate_version").HasColumnType("nvarchar")
                .HasMaxLength(20).IsRequired();
            builder.Property(x => x.Severity).HasColumnName("severity").HasColumnType("int").IsRequired();
            builder.Property(x => x.SpaceRequiredMb).HasColumnName("space_required_mb").HasColumnType("decimal(18,2)").IsRequired();
            builder.Property(x => x.Description).HasColumnName("description").HasColumnType("nvarchar(max)").IsRequired(false);
            builder.Property(x => x.IsManualInstallationRequired).HasColumnName("manual_installation_required").HasColumnType("bit").IsRequired();
            builder.Property(x => x.FileHash).HasColumnName("file_hash").HasColumnType("nvarchar").HasMaxLength(128).IsRequired(false);
            builder.Property(x => x.ZipFile).HasColumnName("zip_file").HasColumnType("varbinary(max)").IsRequired(false);
            builder.Property(x => x.IsValid).HasColumnName("is_valid").HasColumnType("bit").IsRequired();
            builder.Property(x => x.Pending).HasColumnName("pending").HasColumnType("bit").IsRequired();
            builder.Ignore(x => x.Version);
        }
    }
}
