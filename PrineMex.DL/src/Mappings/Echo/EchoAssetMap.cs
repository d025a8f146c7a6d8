/*
 * Maps the EchoAsset entity onto the EchoAsset table in the Ldb schema for Entity Framework Core,
 * setting column names, SQL types and nullability for each property. A feature toggle, also read
 * by EchoGroupMap, decides whether Version is mapped or ignored. A reference to Asset is declared
 * last.
 */
using Ralvorix.FeatureToggles;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Echo;

public class EchoAssetMap : IEntityTypeConfiguration<EchoAsset>
{
    public EchoAssetMap()
    {
    }

    public void Configure(EntityTypeBuilder<EchoAsset> builder)
    {
        builder.ToTable("EchoAsset", "Ldb");
        builder.HasKey(t => t.Id);
        builder.Property(t => t.Id).HasColumnName("ID").HasColumnType("uniqueidentifier").IsRequired();
        builder.Property(t => t.Status).IsRequired();
        builder.Property(t => t.ComputerUnique).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(500);
        builder.Property(t => t.Created).HasColumnType("datetime").IsRequired();
        builder.Property(t => t.LastChanged).HasColumnType("datetime").IsRequired();
        builder.Property(t => t.DeletedDate).HasColumnType("datetime").IsRequired(false);
        builder.Property(t => t.EchoGroupID).HasColumnName("EchoGroupID").HasColumnType("uniqueidentifier").IsRequired();
        builder.Property(t => t.AssetID).IsRequired(false);

        // The toggle is read when the model is built, and EF Core normally caches the model per
        // context type, so changing the toggle later does not remap Version until a new model is
        // built.
        if (FeatureTogglesProvider.IsDalteLorGroupUpdateEnabled)
            builder.Property(t => t.Version).HasColumnType("nvarchar").IsRequired(false);
        else
            builder.Ignore(t => t.Version);

        builder.HasOne(t => t.Asset);
    }
}
