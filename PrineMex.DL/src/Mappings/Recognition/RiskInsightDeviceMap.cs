/*
 * Maps RiskInsightDevice rows to Reports.RiskInsightDevices, where each row links one risk insight
 * to one asset. The RiskInsightId column is the foreign key that RiskInsightMap sets up.
 */
using PrineMex.Domain.Recognition;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition;

/// <summary>
/// Entity Framework model for the RiskInsightDevices table
/// </summary>
public class RiskInsightDeviceMap : IEntityTypeConfiguration<RiskInsightDevice>
{
    public RiskInsightDeviceMap()
    {
    }

    public void Configure(EntityTypeBuilder<RiskInsightDevice> builder)
    {
        builder.ToTable("RiskInsightDevices", "Reports");

        builder.HasKey(e => e.RiskInsightDeviceId);

        // The key is left for the database to generate on insert.
        builder.Property(e => e.RiskInsightDeviceId)
               .IsRequired()
               .ValueGeneratedOnAdd();

        // The relationship is defined in RiskInsightMap, where this column is the foreign key back
        // to RiskInsights.
        builder.Property(e => e.RiskInsightId)
               .IsRequired();

        builder.Property(e => e.AssetId)
               .IsRequired();

        // Stored as datetimeoffset, so the offset is kept.
        builder.Property(e => e.LastChangedUtc)
               .HasColumnType("datetimeoffset")
               .IsRequired();
    }
}
