/*
 * Maps the AssetGroupFilter entity to the AssetGroupFilters table with Entity Framework's fluent
 * configuration, keyed by FilterId, in a schema the caller passes or a fixed default.
 */
using PrineMex.Domain;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.Data.Mappings.Oid
{
    public class AssetGroupFilterMap: EntityTypeConfiguration<AssetGroupFilter>
    {
        /// <summary>
        /// Delegates to the schema overload with a fixed schema name.
        /// </summary>
        public AssetGroupFilterMap()
            : this("MWAR01001")
        {
        }
        public AssetGroupFilterMap(string schema)
        {
            this.ToTable("AssetGroupFilters", schema);

            this.HasKey(r => r.FilterId);
            // Compare and Operator are stored as required int columns under different column
            // names.
            this.Property(r => r.Compare).HasColumnName("compareop").HasColumnType("int").IsRequired();
            this.Property(r => r.Operator).HasColumnName("logicalop").HasColumnType("int").IsRequired();
            // Comparevalue is optional and capped at 2000 characters, while VersionCompareValue is
            // required and capped at 200.
            this.Property(r => r.Comparevalue).HasColumnName("comparevalue").HasColumnType("nvarchar").HasMaxLength(2000);
            this.Property(r => r.VersionCompareValue).HasColumnName("versioncomparevalue").HasColumnType("nvarchar").IsRequired().HasMaxLength(200);
        }
    }
}
