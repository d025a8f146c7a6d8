/*
 * Maps RiskInsight to Reports.RiskInsights, with a database-generated key and required scoring and
 * CVE columns. It also defines a one-to-many link to RiskInsightDevice rows through their
 * RiskInsightId.
 */
using PrineMex.Domain.Recognition;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Recognition;

/// <summary>
/// Entity Framework model for the RiskInsights table
/// </summary>
public class RiskInsightMap : IEntityTypeConfiguration<RiskInsight>
{
    public RiskInsightMap()
    {
    }

    public void Configure(EntityTypeBuilder<RiskInsight> builder)
    {
        builder.ToTable("RiskInsights", "Reports");

        builder.HasKey(e => e.RiskInsightId);

        builder.Property(e => e.RiskInsightId)
               .IsRequired()
               .ValueGeneratedOnAdd();

        // The explicit column names equal the property names, so the database columns stay fixed
        // even if a property is renamed.
        builder.Property(e => e.AttackComplexity)
               .HasColumnName("AttackComplexity")
               .IsRequired();

        builder.Property(e => e.AttackVector)
               .HasColumnName("AttackVector")
               .IsRequired();

        builder.Property(e => e.Severity)
               .HasColumnName("Severity")
               .IsRequired();

        builder.Property(e => e.CPEType)
               .IsRequired();

        // nvarchar(100) caps the stored CVE text at 100 characters, and the value is NOT NULL.
        builder.Property(e => e.CVE)
               .HasColumnType("nvarchar(100)")
               .IsRequired();

        // WithOne() takes no argument, so RiskInsightDevice has no navigation back to its insight
        // and only the RiskInsightId value links them.
        builder.HasMany(e => e.RiskInsightDevices)
               .WithOne()
               .HasForeignKey(e => e.RiskInsightId);
    }
}
