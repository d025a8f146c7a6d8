/*
 * Configures how Entity Framework Core maps OidData entities to the Core.OidData table. It sets
 * OidDataId as the key, marks the required and optional columns with their SQL types, and adds a
 * many-to-one link to Asset.
 */
namespace PrineMex.DL.Mappings.Oid;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using PrineMex.Domain.Oid;

public class OidDataMap : IEntityTypeConfiguration<OidData>
{
    public OidDataMap() { }
    public void Configure(EntityTypeBuilder<OidData> builder)
    {
        builder.ToTable("OidData", "Core");
        builder.HasKey(m => m.OidDataId);
        builder.Property(m => m.OidDataId).IsRequired();
        builder.Property(m => m.AssetId).IsRequired();
        builder.Property(m => m.TargetId).IsRequired();
        // Label is nullable. Label and Key use non-Unicode varchar, while Data uses Unicode
        // nvarchar.
        builder.Property(m => m.Label).HasColumnType("varchar(max)").IsRequired(false).HasMaxLength(150);
        builder.Property(m => m.Key).HasColumnType("varchar(max)").IsRequired().HasMaxLength(300);
        builder.Property(m => m.Data).HasColumnType("nvarchar(max)").IsRequired(false);
        // Stored as SQL datetime rather than datetime2.
        builder.Property(m => m.LastChanged).HasColumnType("datetime").IsRequired();

        // N:1 The Asset this OidData belongs to
        builder.HasOne(m => m.Asset);
    }
}
