/*
 * Maps the RiskInsightDataInformation entity to the table of the same name in the Reports schema,
 * with a key the database generates on insert. Each configured column is required, and
 * LastSyncedUtc is stored as datetimeoffset.
 */
using PrineMex.Domain.Recognition;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition;

/// <summary>
/// Entity Framework model for the RiskInsightDataInformation table
/// </summary>
public class RiskInsightDataInformationMap : IEntityTypeConfiguration<RiskInsightDataInformation>
{
    public RiskInsightDataInformationMap()
    {
    }

    public void Configure(EntityTypeBuilder<RiskInsightDataInformation> builder)
    {
        // The second argument is the schema, so queries target Reports.RiskInsightDataInformation
        // rather than the default schema.
        builder.ToTable("RiskInsightDataInformation", "Reports");

        builder.HasKey(e => e.RiskInsightDataInformationId);

        // ValueGeneratedOnAdd tells EF to leave the key for the database to assign when a row is
        // inserted.
        builder.Property(e => e.RiskInsightDataInformationId)
               .IsRequired()
               .ValueGeneratedOnAdd();

        // These count columns are marked required, so each is created NOT NULL.
        builder.Property(e => e.FirmwareRiskInsights)
               .IsRequired();

        builder.Property(e => e.HardwareRiskInsights)
               .IsRequired();

        builder.Property(e => e.OperatingSystemRiskInsights)
               .IsRequired();

        builder.Property(e => e.SoftwareRiskInsights)
               .IsRequired();

        builder.Property(e => e.TotalRiskInsights)
               .IsRequired();

        // datetimeoffset keeps the time's offset along with the value.
        builder.Property(e => e.LastSyncedUtc)
               .HasColumnType("datetimeoffset")
               .IsRequired();
    }
}
