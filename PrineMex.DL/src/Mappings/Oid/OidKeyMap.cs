/*
 * Configures the EF Core mapping of OidKey entities to the Core.OidKey table: OidKeyId is the key,
 * TargetId and Key are required, and Label is optional.
 */
namespace PrineMex.DL.Mappings.Oid;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using PrineMex.Domain.Oid;

public class OidKeyMap : IEntityTypeConfiguration<OidKey>
{
    public OidKeyMap() { }
    public void Configure(EntityTypeBuilder<OidKey> builder)
    {
        builder.ToTable("OidKey", "Core");
        builder.HasKey(m => m.OidKeyId);
        builder.Property(m => m.OidKeyId).IsRequired();
        builder.Property(m => m.TargetId).IsRequired();
        // Label and Key use the same column type, nullability and length settings as in
        // OidDataMap.
        builder.Property(m => m.Label).HasColumnType("varchar(max)").IsRequired(false).HasMaxLength(150);
        builder.Property(m => m.Key).HasColumnType("varchar(max)").IsRequired().HasMaxLength(300);
    }
}
