/*
 * Entity Framework mapping of ScanMetricIdentifier to PerformanceCounters_ScanMetricIdentifier, in
 * dbo by default, with an identity key and a required name.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings
{
    public class PerformanceCountersScanMetricIdentifierMap : EntityTypeConfiguration<ScanMetricIdentifier>
    {
        public PerformanceCountersScanMetricIdentifierMap()
            : this("dbo")
        {
        }

        public PerformanceCountersScanMetricIdentifierMap(string schema)
        {
            ToTable("PerformanceCounters_ScanMetricIdentifier", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Name is stored as non-Unicode varchar, at most 250 characters and not null.
            Property(x => x.Name).HasColumnName(@"name").HasColumnType("varchar").IsRequired().HasMaxLength(250);
        }
    }
}
