using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Extension;

namespace PrineMex.DL.Mappings.AutoUpdater
{
    public class AsServerAutoUpdateMap : EntityTypeConfiguration<AsServerAutoUpdate>
    {
        /// <summary>
        /// The parameterless constructor maps to the "glidr" schema; pass a schema to map the same
        /// entity elsewhere.
        /// </summary>
        public AsServerAutoUpdateMap() : this("glidr") {}

        public AsServerAutoUpdateMap(string schema)
        {
            this.ToTable("ls_as_autoupdater", schema);

            this.HasKey(x => x.Id);

            // Identity means the database assigns the key on insert, so a new entity's Id is
            // ignored until SaveChanges reads it back.
            this.Property(x => x.Id).HasColumnName("autoupdater_id").HasColumnType("int").IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(x => x.Status).HasColumnName("autoupdater_status").HasColumnType("int").IsRequired();
            this.Property(x => x.InstallationDate).HasColumnName("date_installation").HasColumnType("datetime2")
                .IsRequired();
            // Server names longer than 60 characters fail validation before reaching the database.
            this.Property(x => x.ScanServerName).HasColumnName("scanservername").HasColumnType("nvarchar")
                .HasMaxLength(60).IsRequired();
            this.Property(x => x.AutoUpdateId).HasColumnName("autoupdate_id").HasColumnType("int").IsRequired();
        }
    }
}
