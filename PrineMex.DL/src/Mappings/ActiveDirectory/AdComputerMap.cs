/*
 * Maps the AdComputer entity onto the Computer table in the identity schema with Entity Framework
 * Core, keyed by a store-generated Id. A feature toggle, read when the model is built, decides
 * whether ObjectGUID becomes a nullable uniqueidentifier column or is left out of the model.
 */
using Ralvorix.FeatureToggles;
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory;

public class AdComputerMap : IEntityTypeConfiguration<AdComputer>
{
    public void Configure(EntityTypeBuilder<AdComputer> builder)
    {
        builder.ToTable("Computer", DbDatabase.Identity.DatabaseSchema);
        builder.HasKey(abn => abn.Id);

        builder.Property(i => i.Id)
            .HasColumnName("Id")
            .IsRequired()
            .ValueGeneratedOnAdd();

        builder.Property(i => i.AdObjectId)
            .IsRequired();

        builder.Property(i => i.AssetId)
            .IsRequired();

        builder.Property(i => i.Ou)
            .HasColumnType(AttributeDataTypesSql.Varchar)
            .HasMaxLength(450)
            .IsRequired(false);

        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            builder.Property(i => i.ObjectGUID)
                .HasColumnType(AttributeDataTypesSql.Uniqueidentifier)
                .IsRequired(false);
        }
        else
        {
            // With the toggle off, ObjectGUID is ignored, so it is neither read from nor saved to
            // the table.
            builder.Ignore(obj => obj.ObjectGUID);
        }
    }
}
