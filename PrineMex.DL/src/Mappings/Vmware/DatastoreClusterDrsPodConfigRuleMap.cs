/*
 * Tells EF Core how to store datastore cluster DRS pod rules in the
 * DatastoreClusterDrsPodConfigRules table of the CustomVmwareInventory schema. Each rule has a
 * database-generated key, and its cluster id and name are required.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Vmware
{
    public class DatastoreClusterDrsPodConfigRuleMap : IEntityTypeConfiguration<DatastoreClusterDrsPodConfigRule>
    {
        public DatastoreClusterDrsPodConfigRuleMap()
        {
        }

        public void Configure(EntityTypeBuilder<DatastoreClusterDrsPodConfigRule> builder)
        {
            builder.ToTable("DatastoreClusterDrsPodConfigRules", "CustomVmwareInventory");
            builder.HasKey(p => new
            {
                p.Id
            });
            builder.Property(p => p.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            // This property is required, so every rule row must carry the id of its datastore
            // cluster.
            builder.Property(p => p.DatastoreClusterId).IsRequired();
            builder.Property(p => p.Name).HasColumnName("Name").IsRequired().HasMaxLength(255);
            // Type and Enabled are optional columns, so a rule can be saved with either value left
            // null.
            builder.Property(p => p.Type).IsRequired(false);
            builder.Property(p => p.Enabled).IsRequired(false);
        }
    }
}
