/*
 * Converts a loosely typed datastore record into the older gRPC VmwareDatastore message, then
 * derives its reference keys. Each known field is copied only when TypesMapper.CheckFieldExists
 * reports it on the entity, wrapped in NullableString or NullableBool, and otherwise left null.
 * After the record is built, KeyMapper.BuildKey combines the datastore, data center and cluster
 * ids with the install key. The keys must be built after the object initializer because they read
 * the ids it has just set.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    /// <summary>
    /// Mapper class to map between assets.
    /// </summary>
    public static partial class AssetMapper
    {
        /// <summary>
        /// Converts a <see cref="dynamic"/> VMware Datastore to its older version.
        /// </summary>
        /// <param name="entity">The <see cref="dynamic"/> VMware Datastore</param>
        /// <param name="installKey">The install key used to build the keys.</param>
        /// <returns>A converted VMware Datastore.</returns>
        private static Ralvorix.Asset.GRPC.VmwareDatastore DynamicToDeprecatedVmwareDatastore(dynamic entity, string installKey)
        {
            // Strings are read through GetStringProperty and booleans through GetDefaultProperty.
            // Because the entity is dynamic, the (string) and (bool) casts are checked only at run
            // time, so a value of the wrong kind fails here rather than at compile time. A missing
            // field gives a null wrapper, not an empty one, so "field absent" and "field empty"
            // stay distinct.
            var vds = new Ralvorix.Asset.GRPC.VmwareDatastore()
            {
                VmwareDatastoreId = (TypesMapper.CheckFieldExists(entity, "vmwareDatastoreId")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.vmwareDatastoreId, "vmwareDatastoreId") } : null,
                VmwareServerId = (TypesMapper.CheckFieldExists(entity, "vmwareServerId")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.vmwareServerId, "vmwareServerId") } : null,
                InternalKey = (TypesMapper.CheckFieldExists(entity, "internalKey")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.internalKey, "internalKey") } : null,
                VmwareDataCenterId = (TypesMapper.CheckFieldExists(entity, "vmwareDataCenterId")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.vmwareDataCenterId, "vmwareDataCenterId") } : null,
                VmwareDatastoreClusterId = (TypesMapper.CheckFieldExists(entity, "vmwareDatastoreClusterId")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.vmwareDatastoreClusterId, "vmwareDatastoreClusterId") } : null,
                Uncommitted = (TypesMapper.CheckFieldExists(entity, "uncommitted")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.uncommitted, "uncommitted") } : null,
                Accessible = (TypesMapper.CheckFieldExists(entity, "accessible")) ? new NullableBool() { Data = (bool)TypesMapper.GetDefaultProperty(entity.accessible, "accessible") } : null,
                MultipleHostAccess = (TypesMapper.CheckFieldExists(entity, "multipleHostAccess")) ? new NullableBool() { Data = (bool)TypesMapper.GetDefaultProperty(entity.multipleHostAccess, "multipleHostAccess") } : null,
                Type = (TypesMapper.CheckFieldExists(entity, "type")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.type, "type") } : null,
                MaintenanceMode = (TypesMapper.CheckFieldExists(entity, "maintenanceMode")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.maintenanceMode, "maintenanceMode") } : null,
                MaxPhysicalRdmFileSize = (TypesMapper.CheckFieldExists(entity, "maxPhysicalRdmFileSize")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.maxPhysicalRdmFileSize, "maxPhysicalRdmFileSize") } : null,
                MaxVirtualRdmFileSize = (TypesMapper.CheckFieldExists(entity, "maxVirtualRdmFileSize")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.maxVirtualRdmFileSize, "maxVirtualRdmFileSize") } : null,
                MaxFileSize = (TypesMapper.CheckFieldExists(entity, "maxFileSize")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.maxFileSize, "maxFileSize") } : null,
                MaxVirtualDiskCapacity = (TypesMapper.CheckFieldExists(entity, "maxVirtualDiskCapacity")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.maxVirtualDiskCapacity, "maxVirtualDiskCapacity") } : null,
                MaxMemoryFileSize = (TypesMapper.CheckFieldExists(entity, "maxMemoryFileSize")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.maxMemoryFileSize, "maxMemoryFileSize") } : null,
                Timestamp = (TypesMapper.CheckFieldExists(entity, "timestamp")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.timestamp, "timestamp") } : null,
                VmwareDatastoreKey = (TypesMapper.CheckFieldExists(entity, "vmwareDatastoreKey")) ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.vmwareDatastoreKey, "vmwareDatastoreKey") } : null,
            };

            // This overwrites any vmwareDatastoreKey copied from the entity, so the stored key is
            // always the one rebuilt from the id and install key. There is no null check here, so
            // vmwareDatastoreId must be present: if it is absent, VmwareDatastoreId is null and
            // reading .Data throws a NullReferenceException.
            vds.VmwareDatastoreKey = new NullableString()
            {
                Data = KeyMapper.BuildKey(vds.VmwareDatastoreId.Data, "VmwareDatastore", installKey)
            };

            // The data center is optional. Its key is built only when the id was copied; otherwise
            // VmwareDataCenterKey is left unset.
            if (vds.VmwareDataCenterId != null)
            {
                // The "VmwareDataCenter" type name is passed alongside the same install key used
                // for the datastore.
                vds.VmwareDataCenterKey = new NullableString()
                {
                    Data = KeyMapper.BuildKey(vds.VmwareDataCenterId.Data, "VmwareDataCenter", installKey)
                };
            }
            // The cluster is optional and follows the same rule: with no vmwareDatastoreClusterId,
            // VmwareDatastoreClusterKey stays unset.
            if (vds.VmwareDatastoreClusterId != null)
            {
                // The "VmwareDatastoreCluster" type name is passed here, in contrast to the
                // datastore and data center keys.
                vds.VmwareDatastoreClusterKey = new NullableString()
                {
                    Data = KeyMapper.BuildKey(vds.VmwareDatastoreClusterId.Data, "VmwareDatastoreCluster", installKey)
                };
            }

            // The returned message holds the copied fields plus one to three derived keys,
            // depending on which optional ids were present.
            return vds;
        }
    }
}
