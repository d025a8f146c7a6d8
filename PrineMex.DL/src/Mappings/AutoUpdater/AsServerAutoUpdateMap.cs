/*
 * Maps AsServerAutoUpdate entities for Entity Framework Core onto the ls_as_autoupdater table in
 * the glidr schema, with a database-generated int key and four required columns holding status,
 * installation date, scan server name and update id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AutoUpdater;

namespace PrineMex.DL.Mappings.AutoUpdater
{
    public class AsServerAutoUpdateMap : IEntityTypeConfiguration<AsServerAutoUpdate>
    {
        public void Configure(EntityTypeBuilder<AsServerAutoUpdate> builder)
        {
            builder.ToTable("ls_as_autoupdater", "glidr");

            builder.HasKey(x => x.Id);

            // ValueGeneratedOnAdd makes EF Core leave Id out of the insert and read back the value
            // the database assigns.
            builder.Property(x => x.Id).HasColumnName("autoupdater_id").HasColumnType("int").IsRequired()
                .ValueGeneratedOnAdd();
            builder.Property(x => x.Status).HasColumnName("autoupdater_status").HasColumnType("int").IsRequired();
            builder.Property(x => x.InstallationDate).HasColumnName("date_installation").HasColumnType("datetime2")
                .IsRequired();
            // The 60-character limit is kept in the model beside the explicit nvarchar column
            // type.
            builder.Property(x => x.ScanServerName).HasColumnName("scanservername").HasColumnType("nvarchar")
                .HasMaxLength(60).IsRequired();
            builder.Property(x => x.AutoUpdateId).HasColumnName("autoupdate_id").HasColumnType("int").IsRequired();
        }
    }
}
