/*
 * Entity Framework mapping of PerformanceCounterTargetAsset to the PerformanceCounterTargetAsset
 * table, in dbo by default. The table has an identity key and two required int columns, and each
 * row requires an Asset.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.PerformanceCounters;

namespace PrineMex.DL.Mappings
{
    public class PerformanceCounterTargetAssetMap : EntityTypeConfiguration<PerformanceCounterTargetAsset>
    {
        /// <summary>
        /// The parameterless constructor passes "dbo" to the schema constructor.
        /// </summary>
        public PerformanceCounterTargetAssetMap()
            : this("dbo")
        {
        }

        public PerformanceCounterTargetAssetMap(string schema)
        {
            ToTable("PerformanceCounterTargetAsset", schema);
            HasKey(x => x.Id);

            // Identity means the database assigns id on insert.
            Property(x => x.Id).HasColumnName(@"id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PerformanceCounterTargetId).HasColumnName(@"performanceCounterTargetId").HasColumnType("int").IsRequired();
            Property(x => x.AssetId).HasColumnName(@"assetID").HasColumnType("int").IsRequired();

            // Foreign keys
            HasRequired(a => a.Asset);
        }
    }
}
