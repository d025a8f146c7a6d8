/*
 * Maps asset group filters onto the dbo.AssetGroupFilters table for Entity Framework Core, keyed
 * by FilterId, with Compare and Operator required and both compare-value text columns capped in
 * length.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using PrineMex.Domain.Oid;

namespace PrineMex.DL.Mappings;
public class AssetGroupFilterMap : IEntityTypeConfiguration<AssetGroupFilter>
{
    public AssetGroupFilterMap()
    {
    }

    public void Configure(EntityTypeBuilder<AssetGroupFilter> builder)
    {
        // Table mapping
        builder.ToTable("AssetGroupFilters", "dbo");
        // Key
        builder.HasKey(p => p.FilterId);
        // Compare
        builder.Property(p => p.Compare).IsRequired();
        // Operator
        builder.Property(p => p.Operator).IsRequired();
        // Comparevalue
        builder.Property(p => p.Comparevalue).HasColumnType("nvarchar")
            .HasMaxLength(2000);
        // VersionCompareValue
        builder.Property(p => p.VersionCompareValue).HasColumnType("nvarchar").IsRequired(false)
            .HasMaxLength(200);
    }
}
