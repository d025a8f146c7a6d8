/*
 * Entity Framework mapping of ScanMetric to PerformanceCounters_ScanMetric, in dbo by default.
 * Each metric row stores its scan id, metric text and float value, plus an optional link to a
 * ScanMetricIdentifier.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings
{
    public class PerformanceCountersScanMetricMap : EntityTypeConfiguration<ScanMetric>
    {
        public PerformanceCountersScanMetricMap()
            : this("dbo")
        {
        }

        public PerformanceCountersScanMetricMap(string schema)
        {
            ToTable("PerformanceCounters_ScanMetric", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PerformanceCountersScanId).HasColumnName(@"performanceCountersScanId").HasColumnType("int").IsRequired();
            // Metric is non-Unicode varchar with no maximum length configured.
            Property(x => x.Metric).HasColumnName(@"metric").HasColumnType("varchar").IsRequired();
            Property(x => x.Value).HasColumnName(@"value").HasColumnType("float").IsRequired();
            // IsOptional makes identifierId a nullable column, so a metric may have no identifier.
            Property(x => x.IdentifierId).HasColumnName(@"identifierId").HasColumnType("int").IsOptional();
            // InternalIdentifierName is left out of the model and never read or written to a
            // column.
            Ignore(x => x.InternalIdentifierName);

            // Foreign keys
            HasOptional(s => s.Identifier).WithMany().HasForeignKey(s => s.IdentifierId);
        }
    }
}
