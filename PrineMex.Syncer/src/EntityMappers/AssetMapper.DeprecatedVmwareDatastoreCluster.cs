/*
 * Converts a dynamic entity into a gRPC VmwareDatastoreCluster message, as part of the partial
 * static AssetMapper class. Each field is copied into its wrapper only when the entity has that
 * field. Text fields such as name, capacity and free space are read through GetStringProperty,
 * while the flags, interval and threshold fields go through GetDefaultProperty. The cluster key is
 * then derived from the mapped cluster id and the install key.
 */
using Newtonsoft.Json;

using SqlKata;

using Asset = Ralvorix.Asset.GRPC;
using Stream = Ralvorix.Stream.GRPC;

using Ralvorix.Model.AssetCommon;
using System.Net.NetworkInformation;
using Ralvorix.AssetCommon.GRPC;


namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        //DynamicToDeprecatedVmwareDatastoreCluster
        private static Ralvorix.Asset.GRPC.VmwareDatastoreCluster DynamicToDeprecatedVmwareDatastoreCluster(dynamic entity, string installKey)
        {
            // Each property is wrapped as new() { Data = ... } only when CheckFieldExists finds
            // the field on the entity; otherwise the wrapper stays null. This keeps a field the
            // entity lacks distinct from one it carries with an empty or default value.
            Ralvorix.Asset.GRPC.VmwareDatastoreCluster target = new()
            {
                VmwareDatastoreClusterId = TypesMapper.CheckFieldExists(entity, "vmwareDatastoreClusterId") ? new() { Data = TypesMapper.GetStringProperty(entity.vmwareDatastoreClusterId, "vmwareDatastoreClusterId") } : null,
                InternalKey = TypesMapper.CheckFieldExists(entity, "internalKey") ? new() { Data = TypesMapper.GetStringProperty(entity.internalKey, "internalKey") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new() { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                FreeSpace = TypesMapper.CheckFieldExists(entity, "freeSpace") ? new() { Data = TypesMapper.GetStringProperty(entity.freeSpace, "freeSpace") } : null,
                Capacity = TypesMapper.CheckFieldExists(entity, "capacity") ? new() { Data = TypesMapper.GetStringProperty(entity.capacity, "capacity") } : null,
                DrsEnabled = TypesMapper.CheckFieldExists(entity, "drsEnabled") ? new() { Data = TypesMapper.GetDefaultProperty(entity.drsEnabled, "drsEnabled") } : null,
                IoLoadBalanceEnabled = TypesMapper.CheckFieldExists(entity, "ioLoadBalanceEnabled") ? new() { Data = TypesMapper.GetDefaultProperty(entity.ioLoadBalanceEnabled, "ioLoadBalanceEnabled") } : null,
                DefaultIntraVmAffinity = TypesMapper.CheckFieldExists(entity, "defaultIntraVmAffinity") ? new() { Data = TypesMapper.GetDefaultProperty(entity.defaultIntraVmAffinity, "defaultIntraVmAffinity") } : null,
                DefaultVmBehaviour = TypesMapper.CheckFieldExists(entity, "defaultVmBehaviour") ? new() { Data = TypesMapper.GetStringProperty(entity.defaultVmBehaviour, "defaultVmBehaviour") } : null,
                LoadBalanceInterval = TypesMapper.CheckFieldExists(entity, "loadBalanceInterval") ? new() { Data = TypesMapper.GetDefaultProperty(entity.loadBalanceInterval, "loadBalanceInterval") } : null,
                SpaceUtilizationThreshold = TypesMapper.CheckFieldExists(entity, "spaceUtilizationThreshold") ? new() { Data = TypesMapper.GetDefaultProperty(entity.spaceUtilizationThreshold, "spaceUtilizationThreshold") } : null,
                MinSpaceUtilizationDifference = TypesMapper.CheckFieldExists(entity, "minSpaceUtilizationDifference") ? new() { Data = TypesMapper.GetDefaultProperty(entity.minSpaceUtilizationDifference, "minSpaceUtilizationDifference") } : null,
                IoLatencyThreshold = TypesMapper.CheckFieldExists(entity, "ioLatencyThreshold") ? new() { Data = TypesMapper.GetDefaultProperty(entity.ioLatencyThreshold, "ioLatencyThreshold") } : null,
                IoLoadImbalanceThreshold = TypesMapper.CheckFieldExists(entity, "ioLoadImbalanceThreshold") ? new() { Data = TypesMapper.GetDefaultProperty(entity.ioLoadImbalanceThreshold, "ioLoadImbalanceThreshold") } : null
            };

            // This runs after the initializer because it reads the already-mapped
            // VmwareDatastoreClusterId. The entity must therefore carry vmwareDatastoreClusterId:
            // without it, that wrapper is null and reading .Data throws a NullReferenceException.
            // BuildKey gets the id, the "VmwareDatastoreCluster" type name and installKey.
            target.VmwareDatastoreClusterKey = new() { Data = KeyMapper.BuildKey(target.VmwareDatastoreClusterId.Data, "VmwareDatastoreCluster", installKey, null, null) };

            // The returned message has every present field mapped, plus the key derived from the
            // id.
            return target;
        }
    }
}
