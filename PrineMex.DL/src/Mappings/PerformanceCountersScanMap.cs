/*
 * Entity Framework mapping of PerformanceCountersScan to PerformanceCounters_Scan, in dbo by
 * default. Each scan has an identity key, a required asset id and a datetime, and a collection of
 * Metrics.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings
{
    public class PerformanceCountersScanMap : EntityTypeConfiguration<PerformanceCountersScan>
    {
        public PerformanceCountersScanMap()
            : this("dbo")
        {
        }

        public PerformanceCountersScanMap(string schema)
        {
            ToTable("PerformanceCounters_Scan", schema);
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.AssetId).HasColumnName(@"assetID").HasColumnType("int").IsRequired();
            Property(x => x.ScanDateTime).HasColumnName(@"scanDateTime").HasColumnType("datetime").IsRequired();

            // With no WithRequired or foreign key given here, the inverse side and key column
            // follow EF conventions or the ScanMetric mapping.
            HasMany(p => p.Metrics);
        }
    }
}
