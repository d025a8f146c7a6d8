/*
 * Converts a dynamically typed entity into an Asset.GRPC.VmwareGuest message, setting each field
 * only when CheckFieldExists finds it on the entity, so missing fields stay unset on the message
 * instead of being given defaults. Text fields pass through GetStringProperty into NullableString
 * wrappers, while numeric fields pass through GetDefaultProperty and are cast to float or long.
 * The network and snapshot collections are handed to list mappers on the same partial class. Last,
 * a server asset key is built with KeyMapper.BuildKey, but only when the entity has a
 * serverAssetId and a non-empty install key is supplied.
 */
using Newtonsoft.Json;
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region Entity TypeMappers

        /// <summary>
        /// Each call builds a new message, and each field is read under a CheckFieldExists guard
        /// using the same name, so a field the entity lacks leaves that wrapper null. installKey is
        /// used only for the server asset key at the end.
        /// </summary>
        private static Asset.GRPC.VmwareGuest DynamicToVmwareGuest(dynamic entity, string installKey)
        {
            var protoObject = new Asset.GRPC.VmwareGuest();

            #region Property Mappers

            // The name string is written out twice, once for the check and once for the helper;
            // keep both matching the member name when adding or renaming a field.
            if (TypesMapper.CheckFieldExists(entity, "name"))
            {
                protoObject.Name = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.name, "name") };
            }

            if (TypesMapper.CheckFieldExists(entity, "memory"))
            {
                // The (float) cast is resolved at runtime on the dynamic result, so a boxed double
                // such as 2048.0 narrows to 2048f, but a null result cannot convert to float and
                // raises a runtime binder error.
                protoObject.Memory = new Asset.GRPC.NullableFloat() { Data = (float)TypesMapper.GetDefaultProperty(entity.memory, "memory") };
            }

            if (TypesMapper.CheckFieldExists(entity, "isRunning"))
            {
                // isRunning is carried as a string like the other text fields, not as a boolean.
                protoObject.IsRunning = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.isRunning, "isRunning") };
            }

            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
            {
                protoObject.LastChanged = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") };
            }

            if (TypesMapper.CheckFieldExists(entity, "toolsRunningStatus"))
            {
                // The tools status fields all go into NullableFloat wrappers, so any numeric code
                // read here is sent as a float.
                protoObject.ToolsRunningStatus = new Asset.GRPC.NullableFloat() { Data = (float)TypesMapper.GetDefaultProperty(entity.toolsRunningStatus, "toolsRunningStatus") };
            }

            if (TypesMapper.CheckFieldExists(entity, "toolsVersion"))
            {
                protoObject.ToolsVersion = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.toolsVersion, "toolsVersion") };
            }

            if (TypesMapper.CheckFieldExists(entity, "toolsVersionStatus"))
            {
                protoObject.ToolsVersionStatus = new Asset.GRPC.NullableFloat() { Data = (float)TypesMapper.GetDefaultProperty(entity.toolsVersionStatus, "toolsVersionStatus") };
            }

            if (TypesMapper.CheckFieldExists(entity, "toolsStatus"))
            {
                protoObject.ToolsStatus = new Asset.GRPC.NullableFloat() { Data = (float)TypesMapper.GetDefaultProperty(entity.toolsStatus, "toolsStatus") };
            }

            if (TypesMapper.CheckFieldExists(entity, "cpuCount"))
            {
                // The (long) cast on a dynamic double truncates toward zero, so 3.9 becomes 3;
                // integral values such as 4 pass through unchanged.
                protoObject.CpuCount = new Asset.GRPC.NullableInt64() { Data = (long)TypesMapper.GetDefaultProperty(entity.cpuCount, "cpuCount") };
            }

            if (TypesMapper.CheckFieldExists(entity, "macAddress"))
            {
                protoObject.MacAddress = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.macAddress, "macAddress") };
            }

            if (TypesMapper.CheckFieldExists(entity, "internalKey"))
            {
                protoObject.InternalKey = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.internalKey, "internalKey") };
            }

            if (TypesMapper.CheckFieldExists(entity, "esxiKey"))
            {
                protoObject.EsxiKey = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.esxiKey, "esxiKey") };
            }

            if (TypesMapper.CheckFieldExists(entity, "bootTime"))
            {
                protoObject.BootTime = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.bootTime, "bootTime") };
            }

            if (TypesMapper.CheckFieldExists(entity, "guestKey"))
            {
                protoObject.GuestKey = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.guestKey, "guestKey") };
            }

            if (TypesMapper.CheckFieldExists(entity, "guestFullName"))
            {
                protoObject.GuestFullName = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.guestFullName, "guestFullName") };
            }

            if (TypesMapper.CheckFieldExists(entity, "hostName"))
            {
                protoObject.HostName = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.hostName, "hostName") };
            }

            if (TypesMapper.CheckFieldExists(entity, "version"))
            {
                protoObject.Version = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.version, "version") };
            }

            if (TypesMapper.CheckFieldExists(entity, "ipv4Address"))
            {
                protoObject.Ipv4Address = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.ipv4Address, "ipv4Address") };
            }

            if (TypesMapper.CheckFieldExists(entity, "numEthernetCards"))
            {
                protoObject.NumEthernetCards = new Asset.GRPC.NullableInt64() { Data = (long)TypesMapper.GetDefaultProperty(entity.numEthernetCards, "numEthernetCards") };
            }

            if (TypesMapper.CheckFieldExists(entity, "numVirtualDisks"))
            {
                protoObject.NumVirtualDisks = new Asset.GRPC.NullableInt64() { Data = (long)TypesMapper.GetDefaultProperty(entity.numVirtualDisks, "numVirtualDisks") };
            }

            if (TypesMapper.CheckFieldExists(entity, "uuid"))
            {
                protoObject.Uuid = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.uuid, "uuid") };
            }

            if (TypesMapper.CheckFieldExists(entity, "instanceUuid"))
            {
                protoObject.InstanceUuid = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.instanceUuid, "instanceUuid") };
            }

            if (TypesMapper.CheckFieldExists(entity, "unSharedStorage"))
            {
                protoObject.UnSharedStorage = new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.unSharedStorage, "unSharedStorage") };
            }

            if (TypesMapper.CheckFieldExists(entity, "assetType"))
            {
                protoObject.AssetType = new Asset.GRPC.NullableInt64() { Data = (long)TypesMapper.GetDefaultProperty(entity.assetType, "assetType") };
            }

            if (TypesMapper.CheckFieldExists(entity, "vmwareGuestNetworks"))
            {
                // The wrapper lets the message tell an absent list apart from a present but empty
                // one; the conversion of each element happens inside
                // DynamicToVmwareGuestNetworkList.
                protoObject.VmwareGuestNetworks = new Asset.GRPC.NullableVmwareGuestNetworkList() { Data = AssetMapper.DynamicToVmwareGuestNetworkList(entity.vmwareGuestNetworks) };
            }

            if (TypesMapper.CheckFieldExists(entity, "vmwareGuestSnapshots"))
            {
                // Snapshots follow the same pattern as networks, with conversion delegated to
                // DynamicToVmwareGuestSnapshotList.
                protoObject.VmwareGuestSnapshots = new Asset.GRPC.NullableVmwareGuestSnapshotList() { Data = AssetMapper.DynamicToVmwareGuestSnapshotList(entity.vmwareGuestSnapshots) };
            }

            #endregion

            // Both conditions are needed: without an install key no server asset key is built,
            // even when serverAssetId is present, and the message leaves ServerAssetKey unset.
            if (TypesMapper.CheckFieldExists(entity, "serverAssetId") && !string.IsNullOrEmpty(installKey))
            {
                var serverAssetId = TypesMapper.GetStringProperty(entity.serverAssetId, "serverAssetId");
                // The cloud id is taken from the entity as is, without GetStringProperty, and is
                // null when the field is absent, so BuildKey receives a null cloudId in that case.
                var serverAssetCloudId = TypesMapper.CheckFieldExists(entity, "serverAssetCloudId") ? entity.serverAssetCloudId : null;

                // The key combines the server asset id, the fixed entity type "Asset", the install
                // key and the optional cloud id, linking this guest to the server asset it refers
                // to.
                protoObject.ServerAssetKey = new Stream.GRPC.NullableString()
                {
                    Data = KeyMapper.BuildKey(
                        serverAssetId,
                        "Asset",
                        installKey,
                        cloudId: serverAssetCloudId
                    )
                };
            }

            // With an entity that has none of the checked fields, the result is an empty message
            // with every wrapper left null.
            return protoObject;
        }

        #endregion
    }
}
