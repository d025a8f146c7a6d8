/*
 * Maps performance-counter-target-to-asset link rows for EF Core onto
 * Service.PerformanceCounterTargetAsset, with a store-generated Id and required target and asset
 * ids.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings.PerformanceCounters
{
    public class PerformanceCounterTargetAssetMap : IEntityTypeConfiguration<PerformanceCounterTargetAsset>
    {
        public PerformanceCounterTargetAssetMap()
        {
        }

        public void Configure(EntityTypeBuilder<PerformanceCounterTargetAsset> builder)
        {
            // Table & Column Mappings
            builder.ToTable("PerformanceCounterTargetAsset", "Service");

            // Primary Key
            builder.HasKey(t => t.Id);

            // Properties
            builder.Property(t => t.Id)
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(t => t.PerformanceCounterTargetId)
                .IsRequired();

            // Required, so each row names an asset; the Asset reference below gives no key, so EF
            // Core finds this one by naming convention.
            builder.Property(t => t.AssetId)
                .IsRequired();

            // Relationships
            builder.HasOne(t => t.Asset);
        }
    }
}
