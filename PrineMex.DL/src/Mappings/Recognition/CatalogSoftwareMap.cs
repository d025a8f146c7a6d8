/*
 * Maps the CatalogSoftware entity onto the tbl_Catalog_Software table for Entity Framework Core.
 * Configure sets the key, and for each mapped property it sets whether a value is required, the
 * maximum length and the column type. SoftwareIds is left out of the table entirely.
 */
using PrineMex.Domain.Recognition;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition;

public class CatalogSoftwareMap : IEntityTypeConfiguration<CatalogSoftware>
{
    public CatalogSoftwareMap() { }

    /// <summary>
    /// Entity Framework Core invokes this while it builds the model, so these settings shape the
    /// schema and the SQL it generates.
    /// </summary>
    public void Configure(EntityTypeBuilder<CatalogSoftware> builder)
    {
        //table mapping
        builder.ToTable($"tbl_Catalog_Software");

        //primary key
        builder.HasKey(p => p.Id);

        //properties
        builder.Property(p => p.Id)
            .IsRequired()
            .HasColumnType(LsColumnTypes.Bigint)
            .ValueGeneratedOnAdd();

        // Both hash columns are required, so saving an entity whose RawHash or NreHash is null
        // fails validation or the database's NOT NULL constraint.
        builder.Property(p => p.RawHash)
            .IsRequired()
            .HasMaxLength(64)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.NreHash)
            .IsRequired()
            .HasMaxLength(64)
            .HasColumnType(LsColumnTypes.Char);

        // IsRequired(false) makes the column nullable. Descriptive fields such as Type, Brand and
        // Version may therefore stay empty, while Name remains mandatory.
        builder.Property(p => p.Type)
            .IsRequired(false)
            .HasMaxLength(64)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.Category)
            .IsRequired(false)
            .HasMaxLength(64)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.Brand)
            .IsRequired(false)
            .HasMaxLength(128)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.Name)
            .IsRequired()
            .HasMaxLength(256)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.Version)
            .IsRequired(false)
            .HasMaxLength(64)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.MarketVersion)
            .IsRequired(false)
            .HasMaxLength(64)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.Build)
            .IsRequired(false)
            .HasMaxLength(64)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.Edition)
            .IsRequired(false)
            .HasMaxLength(64)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.Architecture)
            .IsRequired(false)
            .HasMaxLength(32)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.Language)
            .IsRequired(false)
            .HasMaxLength(128)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.Cpe)
            .IsRequired(false)
            .HasMaxLength(128)
            .HasColumnType(LsColumnTypes.Char);

        builder.Property(p => p.BrandId)
            .IsRequired(false)
            .HasColumnType(LsColumnTypes.Bigint);

        // No column type is given here, so the provider's default mapping for the property's CLR
        // type decides the column.
        builder.Property(p => p.AssetType)
            .IsRequired();

        builder.Property(p => p.LastOnlineUpdateTimeUtc)
            .IsRequired()
            .HasColumnType(LsColumnTypes.DateTime);

        // SoftwareIds gets no column and is neither saved nor loaded by Entity Framework, so any
        // value in it exists only in memory.
        builder.Ignore(p => p.SoftwareIds);
    }
}
