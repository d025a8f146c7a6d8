/*
 * Converts a dynamically typed Citrix pool record into an Asset.GRPC.CitrixPool message. Each
 * property is first tested with TypesMapper.CheckFieldExists. A property that is present is
 * wrapped in a nullable gRPC wrapper. One that is missing leaves the message field null. Nested
 * collections are handed to the matching DynamicToDeprecated…List converters, and installKey is
 * passed down only to the network converter. After the message is filled, KeyMapper.BuildKey
 * derives a pool key and, when an asset id was mapped, an asset key; both read values already
 * stored in the output.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// installKey is used in three places: the network list mapping, the pool key and the asset
    /// key. For example, an entity with citrixPoolId "p1" and no assetId yields a CitrixPoolKey
    /// built from ("p1", "CitrixPool", installKey), and AssetKey is left unset.
    /// </summary>
    private static Asset.GRPC.CitrixPool DynamicToDeprecatedCitrixPool(dynamic entity, string installKey)
    {
        // Every property follows the same pattern. If CheckFieldExists is false the field stays
        // null; otherwise a wrapper is created whose Data comes from the getter. Strings go
        // through GetStringProperty. Int64 and bool fields go through GetDefaultProperty. In each
        // case the JSON property name is passed along with the value.
        // HighAvailabilityHostFailuresToTolerate and HighAvailabilityPlanExistsFor are mapped as
        // strings, not numbers. Because entity is dynamic, these calls are bound at run time, so a
        // member that does not resolve surfaces as a runtime binder exception rather than a
        // compile error.
        Asset.GRPC.CitrixPool output = new Asset.GRPC.CitrixPool
        {
            CitrixPoolId =
                TypesMapper.CheckFieldExists(entity, "citrixPoolId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.citrixPoolId, "citrixPoolId") } : null,
            Name = TypesMapper.CheckFieldExists(entity, "name") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
            Description =
                TypesMapper.CheckFieldExists(entity, "description") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
            CpuCount = TypesMapper.CheckFieldExists(entity, "cpuCount") ? new Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.cpuCount, "cpuCount") } : null,
            SocketCount = TypesMapper.CheckFieldExists(entity, "socketCount")
                ? new Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.socketCount, "socketCount") }
                : null,
            CpuVendor = TypesMapper.CheckFieldExists(entity, "cpuVendor") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.cpuVendor, "cpuVendor") } : null,
            DefaultStorageId = TypesMapper.CheckFieldExists(entity, "defaultStorageId")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.defaultStorageId, "defaultStorageId") }
                : null,
            CrashDumpStorageId = TypesMapper.CheckFieldExists(entity, "crashDumpStorageId")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.crashDumpStorageId, "crashDumpStorageId") }
                : null,
            LivePatching = TypesMapper.CheckFieldExists(entity, "livePatching")
                ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.livePatching, "livePatching") }
                : null,
            PolicyNoVendorDevice = TypesMapper.CheckFieldExists(entity, "policyNoVendorDevice")
                ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.policyNoVendorDevice, "policyNoVendorDevice") }
                : null,
            RedoLog = TypesMapper.CheckFieldExists(entity, "redoLog") ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.redoLog, "redoLog") } : null,
            SuspendImageStorageId = TypesMapper.CheckFieldExists(entity, "suspendImageStorageId")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.suspendImageStorageId, "suspendImageStorageId") }
                : null,
            Tags = TypesMapper.CheckFieldExists(entity, "tags") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.tags, "tags") } : null,
            VSwitchController = TypesMapper.CheckFieldExists(entity, "vSwitchController")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.vSwitchController, "vSwitchController") }
                : null,
            HighAvailability = TypesMapper.CheckFieldExists(entity, "highAvailability")
                ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.highAvailability, "highAvailability") }
                : null,
            HighAvailabilityAllowOvercommit = TypesMapper.CheckFieldExists(entity, "highAvailabilityAllowOvercommit")
                ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.highAvailabilityAllowOvercommit, "highAvailabilityAllowOvercommit") }
                : null,
            HighAvailabilityOvercommitted = TypesMapper.CheckFieldExists(entity, "highAvailabilityOvercommitted")
                ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.highAvailabilityOvercommitted, "highAvailabilityOvercommitted") }
                : null,
            HighAvailabilityHostFailuresToTolerate = TypesMapper.CheckFieldExists(entity, "highAvailabilityHostFailuresToTolerate")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.highAvailabilityHostFailuresToTolerate, "highAvailabilityHostFailuresToTolerate") }
                : null,
            HighAvailabilityPlanExistsFor = TypesMapper.CheckFieldExists(entity, "highAvailabilityPlanExistsFor")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.highAvailabilityPlanExistsFor, "highAvailabilityPlanExistsFor") }
                : null,
            HighAvailabilityClusterStack = TypesMapper.CheckFieldExists(entity, "highAvailabilityClusterStack")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.highAvailabilityClusterStack, "highAvailabilityClusterStack") }
                : null,
            WorkloadBalancing = TypesMapper.CheckFieldExists(entity, "workloadBalancing")
                ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.workloadBalancing, "workloadBalancing") }
                : null,
            WorkloadBalancingUrl = TypesMapper.CheckFieldExists(entity, "workloadBalancingUrl")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.workloadBalancingUrl, "workloadBalancingUrl") }
                : null,
            WorkloadBalancingUserName = TypesMapper.CheckFieldExists(entity, "workloadBalancingUserName")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.workloadBalancingUserName, "workloadBalancingUserName") }
                : null,
            WorkloadBalancingVerifyCert = TypesMapper.CheckFieldExists(entity, "workloadBalancingVerifyCert")
                ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.workloadBalancingVerifyCert, "workloadBalancingVerifyCert") }
                : null,
            CitrixAppliances = TypesMapper.CheckFieldExists(entity, "citrixAppliances")
                ? new Asset.GRPC.NullableCitrixApplianceList { Data = DynamicToDeprecatedCitrixApplianceList(entity.citrixAppliances) }
                : null,
            CitrixNetworks = TypesMapper.CheckFieldExists(entity, "citrixNetworks")
                ? new Asset.GRPC.NullableCitrixNetworkList { Data = DynamicToDeprecatedCitrixNetworkList(entity.citrixNetworks, installKey) }
                : null,
            CitrixPoolConfigurations = TypesMapper.CheckFieldExists(entity, "citrixPoolConfigurations")
                ? new Asset.GRPC.NullableCitrixPoolConfigurationList { Data = DynamicToDeprecatedCitrixPoolConfigurationList(entity.citrixPoolConfigurations) }
                : null,
            CitrixPoolPatches = TypesMapper.CheckFieldExists(entity, "citrixPoolPatches")
                ? new Asset.GRPC.NullableCitrixPoolPatchList { Data = DynamicToDeprecatedCitrixPoolPatchList(entity.citrixPoolPatches) }
                : null,
            CitrixPoolRestrictions = TypesMapper.CheckFieldExists(entity, "citrixPoolRestrictions")
                ? new Asset.GRPC.NullableCitrixPoolRestrictionList { Data = DynamicToDeprecatedCitrixPoolRestrictionList(entity.citrixPoolRestrictions) }
                : null,
            CitrixTemplates = TypesMapper.CheckFieldExists(entity, "citrixTemplates")
                ? new Asset.GRPC.NullableCitrixTemplateList { Data = DynamicToDeprecatedCitrixTemplateList(entity.citrixTemplates) }
                : null,
            CitrixUsers = TypesMapper.CheckFieldExists(entity, "citrixUsers") ? new Asset.GRPC.NullableCitrixUserList { Data = DynamicToDeprecatedCitrixUserList(entity.citrixUsers) } : null,
            AssetId = TypesMapper.CheckFieldExists(entity, "assetId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.assetId, "assetId") } : null
        };

        // This step runs after the initializer because it reads output.CitrixPoolId. There is no
        // presence check here, so the method needs citrixPoolId to exist in the entity. If it is
        // absent, output.CitrixPoolId is null and reading .Data throws a NullReferenceException
        // before anything is returned.
        output.CitrixPoolKey = new Stream.GRPC.NullableString
        {
            Data = KeyMapper.BuildKey(output.CitrixPoolId.Data, "CitrixPool", installKey)
        };


        // An asset key is built only when assetId was present in the entity. When it is absent,
        // AssetKey is never assigned and keeps its default value in the message.
        if (output.AssetId != null)
        {
            // assetCloudId is optional. When it is missing, null is passed as cloudId to BuildKey.
            // Because cloudId is declared dynamic, the BuildKey call below is dispatched at run
            // time.
            dynamic cloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;
            // The "Asset" kind tag and the optional cloud id make this key differ from
            // CitrixPoolKey, even though both share the same installKey.
            output.AssetKey = new Stream.GRPC.NullableString
            {
                Data = KeyMapper.BuildKey(output.AssetId.Data, "Asset", installKey, cloudId: cloudId)
            };
        }


        // In the returned message, every field the entity lacked is null, apart from
        // CitrixPoolKey, which is always set once this point is reached.
        return output;
    }
}
