/*
 * Turns a dynamic entity into a deprecated VmwareDatastoreClusterOverride message for the
 * AssetMapper partial class. Each field found on the entity is read through TypesMapper and
 * wrapped in a nullable wrapper, and a field that is absent stays null. KeyMapper then builds the
 * override's own key and, when a cluster id exists, the cluster key, both from installKey.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json.Linq;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using VmwareDatastoreClusterOverride = Ralvorix.Asset.GRPC.VmwareDatastoreClusterOverride;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// installKey is used only as a BuildKey argument, for both the override key and the cluster
    /// key.
    /// </summary>
    private static VmwareDatastoreClusterOverride DynamicToDeprecatedVmwareDatastoreClusterOverride(dynamic entity, string installKey)
    {
        // Each field name is checked before its value is read, so a missing field gives a null
        // wrapper rather than a wrapper holding a default value.
        var vmwareDatastoreClusterOverride = new VmwareDatastoreClusterOverride
        {
            VmwareDatastoreClusterOverrideId = !TypesMapper.CheckFieldExists(entity, "vmwareDatastoreClusterOverrideId") ? null : new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareDatastoreClusterOverrideId, "vmwareDatastoreClusterOverrideId") },
            VmwareDatastoreClusterId = !TypesMapper.CheckFieldExists(entity, "vmwareDatastoreClusterId") ? null : new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareDatastoreClusterId, "vmwareDatastoreClusterId") },
            Enabled = !TypesMapper.CheckFieldExists(entity, "enabled") ? null : new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.enabled, "enabled") },
            BehavIour = !TypesMapper.CheckFieldExists(entity, "behavIour") ? null : new NullableString { Data = TypesMapper.GetStringProperty(entity.behavIour, "behavIour") },
            IntraVmAffinity = !TypesMapper.CheckFieldExists(entity, "intraVmAffinity") ? null : new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.intraVmAffinity, "intraVmAffinity") },
            IntraVmAntiAffinity = !TypesMapper.CheckFieldExists(entity, "intraVmAntiAffinity") ? null : new NullableString { Data = TypesMapper.GetStringProperty(entity.intraVmAntiAffinity, "intraVmAntiAffinity") },
            VmwareDatastoreClusterOverrideKey = TypesMapper.CheckFieldExists(entity, "vmwareDatastoreClusterOverrideKey") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vmwareDatastoreClusterOverrideKey, "vmwareDatastoreClusterOverrideKey") } : null
        };

        // This built key replaces any key read from the entity. The override id must be present,
        // because its Data is read here without a null check.
        vmwareDatastoreClusterOverride.VmwareDatastoreClusterOverrideKey = new NullableString { Data = KeyMapper.BuildKey(vmwareDatastoreClusterOverride.VmwareDatastoreClusterOverrideId.Data, "VmwareDatastoreClusterOverride", installKey, null, null) };
        // When the cluster id is absent, VmwareDatastoreClusterKey is left unset.
        if (vmwareDatastoreClusterOverride.VmwareDatastoreClusterId != null)
        {
            vmwareDatastoreClusterOverride.VmwareDatastoreClusterKey = new NullableString { Data = KeyMapper.BuildKey(vmwareDatastoreClusterOverride.VmwareDatastoreClusterId.Data, "VmwareDatastoreCluster", installKey, null, null) };
        }

        return vmwareDatastoreClusterOverride;
    }
}
