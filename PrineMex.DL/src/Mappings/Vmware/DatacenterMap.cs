/*
 * Tells EF Core how to store DataCenter entities in the DataCenters table of the
 * CustomVmwareInventory schema. It sets the key, column names, lengths and nullability, and
 * declares one-to-many links to hosts, datastores, datastore clusters and host clusters.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Vmware
{
    public class DatacenterMap : IEntityTypeConfiguration<DataCenter>
    {
        public DatacenterMap()
        {
        }

        public void Configure(EntityTypeBuilder<DataCenter> builder)
        {
            builder.ToTable("DataCenters", "CustomVmwareInventory");
            builder.HasKey(p => new
            {
                p.Id
            });
            // The database assigns Id when a row is inserted, so new data centers are added
            // without setting it.
            builder.Property(p => p.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.InternalKey).HasColumnName("InternalKey").IsRequired(false).HasMaxLength(256);
            // No column options are given here, so the column name and nullability of VcenterId
            // follow EF Core conventions for its type.
            builder.Property(p => p.VcenterId);
            builder.Property(p => p.Name).HasColumnName("Name").IsRequired().HasMaxLength(255);
            
            // Navigation properties
            builder.HasMany(p => p.Hosts);
            // No WithOne is given, so EF Core conventions find the inverse navigation and foreign
            // key of each relationship.
            builder.HasMany(p => p.Datastores);
            builder.HasMany(p => p.DatastoreClusters);
            builder.HasMany(p => p.HostClusters);
        }
    }
}
