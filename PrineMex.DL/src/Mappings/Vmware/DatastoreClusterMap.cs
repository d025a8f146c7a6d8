/*
 * Configures how Entity Framework Core stores a datastore cluster: its table, key, column types
 * and lengths, and its links to storage DRS settings, datastores, pod config rules and VM
 * overrides. DatastoreClusterStorageDrsMap maps its entity to the same table and schema, and the
 * one-to-one link below joins the two on Id, so both are read from and written to one row.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace PrineMex.DL.Mappings.Vmware
{
    public class DatastoreClusterMap : IEntityTypeConfiguration<DatastoreCluster>
    {
        public DatastoreClusterMap()
        {
        }

        public void Configure(EntityTypeBuilder<DatastoreCluster> builder)
        {
            builder.ToTable(dbGUIDs.Table.FromVMWareDatastoreClusterBase, dbGUIDs.Schema.FromVMWareDatastoreClusterBase);
            builder.HasKey(x => x.Id);
            // The store generates Id on insert. The storage DRS entity declares no generation and
            // takes this value through the shared column.
            builder.Property(x => x.Id).HasColumnName(dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.ID).IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.DatacenterId).IsRequired();
            builder.Property(x => x.InternalKey).HasColumnType(dbGUIDs.Field.Base.Varchar).IsRequired(false).HasMaxLength(256);
            builder.Property(x => x.Name).HasColumnType(dbGUIDs.Field.Base.Varchar).IsRequired().HasMaxLength(255);
            builder.Property(x => x.FreeSpace).HasColumnType(dbGUIDs.Field.Base.Int64).IsRequired();
            builder.Property(x => x.Capacity).HasColumnType(dbGUIDs.Field.Base.Int64).IsRequired();

            // The dependent's primary key is also its foreign key, which is what lets both
            // entities share one row. Restrict keeps a cluster delete from cascading to its DRS
            // settings.
            builder.HasOne(a => a.DatastoreClusterStorageDrs).WithOne().HasForeignKey<DatastoreClusterStorageDrs>(a => a.Id).OnDelete(DeleteBehavior.Restrict);
            builder.HasMany(a => a.Datastores);
            builder.HasMany(a => a.DatastoreClusterDrsPodConfigRules);
            builder.HasMany(a => a.DatastoreClusterDrsVmOverrides);
        }
    }
}
