/*
 * Converts a dynamic entity into a VmwareDatastoreClusterConfiguration message, copying each known
 * field only when the entity carries it and leaving absent fields null. It then derives the
 * configuration key and, when a cluster id exists, the cluster key, both through
 * KeyMapper.BuildKey with the given install key.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static VmwareDatastoreClusterConfiguration DynamicToDeprecatedVmwareDatastoreClusterConfiguration(dynamic entity, string installKey)
        {
            VmwareDatastoreClusterConfiguration vmwareConfig = new VmwareDatastoreClusterConfiguration();
            // Every field follows one pattern: a present field is read through TypesMapper and
            // wrapped in its Nullable message type, while an absent field stays null.
            vmwareConfig.VmwareDatastoreClusterConfigurationId = TypesMapper.CheckFieldExists(entity, "vmwareDatastoreClusterConfigurationId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareDatastoreClusterConfigurationId, "vmwareDatastoreClusterConfigurationId") } : null;
            vmwareConfig.VmwareDatastoreClusterId = TypesMapper.CheckFieldExists(entity, "vmwareDatastoreClusterId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareDatastoreClusterId, "vmwareDatastoreClusterId") } : null;
            vmwareConfig.Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null;
            vmwareConfig.Type = TypesMapper.CheckFieldExists(entity, "type") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.type, "type") } : null;
            vmwareConfig.Enabled = TypesMapper.CheckFieldExists(entity, "enabled") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.enabled, "enabled") } : null;
            vmwareConfig.VmwareDatastoreClusterConfigurationKey = TypesMapper.CheckFieldExists(entity, "vmwareDatastoreClusterConfigurationKey") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareDatastoreClusterConfigurationKey, "vmwareDatastoreClusterConfigurationKey") } : null;

            // The configuration id must be present, because if it was absent the Id is null and
            // reading its Data throws.
            vmwareConfig.VmwareDatastoreClusterConfigurationKey = new NullableString { Data = KeyMapper.BuildKey(vmwareConfig.VmwareDatastoreClusterConfigurationId.Data, "VmwareDatastoreClusterConfiguration", installKey, null, null) };
            // The cluster key is built only when a cluster id exists; otherwise
            // VmwareDatastoreClusterKey is left unassigned.
            if (vmwareConfig.VmwareDatastoreClusterId != null)
            {
                vmwareConfig.VmwareDatastoreClusterKey = new NullableString { Data = KeyMapper.BuildKey(vmwareConfig.VmwareDatastoreClusterId.Data, "VmwareDatastoreCluster", installKey, null, null) };
            }
            return vmwareConfig;
        }
    }
}
