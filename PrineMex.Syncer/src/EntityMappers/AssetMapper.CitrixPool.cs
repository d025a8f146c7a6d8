/*
 * Converts a loosely typed source record into a CitrixPool message, carrying over only the fields
 * the record actually has. Each scalar field is tested with TypesMapper.CheckFieldExists and, when
 * present, wrapped in a Nullable message; when absent the property stays null, so a missing field
 * differs from a field that holds an empty or false value. Nested lists are handed to the matching
 * DynamicTo...List converters of this partial class. Interface collections and host references are
 * added after the message exists, and the host references are the only part that uses installKey.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.Entities;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so every member access and helper call below is bound at run
        /// time. A field the entity lacks is never read because it is checked first, but a present
        /// field whose value cannot convert to the target type fails at run time.
        /// </summary>
        private static CitrixPool DynamicToCitrixPool(dynamic entity, string installKey)
        {
            // String fields go through GetStringProperty with an explicit string cast. The helper
            // is called with a dynamic argument, so its result is dynamic until cast. Numeric and
            // boolean fields use GetDefaultProperty and are converted to the wrapper's Data type
            // on assignment. For example, an entity with name "pool-a" and no description yields
            // Name.Data = "pool-a" and Description = null. List fields are wrapped the same way,
            // so an absent citrixAppliances leaves CitrixAppliances null rather than an empty
            // list.
            CitrixPool citrixPool = new CitrixPool
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.description, "description") } : null,
                CpuCount = TypesMapper.CheckFieldExists(entity, "cpuCount")
                    ? new NullableInt64
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.cpuCount, "cpuCount")
                    }
                    : null,
                SocketCount = TypesMapper.CheckFieldExists(entity, "socketCount")
                    ? new NullableInt64
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.socketCount, "socketCount")
                    }
                    : null,
                CpuVendor = TypesMapper.CheckFieldExists(entity, "cpuVendor") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.cpuVendor, "cpuVendor") } : null,
                DefaultStorageId = TypesMapper.CheckFieldExists(entity, "defaultStorageId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.defaultStorageId, "defaultStorageId") } : null,
                CrashDumpStorageId = TypesMapper.CheckFieldExists(entity, "crashDumpStorageId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.crashDumpStorageId, "crashDumpStorageId") } : null,
                LivePatching = TypesMapper.CheckFieldExists(entity, "livePatching")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.livePatching, "livePatching")
                    }
                    : null,
                PolicyNoVendorDevice = TypesMapper.CheckFieldExists(entity, "policyNoVendorDevice")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.policyNoVendorDevice, "policyNoVendorDevice")
                    }
                    : null,
                RedoLog = TypesMapper.CheckFieldExists(entity, "redoLog")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.redoLog, "redoLog")
                    }
                    : null,
                SuspendImageStorageId = TypesMapper.CheckFieldExists(entity, "suspendImageStorageId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.suspendImageStorageId, "suspendImageStorageId") } : null,
                Tags = TypesMapper.CheckFieldExists(entity, "tags") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.tags, "tags") } : null,
                VSwitchController = TypesMapper.CheckFieldExists(entity, "vSwitchController") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.vSwitchController, "vSwitchController") } : null,
                HighAvailability = TypesMapper.CheckFieldExists(entity, "highAvailability")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.highAvailability, "highAvailability")
                    }
                    : null,
                HighAvailabilityAllowOvercommit = TypesMapper.CheckFieldExists(entity, "highAvailabilityAllowOvercommit")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.highAvailabilityAllowOvercommit, "highAvailabilityAllowOvercommit")
                    }
                    : null,
                HighAvailabilityOvercommitted = TypesMapper.CheckFieldExists(entity, "highAvailabilityOvercommitted")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.highAvailabilityOvercommitted, "highAvailabilityOvercommitted")
                    }
                    : null,
                HighAvailabilityHostFailuresToTolerate = TypesMapper.CheckFieldExists(entity, "highAvailabilityHostFailuresToTolerate") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.highAvailabilityHostFailuresToTolerate, "highAvailabilityHostFailuresToTolerate") } : null,
                HighAvailabilityPlanExistsFor = TypesMapper.CheckFieldExists(entity, "highAvailabilityPlanExistsFor") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.highAvailabilityPlanExistsFor, "highAvailabilityPlanExistsFor") } : null,
                HighAvailabilityClusterStack = TypesMapper.CheckFieldExists(entity, "highAvailabilityClusterStack") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.highAvailabilityClusterStack, "highAvailabilityClusterStack") } : null,
                WorkloadBalancing = TypesMapper.CheckFieldExists(entity, "workloadBalancing")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.workloadBalancing, "workloadBalancing")
                    }
                    : null,
                WorkloadBalancingUrl = TypesMapper.CheckFieldExists(entity, "workloadBalancingUrl") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.workloadBalancingUrl, "workloadBalancingUrl") } : null,
                WorkloadBalancingUserName = TypesMapper.CheckFieldExists(entity, "workloadBalancingUserName") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.workloadBalancingUserName, "workloadBalancingUserName") } : null,
                WorkloadBalancingVerifyCert = TypesMapper.CheckFieldExists(entity, "workloadBalancingVerifyCert")
                    ? new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.workloadBalancingVerifyCert, "workloadBalancingVerifyCert")
                    }
                    : null,
                CitrixAppliances = TypesMapper.CheckFieldExists(entity, "citrixAppliances")
                    ? new NullableCitrixApplianceList
                    {
                        Data = DynamicToCitrixApplianceList(entity.citrixAppliances)
                    }
                    : null,
                CitrixNetworks = TypesMapper.CheckFieldExists(entity, "citrixNetworks")
                    ? new NullableCitrixNetworkList
                    {
                        Data = DynamicToCitrixNetworkList(entity.citrixNetworks)
                    }
                    : null,
                CitrixPoolConfigurations = TypesMapper.CheckFieldExists(entity, "citrixPoolConfigurations")
                    ? new NullableCitrixPoolConfigurationList
                    {
                        Data = DynamicToCitrixPoolConfigurationList(entity.citrixPoolConfigurations)
                    }
                    : null,
                CitrixPoolPatches = TypesMapper.CheckFieldExists(entity, "citrixPoolPatches")
                    ? new NullableCitrixPoolPatchList
                    {
                        Data = DynamicToCitrixPoolPatchList(entity.citrixPoolPatches)
                    }
                    : null,
                CitrixPoolRestrictions = TypesMapper.CheckFieldExists(entity, "citrixPoolRestrictions")
                    ? new NullableCitrixPoolRestrictionList
                    {
                        Data = DynamicToCitrixPoolRestrictionList(entity.citrixPoolRestrictions)
                    }
                    : null,
                CitrixTemplates = TypesMapper.CheckFieldExists(entity, "citrixTemplates")
                    ? new NullableCitrixTemplateList
                    {
                        Data = DynamicToCitrixTemplateList(entity.citrixTemplates)
                    }
                    : null
            };
            // The interface collections are not set in the initializer. They are appended to the
            // collections the new message already holds, so those collections must be non-null by
            // this point.
            if (TypesMapper.CheckFieldExists(entity, "physicalInterfaces"))
            {
                // The cast to IEnumerable<object> is needed because LINQ extension methods such as
                // Select cannot be bound on a dynamic receiver. If the stored value is not a
                // sequence of reference-typed items, the cast throws. Each item is converted
                // one-to-one, in source order.
                citrixPool.PhysicalInterfaces.AddRange(((IEnumerable<object>)entity.physicalInterfaces).Select(e => DynamicToCitrixPhysicalInterface(e)));
            }
            // This works the same way as the physical interfaces: the field is skipped when
            // absent, and otherwise each element is converted and appended.
            if (TypesMapper.CheckFieldExists(entity, "virtualInterfaces"))
            {
                // An empty source sequence adds nothing. The collection then stays as the
                // initializer left it.
                citrixPool.VirtualInterfaces.AddRange(((IEnumerable<object>)entity.virtualInterfaces).Select(e => DynamicToCitrixVirtualInterface(e)));
            }
            // Host assets are not embedded. Each one becomes a reference key that points at a
            // separate Asset record.
            if (TypesMapper.CheckFieldExists(entity, "hostAssets"))
            {
                // A plain foreach works directly on the dynamic value, so no cast is needed here.
                foreach (dynamic hostAsset in entity.hostAssets)
                {
                    // Each key is built from the host's assetId, the fixed type name "Asset", the
                    // installKey passed in, and an optional cloudId. A null cloudId is passed
                    // through as null instead of being sent to GetStringProperty. Every entry adds
                    // exactly one reference and duplicates are not filtered, so two entries with
                    // the same assetId produce two identical keys.
                    citrixPool.HostAssetRefs.Add(KeyMapper.BuildKey(TypesMapper.GetStringProperty(hostAsset.assetId, "assetId"), "Asset", installKey, cloudId: hostAsset.cloudId != null ? TypesMapper.GetStringProperty(hostAsset.cloudId, "cloudId") : null));
                }
            }
            // The returned message holds only the fields found on the entity. Callers must treat
            // null wrapper properties as "not supplied".
            return citrixPool;
        }
    }
}
