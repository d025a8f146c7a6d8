/*
 * Maps the CatalogModel entity for Entity Framework Core onto the Catalog.CatalogModel table,
 * setting each column's SQL Server type, length and whether it accepts null. Only Id, TypeId,
 * BrandId, IsFamily and LastOnlineUpdateTimeUtc are required; every other column may hold null.
 */
using PrineMex.Domain.Recognition;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition
{
    public class CatalogModelMap : IEntityTypeConfiguration<CatalogModel>
    {
        public CatalogModelMap()
        { }

        public void Configure(EntityTypeBuilder<CatalogModel> builder)
        {
            builder.ToTable("CatalogModel", "Catalog");

            builder.HasKey(t => t.Id);

            // ValueGeneratedNever means the database supplies no key, so each CatalogModel must
            // carry its own Id before insert, and two new entities with the same Id collide on the
            // primary key.
            builder.Property(t => t.Id).IsRequired().HasColumnType("bigint").ValueGeneratedNever();
            builder.Property(t => t.Name).IsRequired(false).HasColumnType("nvarchar(512)").HasMaxLength(512);
            // SQL Server datetime accepts dates from 1753 onward and rounds to about 3 ms, so a
            // value such as 1700-01-01 fails on save.
            builder.Property(t => t.LastUpdateTime).IsRequired(false).HasColumnType("datetime");
            builder.Property(t => t.TypeId).IsRequired().HasColumnType("bigint");
            builder.Property(t => t.BrandId).IsRequired().HasColumnType("bigint");
            builder.Property(t => t.ModelCodes).IsRequired(false).HasColumnType("nvarchar(1024)").HasMaxLength(1024);
            // With no column type given, IsFamily takes the provider's default column type for its
            // CLR type.
            builder.Property(t => t.IsFamily).IsRequired();
            builder.Property(t => t.FamilyId).IsRequired(false).HasColumnType("bigint");
            builder.Property(t => t.ReleaseDate).IsRequired(false).HasColumnType("datetime");
            builder.Property(t => t.EndOfLifeDate).IsRequired(false).HasColumnType("datetime");
            builder.Property(t => t.EndOfSupportDate).IsRequired(false).HasColumnType("datetime");
            builder.Property(t => t.ManualUrl).IsRequired(false).HasColumnType("nvarchar(256)").HasMaxLength(256);
            builder.Property(t => t.FaqUrl).IsRequired(false).HasColumnType("nvarchar(256)").HasMaxLength(256);
            // tinyint holds 0 to 255, so Popularity and MatchScore values outside that range
            // cannot be stored.
            builder.Property(t => t.Popularity).IsRequired(false).HasColumnType("tinyint");
            builder.Property(t => t.PriceClass).IsRequired(false).HasColumnType("nvarchar(64)").HasMaxLength(64);
            builder.Property(t => t.ProductClass).IsRequired(false).HasColumnType("nvarchar(64)").HasMaxLength(64);
            builder.Property(t => t.MatchScore).IsRequired(false).HasColumnType("tinyint");
            builder.Property(t => t.SmartHomeAppleHomeKit).IsRequired(false);
            builder.Property(t => t.SmartHomeIftttHandle).IsRequired(false).HasColumnType("nvarchar(256)").HasMaxLength(256);
            builder.Property(t => t.SmartHomeHomeAssistantHandle).IsRequired(false).HasColumnType("nvarchar(64)").HasMaxLength(64);
            builder.Property(t => t.SmartHomeOpenHabHandle).IsRequired(false).HasColumnType("nvarchar(64)").HasMaxLength(64);
            builder.Property(t => t.SmartHomeAmazonAlexa).IsRequired(false);
            builder.Property(t => t.SmartHomeAmazonAlexaLanguageCodes).IsRequired(false).HasColumnType("nvarchar(64)").HasMaxLength(64);
            builder.Property(t => t.SmartHomeGoogleAssistant).IsRequired(false);
            builder.Property(t => t.SmartHomeGoogleAssistantLanguageCodes).IsRequired(false).HasColumnType("nvarchar(64)").HasMaxLength(64);
            // datetime keeps no time zone, so the UTC meaning of this required column rests on
            // callers writing UTC values.
            builder.Property(t => t.LastOnlineUpdateTimeUtc).IsRequired().HasColumnType("datetime");
        }
    }
}
