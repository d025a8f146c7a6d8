/*
 * Turns a dynamic VMware disk record into the gRPC VmwareDisk message. Each known field is copied
 * only when present, read as a string and wrapped in a NullableString. Key fields are then built
 * from the copied ids and the install key with KeyMapper.BuildKey, which takes an entity-type
 * label, and the asset key may also take a cloud id.
 */
using System.IO;
using System.Collections.Concurrent;
using Ralvorix.Model.Asset;
using Ralvorix.Sync.GRPC;
using PrineMex.Logging;
using System.Dynamic;
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static Asset.GRPC.VmwareDisk DynamicToDeprecatedVmwareDisk(dynamic entity, string installKey)
        {
            Asset.GRPC.VmwareDisk dynamicReturnValue = new Asset.GRPC.VmwareDisk();
            // A field is assigned only when CheckFieldExists finds it on the entity, so a missing
            // field leaves the message property unassigned instead of setting an empty value.
            if (TypesMapper.CheckFieldExists(entity, "vmwareDiskId"))
            {
                dynamicReturnValue.VmwareDiskId = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.vmwareDiskId, "vmwareDiskId") };
            }
            if (TypesMapper.CheckFieldExists(entity, "assetId"))
            {
                dynamicReturnValue.AssetId = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.assetId, "assetId") };
            }
            if (TypesMapper.CheckFieldExists(entity, "name"))
            {
                dynamicReturnValue.Name = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.name, "name") };
            }
            if (TypesMapper.CheckFieldExists(entity, "url"))
            {
                dynamicReturnValue.Url = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.url, "url") };
            }
            if (TypesMapper.CheckFieldExists(entity, "totalSpace"))
            {
                // Space figures are kept as strings here, just like the ids, with no numeric
                // conversion.
                dynamicReturnValue.TotalSpace = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.totalSpace, "totalSpace") };
            }
            if (TypesMapper.CheckFieldExists(entity, "freeSpace"))
            {
                dynamicReturnValue.FreeSpace = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.freeSpace, "freeSpace") };
            }
            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
            {
                dynamicReturnValue.LastChanged = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") };
            }
            if (TypesMapper.CheckFieldExists(entity, "vmwareDatastoreId"))
            {
                dynamicReturnValue.VmwareDatastoreId = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.vmwareDatastoreId, "vmwareDatastoreId") };
            }
            Asset.GRPC.VmwareDisk returnValue = dynamicReturnValue;
            // The disk key reads VmwareDiskId.Data with no presence check, so the entity must
            // carry vmwareDiskId.
            returnValue.VmwareDiskKey = new Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(returnValue.VmwareDiskId.Data, "VmwareDisk", installKey) };
            // The asset key is built only when assetId was copied above, since an absent field
            // never assigns AssetId.
            if (returnValue.AssetId != null)
            {
                // assetCloudId is optional; when it is missing, null goes to BuildKey as cloudId.
                dynamic assetCloudForKey = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;
                returnValue.AssetKey = new Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(returnValue.AssetId.Data, "Asset", installKey, cloudId: assetCloudForKey) };
            }
            // As with the asset key, the datastore key depends on vmwareDatastoreId having been
            // copied.
            if (returnValue.VmwareDatastoreId != null)
            {
                returnValue.VmwareDatastoreKey = new Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(returnValue.VmwareDatastoreId.Data, "VmwareDatastore", installKey) };
            }
            return returnValue;
        }
    }
}
