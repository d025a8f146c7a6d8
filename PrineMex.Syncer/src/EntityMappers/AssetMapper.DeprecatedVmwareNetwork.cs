/*
 * Converts a loosely typed entity record into a VmwareNetwork gRPC message and attaches the keys
 * that identify it. Each field is read through TypesMapper only when the entity carries it, so
 * absent fields stay null. String fields go through GetStringProperty, and the numeric fields go
 * through GetDefaultProperty cast to long. KeyMapper then builds the network's own key and, when
 * an asset id is present, a key for the owning asset.
 */
namespace PrineMex.Syncer.EntityMappers
{
    using Ralvorix.Asset.GRPC;
    using Ralvorix.Stream.GRPC;

    public static partial class AssetMapper
    {

        /// <summary>
        /// Takes the install key so that the keys built below are specific to one install as well
        /// as to the record's id.
        /// </summary>
        private static VmwareNetwork DynamicToDeprecatedVmwareNetwork(dynamic entity, string installKey)
        {
            // A present field is wrapped in NullableString or NullableInt64; a missing one leaves
            // the property null. Reading entity.someField without the CheckFieldExists guard would
            // fail on a dynamic object that lacks it.
            VmwareNetwork diff = new VmwareNetwork()
            {
                VmwareNetworkId = TypesMapper.CheckFieldExists(entity, "vmwareNetworkId") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.vmwareNetworkId, "vmwareNetworkId") } : null,
                AssetId = TypesMapper.CheckFieldExists(entity, "assetId") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.assetId, "assetId") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Mac = TypesMapper.CheckFieldExists(entity, "mac") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.mac, "mac") } : null,
                IpAddress = TypesMapper.CheckFieldExists(entity, "ipAddress") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.ipAddress, "ipAddress") } : null,
                Subnet = TypesMapper.CheckFieldExists(entity, "subnet") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.subnet, "subnet") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null,
                VmwareServerId = TypesMapper.CheckFieldExists(entity, "vmwareServerId") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.vmwareServerId, "vmwareServerId") } : null,
                InternalKey = TypesMapper.CheckFieldExists(entity, "internalKey") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.internalKey, "internalKey") } : null,
                NetworkType = TypesMapper.CheckFieldExists(entity, "networkType") ? new NullableInt64() { Data = (long)TypesMapper.GetDefaultProperty(entity.networkType, "networkType") } : null,
                IPv6Addresses = TypesMapper.CheckFieldExists(entity, "iPv6Addresses") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.iPv6Addresses, "iPv6Addresses") } : null,
                Speed = TypesMapper.CheckFieldExists(entity, "speed") ? new NullableInt64() { Data = (long)TypesMapper.GetDefaultProperty(entity.speed, "speed") } : null,
                Mtu = TypesMapper.CheckFieldExists(entity, "mtu") ? new NullableInt64() { Data = (long)TypesMapper.GetDefaultProperty(entity.mtu, "mtu") } : null,
                NetworkTypeName = TypesMapper.CheckFieldExists(entity, "networkTypeName") ? new NullableString() { Data = (string)TypesMapper.GetStringProperty(entity.networkTypeName, "networkTypeName") } : null,
            };

            // Reads VmwareNetworkId.Data directly, so the entity must carry vmwareNetworkId; the
            // key joins that id with the "VmwareNetwork" label and installKey.
            diff.VmwareNetworkKey = new NullableString { Data = KeyMapper.BuildKey(diff.VmwareNetworkId.Data, "VmwareNetwork", installKey) };

            // The asset key is only built when assetId was supplied; otherwise AssetKey stays
            // unset.
            if (diff.AssetId != null)
            {
                // The cloud id is optional: a missing assetCloudId passes null as cloudId to
                // BuildKey.
                var AssetCloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;
                diff.AssetKey = new NullableString { Data = KeyMapper.BuildKey(diff.AssetId.Data, "Asset", installKey, cloudId: AssetCloudId) };
            }

            return diff;
        }

    }
}
