/*
 * Maps the IomtDeviceCatalogOs entity onto a table in the "assets" schema through Entity Framework
 * Core's fluent configuration. A DbContext applies it while building its model, and Configure then
 * sets the key, column types, lengths and nullability.
 */
using PrineMex.Domain.IoMT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.IoMT;
public class IomtDeviceCatalogOsMap : IEntityTypeConfiguration<IomtDeviceCatalogOs>
{

    public IomtDeviceCatalogOsMap()
    {
    }
    public void Configure(EntityTypeBuilder<IomtDeviceCatalogOs> builder)
    {
        // The table name comes from nameof, so renaming the entity class also renames the mapped
        // table.
        builder.ToTable(nameof(IomtDeviceCatalogOs), "assets");
        builder.HasKey(a => a.Id);
        // With ValueGeneratedNever, the database supplies no key, so every new row must have its
        // Id assigned before it is saved.
        builder.Property(a => a.Id).IsRequired().ValueGeneratedNever();

        // HasColumnType fixes the SQL type while HasMaxLength feeds Entity Framework's own length
        // metadata, so a size change must be made in both to stay consistent.
        builder.Property(a => a.Name).HasColumnType("varchar(128)").HasMaxLength(128).IsRequired(false);
        builder.Property(a => a.Version).HasColumnType("varchar(128)").HasMaxLength(128).IsRequired(false);
        builder.Property(a => a.Build).HasColumnType("varchar(128)").HasMaxLength(128).IsRequired(false);
        builder.Property(a => a.FullName).HasColumnType("varchar(256)").HasMaxLength(256).IsRequired(false);
        // The plain datetime type stores no offset, so these values carry no time zone.
        builder.Property(a => a.LastUpdateTime).HasColumnType("datetime").IsRequired(false);
        builder.Property(a => a.MakeId).IsRequired(false);
        builder.Property(a => a.ParentId).IsRequired(false);
        builder.Property(a => a.ReleaseDate).HasColumnType("datetime").IsRequired(false);
        builder.Property(a => a.EndOfSupportDate).HasColumnType("datetime").IsRequired(false);
        builder.Property(a => a.EndOfLifeDate).HasColumnType("datetime").IsRequired(false);

        builder.Property(a => a.LogoImageUrl).HasColumnType("varchar(128)").HasMaxLength(128).IsRequired(false);
        builder.Property(a => a.BannerImageUrl).HasColumnType("varchar(128)").HasMaxLength(128).IsRequired(false);
        builder.Property(a => a.WikipediaId).HasColumnType("varchar(64)").HasMaxLength(64).IsRequired(false);
        builder.Property(a => a.WikipediaLangCode).HasColumnType("varchar(8)").HasMaxLength(8).IsRequired(false);
        builder.Property(a => a.WebsiteUrl).HasColumnType("varchar(256)").HasMaxLength(256).IsRequired(false);
        builder.Property(a => a.SupportUrl).HasColumnType("varchar(256)").HasMaxLength(256).IsRequired(false);
        builder.Property(a => a.SupportPhone).HasColumnType("varchar(64)").HasMaxLength(64).IsRequired(false);
        builder.Property(a => a.FacebookAccount).HasColumnType("varchar(64)").HasMaxLength(64).IsRequired(false);
        builder.Property(a => a.TwitterAccount).HasColumnType("varchar(64)").HasMaxLength(64).IsRequired(false);
        builder.Property(a => a.MatchScore).IsRequired(false);
        // Apart from Id, this timestamp is the only column mapped as required, so it is created
        // NOT NULL.
        builder.Property(a => a.LastOnlineUpdateTimeUtc).HasColumnType("datetime").IsRequired(true);
    }
}
