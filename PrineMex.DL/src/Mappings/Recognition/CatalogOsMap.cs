/*
 * Maps the CatalogOs entity for Entity Framework Core: it names its table and schema and sets the
 * key, column types, nullability and lengths. Table, schema and type names all come from constants
 * in ApplicationDlErrors. Apart from Id and LastOnlineUpdateTimeUtc, every mapped column is
 * optional.
 */
using PrineMex.Domain.Recognition;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using ApplicationDlErrors = PrineMex.DL.Contracts.ApplicationDlErrors;

namespace PrineMex.DL.Mappings.Recognition;
/// <summary>
/// A DbContext applies these rules when it builds its model; the class holds no state.
/// </summary>
public class CatalogOsMap : IEntityTypeConfiguration<CatalogOs>
{
    public CatalogOsMap() { }

    public void Configure(EntityTypeBuilder<CatalogOs> builder)
    {
        // The second argument is the schema, so the table lives outside the default schema.
        builder.ToTable(ApplicationDlErrors.LspDlErrorCATALOGOS, ApplicationDlErrors.LspDlErrorRECOGNITIONLOOKUP);

        builder.HasKey(p => p.Id);

        // With ValueGeneratedNever, an insert writes whatever Id the entity holds, even 0, so
        // callers must set a unique Id before saving or the primary key rejects the row.
        builder.Property(p => p.Id).HasColumnType(ApplicationDlErrors.LspDlErrorBIGINT).IsRequired().ValueGeneratedNever();

        // Optional text columns allow null, and each has its own length limit, from 8 for the
        // language code up to 256 for full name and URLs.
        builder.Property(p => p.Name).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(128);

        builder.Property(p => p.Version).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(128);

        builder.Property(p => p.Build).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(128);

        builder.Property(p => p.FullName).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(256);

        builder.Property(p => p.LastUpdateTime).HasColumnType(ApplicationDlErrors.LspDlErrorDATETIME2).IsRequired(false);

        // MakeId and ParentId map only as nullable numbers; no foreign key or navigation is set up
        // here.
        builder.Property(p => p.MakeId).HasColumnType(ApplicationDlErrors.LspDlErrorBIGINT).IsRequired(false);

        builder.Property(p => p.ParentId).HasColumnType(ApplicationDlErrors.LspDlErrorBIGINT).IsRequired(false);
        // MatchScore comes with the recognition API's answer only; the catalog table has no column for it.
        builder.Ignore(p => p.MatchScore);

        builder.Property(p => p.ReleaseDate).HasColumnType(ApplicationDlErrors.LspDlErrorDATETIME2).IsRequired(false);

        builder.Property(p => p.EndOfLifeDate).HasColumnType(ApplicationDlErrors.LspDlErrorDATETIME2).IsRequired(false);

        builder.Property(p => p.EndOfSupportDate).HasColumnType(ApplicationDlErrors.LspDlErrorDATETIME2).IsRequired(false);

        // Image URLs are capped at 128, half the 256 allowed for website and support URLs.
        builder.Property(p => p.LogoImageUrl).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(128);

        builder.Property(p => p.BannerImageUrl).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(128);

        builder.Property(p => p.WikipediaId).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(64);

        builder.Property(p => p.WikipediaLangCode).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(8);

        builder.Property(p => p.WebsiteUrl).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(256);

        builder.Property(p => p.SupportUrl).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(256);

        builder.Property(p => p.SupportPhone).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(64);

        builder.Property(p => p.FacebookAccount).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(64);

        builder.Property(p => p.TwitterAccount).HasColumnType(ApplicationDlErrors.LspDlErrorNVARCHAR).IsRequired(false).HasMaxLength(64);

        // Unlike the other dates, this column is required, so it maps as NOT NULL.
        builder.Property(p => p.LastOnlineUpdateTimeUtc).HasColumnType(ApplicationDlErrors.LspDlErrorDATETIME2).IsRequired();
    }
}
