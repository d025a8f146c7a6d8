/*
 * Builds an AzureResourceGroup message from a dynamic entity for a given install key. Each known
 * field is copied into a nullable wrapper when the entity has it and left null when it does not.
 * Keys are then derived from the copied ids through KeyMapper.BuildKey.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System.Collections.Concurrent;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static AzureResourceGroup DynamicToAzureResourceGroup(dynamic entity, string installKey)
        {
            // Each field is checked with CheckFieldExists before it is read, so a missing field
            // gives a null wrapper instead of a wrapper with empty data. That keeps "absent"
            // distinguishable from "present but empty". Nested security groups are handed off to
            // DynamicToAzureNetworkSecurityGroupList.
            var result = new AzureResourceGroup
            {
                    AzureResourceGroupId = TypesMapper.CheckFieldExists(entity, "azureResourceGroupId") ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.azureResourceGroupId, "azureResourceGroupId")
                    } : null,
                    AzureId = TypesMapper.CheckFieldExists(entity, "azureId") ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.azureId, "azureId")
                    } : null,
                    Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.name, "name")
                    } : null,
                    Region = TypesMapper.CheckFieldExists(entity, "region") ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.region, "region")
                    } : null,
                    Tags = TypesMapper.CheckFieldExists(entity, "tags") ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.tags, "tags")
                    } : null,
                    ProvisioningState = TypesMapper.CheckFieldExists(entity, "provisioningState") ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.provisioningState, "provisioningState")
                    } : null,
                    SubscriptionId = TypesMapper.CheckFieldExists(entity, "subscriptionId") ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.subscriptionId, "subscriptionId")
                    } : null,
                    AzureNetworkSecurityGroups = TypesMapper.CheckFieldExists(entity, "azureNetworkSecurityGroups") ? new NullableAzureNetworkSecurityGroupList
                    {
                        Data = DynamicToAzureNetworkSecurityGroupList(entity.azureNetworkSecurityGroups)
                    } : null,
                    AssetId = TypesMapper.CheckFieldExists(entity, "assetId") ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.assetId, "assetId")
                    } : null
                };
                // This step must follow the initializer because it reads result.AssetId. If no
                // assetId was present, AssetKey stays null. Otherwise the key is built as type
                // "Asset", and assetCloudId is passed as the cloud id only when the entity has
                // that field.
                result.AssetKey = result.AssetId != null ?
                    new NullableString { Data = KeyMapper.BuildKey(result.AssetId.Data, "Asset", installKey, cloudId: TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null) } : null;
                // Built the same way as AssetKey but with type "AzureResourceGroup" and no cloud
                // id. A missing azureResourceGroupId leaves this key null.
                result.AzureResourceGroupKey = result.AzureResourceGroupId != null ?
                    new NullableString { Data = KeyMapper.BuildKey(result.AzureResourceGroupId.Data, "AzureResourceGroup", installKey, null, null) } : null;
            return result;
        }
    }
}
