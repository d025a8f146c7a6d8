/*
 * Maps the AssetRecognition entity onto its database table for Entity Framework Core, setting the
 * key, which columns may hold null and how long text columns can be. The settings take effect only
 * once a DbContext applies this configuration while it builds its model. After that, EF Core uses
 * them for queries, saves and migrations.
 */
using PrineMex.Domain.Recognition;
using PrineMex.Utilities.BaseClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition;

public class AssetRecognitionMap : IEntityTypeConfiguration<AssetRecognition>
{
    public AssetRecognitionMap()
    {
    }

    public void Configure(EntityTypeBuilder<AssetRecognition> builder)
    {
        // The table name is fixed here, so renaming the entity or the DbSet leaves the stored
        // table unchanged.
        builder.ToTable("tblAssetsRecognition");

        // Primary Key
        builder.HasKey(ar => ar.Id);
        // Id values come from the database on insert, so new entities should leave Id unset and
        // read it back after saving.
        builder.Property(ar => ar.Id).ValueGeneratedOnAdd();

        // Asset reference
        builder.Property(ar => ar.AssetId).IsRequired();

        // Network Properties
        builder.Property(ar => ar.MacAddress)
            .IsRequired(false)
            .HasMaxLength(50);

        // Recognition Properties
        builder.Property(ar => ar.RecognitionDate)
            .IsRequired();

        // Marking a property optional only works when its CLR type can hold null; a non-nullable
        // value type here makes EF Core throw while building the model.
        builder.Property(ar => ar.Rank)
            .IsRequired(false);

        builder.Property(ar => ar.RecogType)
            .IsRequired(false)
            .HasMaxLength(50);

        // Vendor and Model Properties
        builder.Property(ar => ar.MacVendor)
            .IsRequired(false)
            .HasMaxLength(100);

        builder.Property(ar => ar.Model)
            .IsRequired(false)
            .HasMaxLength(100);

        // OS Properties
        builder.Property(ar => ar.OsName)
            .IsRequired(false)
            .HasMaxLength(100);

        builder.Property(ar => ar.OsBuild)
            .IsRequired(false)
            .HasMaxLength(50);

        builder.Property(ar => ar.OsVersion)
            .IsRequired(false)
            .HasMaxLength(50);

        builder.Property(ar => ar.Brand)
            .IsRequired(false)
            .HasMaxLength(100);

        // Asset Type Properties
        builder.Property(ar => ar.Type)
            .IsRequired();

        builder.Property(ar => ar.TypeName)
            .IsRequired(false)
            .HasMaxLength(100);

        builder.Property(ar => ar.TypeGroupName)
            .IsRequired(false)
            .HasMaxLength(100);

        // Serial Number
        builder.Property(ar => ar.Serial)
            .IsRequired(false)
            .HasMaxLength(100);

        // Lookup Table IDs
        builder.Property(ar => ar.TypeId)
            .IsRequired(false);

        // These lookup IDs are stored as plain optional columns; no relationship or foreign key is
        // configured for them in this mapping.
        builder.Property(ar => ar.BrandId)
            .IsRequired(false);

        builder.Property(ar => ar.ModelId)
            .IsRequired(false);

        builder.Property(ar => ar.OsId)
            .IsRequired(false);

        // CPE Properties
        builder.Property(ar => ar.HwCpe)
            .IsRequired(false)
            .HasMaxLength(500);

        builder.Property(ar => ar.FwCpe)
            .IsRequired(false)
            .HasMaxLength(500);

        // Each CPE column allows up to 500 characters. EF Core does not shorten longer strings
        // itself, so an over-long value fails at the database on save.
        builder.Property(ar => ar.OsCpe)
            .IsRequired(false)
            .HasMaxLength(500);

        // Specific Type Properties
        builder.Property(ar => ar.SpecificType)
            .IsRequired(false)
            .HasMaxLength(64);

        // SpecificTypeName has the same 64-character limit as SpecificType.
        builder.Property(ar => ar.SpecificTypeName)
            .IsRequired(false)
            .HasMaxLength(64);

        // Ignore DeviceId - it's not stored in the database
        builder.Ignore(ar => ar.DeviceId);
    }
}
