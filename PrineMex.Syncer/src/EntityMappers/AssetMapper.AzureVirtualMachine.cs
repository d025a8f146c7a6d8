/*
 * Converts a loosely typed entity into an AzureVirtualMachine message, wrapping each field the
 * entity carries in a nullable holder and leaving absent fields null. String fields are read
 * through TypesMapper.GetStringProperty, while boolean and integer fields are read through
 * GetDefaultProperty and then cast. The extension and data-disk collections are handed to their
 * own list converters, and only the data-disk converter also receives installKey. Once the fields
 * are copied, KeyMapper.BuildKey derives the machine key, the asset key and the resource group key
 * from the copied ids together with installKey.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Ralvorix.Sync.GRPC;
using PrineMex.Syncer.Entities;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The entity must carry azureVirtualMachineId, because the key step dereferences
    /// AzureVirtualMachineId.Data unconditionally. Without that field the property stays null and
    /// building the machine key throws a NullReferenceException.
    /// </summary>
    private static AzureVirtualMachine DynamicToAzureVirtualMachine(dynamic entity, string installKey)
    {
        var result = new AzureVirtualMachine();

        // The existence check runs first, and the ternary evaluates the member access on entity
        // only when that field is present. A missing field therefore leaves the property null
        // instead of setting a wrapper, so downstream code can tell "not sent" apart from an empty
        // value.
        result.AzureVirtualMachineId = TypesMapper.CheckFieldExists(entity, "azureVirtualMachineId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.azureVirtualMachineId, "azureVirtualMachineId") } : null;
        result.AzureResourceGroupId = TypesMapper.CheckFieldExists(entity, "azureResourceGroupId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.azureResourceGroupId, "azureResourceGroupId") } : null;
        result.AzureId = TypesMapper.CheckFieldExists(entity, "azureId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.azureId, "azureId") } : null;
        result.Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") } : null;
        // Because entity is dynamic, the result of GetDefaultProperty is converted by this cast at
        // run time. A value that cannot convert to bool makes the mapping throw instead of
        // defaulting.
        result.IsBootDiagnosticsEnabled = TypesMapper.CheckFieldExists(entity, "isBootDiagnosticsEnabled") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.isBootDiagnosticsEnabled, "isBootDiagnosticsEnabled") } : null;
        result.IsManagedDiskEnabled = TypesMapper.CheckFieldExists(entity, "isManagedDiskEnabled") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.isManagedDiskEnabled, "isManagedDiskEnabled") } : null;
        result.IsManagedServiceIdentityEnabled = TypesMapper.CheckFieldExists(entity, "isManagedServiceIdentityEnabled") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.isManagedServiceIdentityEnabled, "isManagedServiceIdentityEnabled") } : null;
        // Counts and sizes are all carried as 64-bit integers, so a value that cannot convert to
        // long fails here at run time.
        result.MaxDataDiskCount = TypesMapper.CheckFieldExists(entity, "maxDataDiskCount") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.maxDataDiskCount, "maxDataDiskCount") } : null;
        result.MemoryInMb = TypesMapper.CheckFieldExists(entity, "memoryInMb") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.memoryInMb, "memoryInMb") } : null;
        result.NumberOfCores = TypesMapper.CheckFieldExists(entity, "numberOfCores") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.numberOfCores, "numberOfCores") } : null;
        result.OsDiskSizeInMb = TypesMapper.CheckFieldExists(entity, "osDiskSizeInMb") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.osDiskSizeInMb, "osDiskSizeInMb") } : null;
        result.ResourceDiskSizeInMb = TypesMapper.CheckFieldExists(entity, "resourceDiskSizeInMb") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.resourceDiskSizeInMb, "resourceDiskSizeInMb") } : null;
        result.LicenseType = TypesMapper.CheckFieldExists(entity, "licenseType") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.licenseType, "licenseType") } : null;
        result.PowerState = TypesMapper.CheckFieldExists(entity, "powerState") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.powerState, "powerState") } : null;
        result.Size = TypesMapper.CheckFieldExists(entity, "size") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.size, "size") } : null;
        result.ManagedServiceIdentityType = TypesMapper.CheckFieldExists(entity, "managedServiceIdentityType") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.managedServiceIdentityType, "managedServiceIdentityType") } : null;
        result.OsType = TypesMapper.CheckFieldExists(entity, "osType") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.osType, "osType") } : null;
        result.OsName = TypesMapper.CheckFieldExists(entity, "osName") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.osName, "osName") } : null;
        result.OsVersion = TypesMapper.CheckFieldExists(entity, "osVersion") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.osVersion, "osVersion") } : null;
        result.DiskImageOffer = TypesMapper.CheckFieldExists(entity, "diskImageOffer") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.diskImageOffer, "diskImageOffer") } : null;
        result.DiskImagePublisher = TypesMapper.CheckFieldExists(entity, "diskImagePublisher") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.diskImagePublisher, "diskImagePublisher") } : null;
        result.DiskImageSku = TypesMapper.CheckFieldExists(entity, "diskImageSku") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.diskImageSku, "diskImageSku") } : null;
        result.DiskImageVersion = TypesMapper.CheckFieldExists(entity, "diskImageVersion") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.diskImageVersion, "diskImageVersion") } : null;
        result.Region = TypesMapper.CheckFieldExists(entity, "region") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.region, "region") } : null;
        result.Tags = TypesMapper.CheckFieldExists(entity, "tags") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.tags, "tags") } : null;
        result.ProvisioningState = TypesMapper.CheckFieldExists(entity, "provisioningState") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.provisioningState, "provisioningState") } : null;
        result.BootDiagnosticsStorageUri = TypesMapper.CheckFieldExists(entity, "bootDiagnosticsStorageUri") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.bootDiagnosticsStorageUri, "bootDiagnosticsStorageUri") } : null;
        // This copied value holds only when azureResourceGroupId is absent. Otherwise it is
        // replaced by a key built from the group id further down.
        result.AzureResourceGroupKey = TypesMapper.CheckFieldExists(entity, "azureResourceGroupKey") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.azureResourceGroupKey, "azureResourceGroupKey") } : null;
        // The extension list converter is called without installKey, unlike the data-disk
        // converter on the next line.
        result.AzureVirtualMachineExtensions = TypesMapper.CheckFieldExists(entity, "azureVirtualMachineExtensions") ? new NullableAzureVirtualMachineExtensionList { Data = (AzureVirtualMachineExtensionList)DynamicToAzureVirtualMachineExtensionList(entity.azureVirtualMachineExtensions) } : null;
        result.AzureVirtualMachineDataDisks = TypesMapper.CheckFieldExists(entity, "azureVirtualMachineDataDisks") ? new NullableAzureVirtualMachineDataDiskList { Data = (AzureVirtualMachineDataDiskList)DynamicToAzureVirtualMachineDataDiskList(entity.azureVirtualMachineDataDisks, installKey) } : null;
        result.AssetId = TypesMapper.CheckFieldExists(entity, "assetId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.assetId, "assetId") } : null;

        // This is a second name for the same object, so the key assignments below mutate result
        // itself.
        var AzureVirtualMachine = result;
        // nameof yields the local variable's name, "AzureVirtualMachine", as the type segment of
        // the key. Renaming this local would silently change every generated machine key.
        AzureVirtualMachine.AzureVirtualMachineKey = new NullableString { Data = KeyMapper.BuildKey(AzureVirtualMachine.AzureVirtualMachineId.Data, nameof(AzureVirtualMachine), installKey) };

        // AssetKey is set only when assetId was present, and otherwise it is left untouched.
        if (AzureVirtualMachine.AssetId != null)
        {
            // The optional assetCloudId is passed on as the cloudId argument, or null when the
            // entity lacks it, so the asset key can include a cloud identifier.
            dynamic assetCloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;
            AzureVirtualMachine.AssetKey = new NullableString { Data = (string)KeyMapper.BuildKey(AzureVirtualMachine.AssetId.Data, "Asset", installKey, cloudId: assetCloudId) };
        }

        // When a group id exists, the derived key takes precedence over any azureResourceGroupKey
        // copied from the entity, keeping it consistent with the other keys built from installKey.
        if (AzureVirtualMachine.AzureResourceGroupId != null)
            AzureVirtualMachine.AzureResourceGroupKey = new NullableString { Data = KeyMapper.BuildKey(AzureVirtualMachine.AzureResourceGroupId.Data, "AzureResourceGroup", installKey) };

        // The returned object has every present field wrapped. Its machine key is always set,
        // while its asset and group keys are set only under the conditions above.
        return AzureVirtualMachine;
    }
}
