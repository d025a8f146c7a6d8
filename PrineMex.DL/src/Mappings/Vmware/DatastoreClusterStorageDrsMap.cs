/*
 * Maps a datastore cluster's storage DRS settings onto the cluster's own table and schema, so they
 * become extra columns of the cluster row. Id and Enabled take explicit attribute column names.
 * The other settings are named after their properties, and every setting is optional, so a cluster
 * row with no DRS values stays valid.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Vmware
{
    public class DatastoreClusterStorageDrsMap : IEntityTypeConfiguration<DatastoreClusterStorageDrs>
    {
        public DatastoreClusterStorageDrsMap()
        {
        }

        public void Configure(EntityTypeBuilder<DatastoreClusterStorageDrs> builder)
        {
            builder.ToTable(dbGUIDs.Table.FromVMWareDatastoreClusterBase, dbGUIDs.Schema.FromVMWareDatastoreClusterBase);
            builder.HasKey(x => x.Id);
            // This matches the cluster's Id column name, so both keys resolve to one column. No
            // value generation is set here because the value comes from the owning cluster.
            builder.Property(x => x.Id).HasColumnName(dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.ID);
            builder.Property(x => x.Enabled).HasColumnName(dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.CLUSTER_DS_STORAGE_DRS_ENABLED).IsRequired(false);
            builder.Property(x => x.IoLoadBalanceEnabled).IsRequired(false);
            builder.Property(x => x.DefaultIntraVmAffinity).IsRequired(false);
            builder.Property(x => x.DefaultVmBehaviour).HasColumnType(dbGUIDs.Field.Base.Varchar).IsRequired(false).HasMaxLength(50);
            builder.Property(x => x.LoadBalanceInterval).IsRequired(false);
            builder.Property(x => x.SpaceUtilizationThreshold).IsRequired(false);
            builder.Property(x => x.MinSpaceUtilizationDifference).IsRequired(false);
            builder.Property(x => x.IoLatencyThreshold).IsRequired(false);
            builder.Property(x => x.IoLoadImbalanceThreshold).IsRequired(false);
        }
    }
}
