/*
 * Configures Entity Framework code-first mappings for the Feature and FeatureUni entities, each
 * bound to a table in a schema that defaults to dbo. Each map sets column names, SQL types and
 * nullability, and makes the int key a database identity, so inserts leave the key for the
 * database to assign.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class FeatureMap : EntityTypeConfiguration<Feature>
    {
        /// <summary>
        /// Chains to the schema constructor so both constructors apply the same configuration; only
        /// the target schema differs.
        /// </summary>
        public FeatureMap() : this("dbo") { }
        public FeatureMap(string schema)
        {
            ToTable("featureuni", schema);
            HasKey(p => p.FeatureID);
            Property(p => p.FeatureID).HasColumnName("FeatureId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(p => p.AssetID).HasColumnName("Asset_ID").HasColumnType("int").IsRequired();
            // FeatUniId is also the column name that FeatureUniMap uses for its own key.
            Property(p => p.FeatureUniID).HasColumnName("FeatUniId").HasColumnType("int").IsRequired();
            Property(p => p.Lastchanged).HasColumnName("Lastchanged").HasColumnType("datetime").IsRequired();
        }

    }

    public class FeatureUniMap : EntityTypeConfiguration<FeatureUni>
    {
        public FeatureUniMap() : this("dbo") { }
        public FeatureUniMap(string schema)
        {
            ToTable("FeatureUni", schema);
            HasKey(p => p.FeatUniId);
            Property(p => p.FeatUniId).HasColumnName("FeatUniId").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Both text columns are nullable nvarchar, capped at 300 and 150 characters.
            Property(p => p.FeatureName).HasColumnName("FeatureName").HasColumnType("nvarchar").IsOptional().HasMaxLength(300);
            Property(p => p.FeatureCaption).HasColumnName("FeatureCaption").HasColumnType("nvarchar").IsOptional().HasMaxLength(150);
            Property(p => p.AddedDate).HasColumnName("AddedDate").HasColumnType("datetime").IsRequired();
        }


    }
}
