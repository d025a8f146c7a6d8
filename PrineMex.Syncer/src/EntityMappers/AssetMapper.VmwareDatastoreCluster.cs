/*
 * Builds a gRPC VmwareDatastoreCluster message from a loosely typed dynamic entity whose keys are
 * camel-case field names. Each known key is tested for presence, read through a TypesMapper
 * helper, and wrapped in a Nullable* holder before being set on the message. Nested configuration,
 * override and datastore collections go to the matching list mappers of this partial class.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region misc
        /// <summary>
        /// Keys missing from the entity leave the matching message property unassigned, so "absent"
        /// stays distinct from a present value. Keys not listed here are ignored.
        /// </summary>
        private static VmwareDatastoreCluster DynamicToVmwareDatastoreCluster(dynamic entity)
        {
            // A fresh message is built on each call, so the caller owns the returned object.
            VmwareDatastoreCluster returnObj = new VmwareDatastoreCluster();
            // The presence check comes before the dynamic member access, so only keys that exist
            // are read.
            if (TypesMapper.CheckFieldExists(entity, "internalKey")) {returnObj.InternalKey = new NullableString() { Data = TypesMapper.GetStringProperty(entity.internalKey, "internalKey") };}
            if (TypesMapper.CheckFieldExists(entity, "name")) {returnObj.Name = new NullableString() { Data = TypesMapper.GetStringProperty(entity.name, "name") };}
            // Free space and capacity are carried as strings, not as numbers, so their text passes
            // through unchanged.
            if (TypesMapper.CheckFieldExists(entity, "freeSpace")) {returnObj.FreeSpace = new NullableString() { Data = TypesMapper.GetStringProperty(entity.freeSpace, "freeSpace") };}
            if (TypesMapper.CheckFieldExists(entity, "capacity")) {returnObj.Capacity = new NullableString() { Data = TypesMapper.GetStringProperty(entity.capacity, "capacity") };}
            // GetDefaultProperty returns a dynamic value, and assigning it to a bool Data converts
            // it at run time. A value that cannot convert throws instead of being skipped.
            if (TypesMapper.CheckFieldExists(entity, "drsEnabled")) {returnObj.DrsEnabled = new NullableBool() { Data = TypesMapper.GetDefaultProperty(entity.drsEnabled, "drsEnabled") };}
            if (TypesMapper.CheckFieldExists(entity, "ioLoadBalanceEnabled")) {returnObj.IoLoadBalanceEnabled = new NullableBool() { Data = TypesMapper.GetDefaultProperty(entity.ioLoadBalanceEnabled, "ioLoadBalanceEnabled") };}
            if (TypesMapper.CheckFieldExists(entity, "defaultIntraVmAffinity")) {returnObj.DefaultIntraVmAffinity = new NullableBool() { Data = TypesMapper.GetDefaultProperty(entity.defaultIntraVmAffinity, "defaultIntraVmAffinity") };}
            if (TypesMapper.CheckFieldExists(entity, "defaultVmBehaviour")) {returnObj.DefaultVmBehaviour = new NullableString() { Data = TypesMapper.GetStringProperty(entity.defaultVmBehaviour, "defaultVmBehaviour") };}
            // The same run-time conversion applies for the Int64 fields. An int value widens to
            // long, e.g. 60 becomes 60L.
            if (TypesMapper.CheckFieldExists(entity, "loadBalanceInterval")) {returnObj.LoadBalanceInterval = new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.loadBalanceInterval, "loadBalanceInterval") };}
            if (TypesMapper.CheckFieldExists(entity, "spaceUtilizationThreshold")) {returnObj.SpaceUtilizationThreshold = new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.spaceUtilizationThreshold, "spaceUtilizationThreshold") };}
            if (TypesMapper.CheckFieldExists(entity, "minSpaceUtilizationDifference")) {returnObj.MinSpaceUtilizationDifference = new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.minSpaceUtilizationDifference, "minSpaceUtilizationDifference") };}
            if (TypesMapper.CheckFieldExists(entity, "ioLatencyThreshold")) {returnObj.IoLatencyThreshold = new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.ioLatencyThreshold, "ioLatencyThreshold") };}
            if (TypesMapper.CheckFieldExists(entity, "ioLoadImbalanceThreshold")) {returnObj.IoLoadImbalanceThreshold = new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.ioLoadImbalanceThreshold, "ioLoadImbalanceThreshold") };}
            // The collection is handed whole to the list mapper, and its result becomes the
            // wrapper's Data.
            if (TypesMapper.CheckFieldExists(entity, "configurations")) {returnObj.Configurations = new NullableVmwareDatastoreClusterConfigurationList() { Data = DynamicToVmwareDatastoreClusterConfigurationList(entity.configurations) };}
            if (TypesMapper.CheckFieldExists(entity, "overrides")) {returnObj.Overrides = new NullableVmwareDatastoreClusterOverrideList() { Data = DynamicToVmwareDatastoreClusterOverrideList(entity.overrides) };}
            if (TypesMapper.CheckFieldExists(entity, "datastores")) {returnObj.Datastores = new NullableVmwareDatastoreList() { Data = DynamicToVmwareDatastoreList(entity.datastores) };}

            // The message is returned even when no key matched, with all of its properties unset.
            return returnObj;
        }

        #endregion

    }
}
