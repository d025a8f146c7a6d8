/*
 * Converts one dynamically typed host record into a CitrixHost gRPC message, and then derives the
 * cross-reference keys that link the host to its pool and asset. Every scalar field is copied only
 * when the record carries it, so an absent field stays null rather than being set to an empty
 * value. Nested collections are handed to the matching list converters of AssetMapper, and
 * installKey is forwarded to the two converters that take it. Keys are built last because they
 * read back the Id fields that the initializer has just populated, not the raw record.
 */
#region

using System.Dynamic;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

#endregion

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    #region Methods - Private

    /// <summary>
    /// The entity is bound at runtime, so each member read such as entity.citrixHostId is resolved
    /// only when it runs. The CheckFieldExists guard in front of each read is what keeps a missing
    /// member from being read at all. installKey scopes every key built here and in the nested list
    /// converters that receive it.
    /// </summary>
    private static CitrixHost DynamicToDeprecatedCitrixHost(dynamic entity, string installKey)
    {
        // Each property follows the same pattern: absent field gives null, present field gives a
        // Nullable wrapper whose Data comes from TypesMapper. String-typed fields use
        // GetStringProperty, and the five boolean fields (isMaster, enabled, sslLegacy, live) use
        // GetDefaultProperty. The lists citrixHostPhysicalInterfaces and citrixStorages also
        // receive installKey, while the other five list converters get only the raw value. When
        // adding a field, the name passed to CheckFieldExists, the member read and the name
        // argument must all match, or a present field is skipped or read under the wrong name.
        var deprecatedItem = new CitrixHost
        {
            CitrixHostId = !TypesMapper.CheckFieldExists(entity, "citrixHostId")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.citrixHostId, "citrixHostId")
                },
            CitrixPoolId = !TypesMapper.CheckFieldExists(entity, "citrixPoolId")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.citrixPoolId, "citrixPoolId")
                },
            HostName = !TypesMapper.CheckFieldExists(entity, "hostName")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.hostName, "hostName")
                },
            Name = !TypesMapper.CheckFieldExists(entity, "name")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.name, "name")
                },
            Description = !TypesMapper.CheckFieldExists(entity, "description")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.description, "description")
                },
            IsMaster = !TypesMapper.CheckFieldExists(entity, "isMaster")
                ? null
                : new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.isMaster, "isMaster")
                },
            Address = !TypesMapper.CheckFieldExists(entity, "address")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.address, "address")
                },
            CrashDumpsTorageId = !TypesMapper.CheckFieldExists(entity, "crashDumpsTorageId")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.crashDumpsTorageId, "crashDumpsTorageId")
                },
            Edition = !TypesMapper.CheckFieldExists(entity, "edition")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.edition, "edition")
                },
            Enabled = !TypesMapper.CheckFieldExists(entity, "enabled")
                ? null
                : new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.enabled, "enabled")
                },
            ExternalAuthenticationServiceName = !TypesMapper.CheckFieldExists(entity, "externalAuthenticationServiceName")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.externalAuthenticationServiceName, "externalAuthenticationServiceName")
                },
            ExternalAuthenticationType = !TypesMapper.CheckFieldExists(entity, "externalAuthenticationType")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.externalAuthenticationType, "externalAuthenticationType")
                },
            LocalCacheStorageId = !TypesMapper.CheckFieldExists(entity, "localCacheStorageId")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.localCacheStorageId, "localCacheStorageId")
                },
            MemoryOverhead = !TypesMapper.CheckFieldExists(entity, "memoryOverhead")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.memoryOverhead, "memoryOverhead")
                },
            PowerOnMode = !TypesMapper.CheckFieldExists(entity, "powerOnMode")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.powerOnMode, "powerOnMode")
                },
            SchedulerPolicy = !TypesMapper.CheckFieldExists(entity, "schedulerPolicy")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.schedulerPolicy, "schedulerPolicy")
                },
            SslLegacy = !TypesMapper.CheckFieldExists(entity, "sslLegacy")
                ? null
                : new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.sslLegacy, "sslLegacy")
                },
            SuspendImageStorageId = !TypesMapper.CheckFieldExists(entity, "suspendImageStorageId")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.suspendImageStorageId, "suspendImageStorageId")
                },
            Tags = !TypesMapper.CheckFieldExists(entity, "tags")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.tags, "tags")
                },
            Display = !TypesMapper.CheckFieldExists(entity, "display")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.display, "display")
                },
            LastUpdated = !TypesMapper.CheckFieldExists(entity, "lastUpdated")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.lastUpdated, "lastUpdated")
                },
            Live = !TypesMapper.CheckFieldExists(entity, "live")
                ? null
                : new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.live, "live")
                },
            MemoryFree = !TypesMapper.CheckFieldExists(entity, "memoryFree")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.memoryFree, "memoryFree")
                },
            MemoryTotal = !TypesMapper.CheckFieldExists(entity, "memoryTotal")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.memoryTotal, "memoryTotal")
                },
            CitrixHostCrashDumps = !TypesMapper.CheckFieldExists(entity, "citrixHostCrashDumps")
                ? null
                : new NullableCitrixHostCrashDumpList
                {
                    Data = DynamicToDeprecatedCitrixHostCrashDumpList(entity.citrixHostCrashDumps)
                },
            CitrixHostExtraInfos = !TypesMapper.CheckFieldExists(entity, "citrixHostExtraInfos")
                ? null
                : new NullableCitrixHostExtraInfoList
                {
                    Data = DynamicToDeprecatedCitrixHostExtraInfoList(entity.citrixHostExtraInfos)
                },
            CitrixHostPatches = !TypesMapper.CheckFieldExists(entity, "citrixHostPatches")
                ? null
                : new NullableCitrixHostPatchList
                {
                    Data = DynamicToDeprecatedCitrixHostPatchList(entity.citrixHostPatches)
                },
            CitrixHostPhysicalCpus = !TypesMapper.CheckFieldExists(entity, "citrixHostPhysicalCpus")
                ? null
                : new NullableCitrixHostPhysicalCpuList
                {
                    Data = DynamicToDeprecatedCitrixHostPhysicalCpuList(entity.citrixHostPhysicalCpus)
                },
            CitrixHostPhysicalInterfaces = !TypesMapper.CheckFieldExists(entity, "citrixHostPhysicalInterfaces")
                ? null
                : new NullableCitrixHostPhysicalInterfaceList
                {
                    Data = DynamicToDeprecatedCitrixHostPhysicalInterfaceList(entity.citrixHostPhysicalInterfaces,
                        installKey)
                },
            CitrixPcis = !TypesMapper.CheckFieldExists(entity, "citrixPcis")
                ? null
                : new NullableCitrixPciList
                {
                    Data = DynamicToDeprecatedCitrixPciList(entity.citrixPcis)
                },
            CitrixStorages = !TypesMapper.CheckFieldExists(entity, "citrixStorages")
                ? null
                : new NullableCitrixStorageList
                {
                    Data = DynamicToDeprecatedCitrixStorageList(entity.citrixStorages, installKey)
                },
            AssetId = !TypesMapper.CheckFieldExists(entity, "assetId")
                ? null
                : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.assetId, "assetId")
                }
        };

        // Link deprecated item
        var item = deprecatedItem;

        // This step has no existence check, so the record must carry citrixHostId. Without it,
        // CitrixHostId is null and reading .Data throws before any key is set. The key is built
        // from the host id, the type label "CitrixHost" and installKey.
        item.CitrixHostKey = new NullableString
        {
            Data = KeyMapper.BuildKey(item.CitrixHostId.Data, "CitrixHost", installKey)
        };

        // The pool key is optional. When citrixPoolId was absent, CitrixPoolKey is left unset
        // instead of being built from a missing id.
        if (item.CitrixPoolId is not null)
        {
            // The pool id plus the "CitrixPool" label yields the key that links this host to its
            // pool record under the same installKey.
            item.CitrixPoolKey = new NullableString
            {
                Data = KeyMapper.BuildKey(item.CitrixPoolId.Data, "CitrixPool", installKey)
            };
        }

        // The asset key is built only when assetId was present. For example, a record with assetId
        // "a9" gets an AssetKey. A record without assetId leaves AssetKey unset even if
        // assetCloudId is present.
        if (item.AssetId is not null)
        {
            // assetCloudId is optional and is read directly from the entity, not through a
            // wrapper. When it is missing, cloudId is null and BuildKey receives a null cloudId.
            // Because cloudId is dynamic, the BuildKey call below is also bound at runtime, and
            // its result is converted to string only when it is assigned to Data.
            var cloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;
            // The cloud id is passed by name so that it reaches the cloudId parameter regardless
            // of any other optional parameters BuildKey may have.
            item.AssetKey = new NullableString
            {
                Data = KeyMapper.BuildKey(item.AssetId.Data, "Asset", installKey, cloudId: cloudId)
            };
        }

        // item and deprecatedItem refer to the same object, so the returned message carries both
        // the copied fields and the keys added after the initializer.
        return item;
    }

    #endregion
}
