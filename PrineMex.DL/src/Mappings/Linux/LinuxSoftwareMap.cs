/*
 * Maps the LinuxSoftware entity for EF Core onto the dbo.LinuxSoftware table. Text fields become
 * bounded NVARCHAR columns, timestamps become DATETIME2, and relationships link each row to an
 * asset, a SoftwareUni record and an optional catalog entry.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Softwares;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxSoftwareMap : IEntityTypeConfiguration<LinuxSoftware>
    {
        public void Configure(EntityTypeBuilder<LinuxSoftware> builder)
        {
            builder.ToTable("LinuxSoftware", "dbo");
            builder.HasKey(x => x.Id);
            // The key is stored in the LinuxSoftwareID column, and ValueGeneratedOnAdd has the
            // database assign it on insert, so new entities keep the default Id until saved.
            builder.Property(x => x.Id)
                .HasColumnName("LinuxSoftwareID")
                .IsRequired()
                .ValueGeneratedOnAdd();
            builder.Property(x => x.AssetId).IsRequired();
            builder.Property(x => x.SoftwareUniId).IsRequired();
            // Each max length caps the text the column accepts, and IsRequired(false) lets these
            // columns hold NULL.
            builder.Property(x => x.Version).HasColumnType("NVARCHAR").HasMaxLength(100).IsRequired(false);
            builder.Property(x => x.Description).HasColumnType("NVARCHAR").HasMaxLength(500).IsRequired(false);
            builder.Property(x => x.Release).HasColumnType("NVARCHAR").HasMaxLength(50).IsRequired(false);
            builder.Property(x => x.Architecture).HasColumnType("NVARCHAR").HasMaxLength(255).IsRequired(false);
            builder.Property(x => x.Desired).HasColumnType("NVARCHAR").HasMaxLength(20).IsRequired(false);
            builder.Property(x => x.Status).HasColumnType("NVARCHAR").HasMaxLength(20).IsRequired(false);
            builder.Property(x => x.Error).HasColumnType("NVARCHAR").HasMaxLength(20).IsRequired(false);
            // The install date is kept twice: as raw text of up to 100 characters and, optionally,
            // as a parsed DATETIME2 value.
            builder.Property(x => x.InstallDate).HasColumnType("NVARCHAR").HasMaxLength(100).IsRequired(false);
            builder.Property(x => x.InstallDateUtc).HasColumnType("DATETIME2").IsRequired(false);
            builder.Property(x => x.LastChanged).HasColumnType("DATETIME2").IsRequired(true);
            builder.Property(x => x.Type).IsRequired(true);
            builder.Property(x => x.Size).HasColumnType("BIGINT").IsRequired(false);
            builder.Property(x => x.Path).HasColumnType("NVARCHAR").HasMaxLength(1000).IsRequired(false);
            builder.Property(x => x.CatalogSoftwareId).HasColumnType("BIGINT").IsRequired(false);
            builder.Property(x => x.LastNormalizationAttempt)
                .HasColumnType("DATETIME2")
                .IsRequired(false);

            // WithMany() with no argument sets no collection navigation on Asset, and the required
            // AssetId means every row must reference an asset.
            builder.HasOne<Asset>(x => x.Asset).WithMany().HasForeignKey(x => x.AssetId);
            builder.HasOne<SoftwareUni>(x => x.SoftwareUni).WithMany().HasForeignKey(x => x.SoftwareUniId);
            // No foreign key or inverse side is named here, so EF Core resolves them by its
            // conventions.
            builder.HasOne<CatalogSoftware>(x => x.CatalogSoftware);
        }
    }
}
