/*
 * Turns a dynamic source record into a gRPC AzureNetwork message. It copies each known field only
 * when the record has it and then derives keys from the copied id fields. Each present field is
 * wrapped in a nullable message, and an absent field stays null, so a consumer can tell a missing
 * value from an empty one. Subnets are mapped through DynamicToAzureSubnetList with the same
 * installKey. Key derivation has to run after all fields are read, because it uses the ids just
 * copied.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// installKey is never stored on the message; it is only forwarded to KeyMapper.BuildKey
        /// and to the subnet mapping.
        /// </summary>
        private static AzureNetwork DynamicToAzureNetwork(dynamic entity, string installKey)
        {
            AzureNetwork azureNetwork;

            {
                var azureNetwork1 = new AzureNetwork();
                // Every field follows the same pattern: the existence check runs before the
                // dynamic member is read, and when it fails the property is set to null and that
                // member is never touched.
                azureNetwork1.AzureNetworkId = TypesMapper.CheckFieldExists(entity, "azureNetworkId")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.azureNetworkId, "azureNetworkId") 
                    }
                    : null;
                azureNetwork1.AzureResourceGroupId = TypesMapper.CheckFieldExists(entity, "azureResourceGroupId")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.azureResourceGroupId, "azureResourceGroupId") 
                    }
                    : null;
                azureNetwork1.AzureId = TypesMapper.CheckFieldExists(entity, "azureId")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.azureId, "azureId") 
                    }
                    : null;
                azureNetwork1.Name = TypesMapper.CheckFieldExists(entity, "name")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.name, "name") 
                    }
                    : null;
                azureNetwork1.Region = TypesMapper.CheckFieldExists(entity, "region")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.region, "region") 
                    }
                    : null;
                azureNetwork1.Tag = TypesMapper.CheckFieldExists(entity, "tag")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.tag, "tag") 
                    }
                    : null;
                azureNetwork1.ProvisioningState = TypesMapper.CheckFieldExists(entity, "provisioningState")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.provisioningState, "provisioningState") 
                    }
                    : null;
                // Boolean fields go through GetDefaultProperty and a bool cast instead of the
                // string helper, and they are wrapped in NullableBool.
                azureNetwork1.IsDdosProtectionEnabled = TypesMapper.CheckFieldExists(entity, "isDdosProtectionEnabled")
                    ? new NullableBool
                    {
                        Data = (bool)TypesMapper.GetDefaultProperty(entity.isDdosProtectionEnabled, "isDdosProtectionEnabled") 
                    }
                    : null;
                azureNetwork1.IsVmProtectionEnabled = TypesMapper.CheckFieldExists(entity, "isVmProtectionEnabled")
                    ? new NullableBool
                    {
                        Data = (bool)TypesMapper.GetDefaultProperty(entity.isVmProtectionEnabled, "isVmProtectionEnabled") 
                    }
                    : null;
                azureNetwork1.AzureNetworkKey = TypesMapper.CheckFieldExists(entity, "azureNetworkKey")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.azureNetworkKey, "azureNetworkKey") 
                    }
                    : null;
                azureNetwork1.AzureResourceGroupKey = TypesMapper.CheckFieldExists(entity, "azureResourceGroupKey")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.azureResourceGroupKey, "azureResourceGroupKey") 
                    }
                    : null;
                // The subnet list is wrapped in its own nullable message, so a record without
                // azureSubnets yields null rather than an empty list.
                azureNetwork1.AzureSubnets = TypesMapper.CheckFieldExists(entity, "azureSubnets")
                    ? new NullableAzureSubnetList
                    {
                        Data = DynamicToAzureSubnetList(entity.azureSubnets, installKey) 
                    }
                    : null;
                azureNetwork = azureNetwork1;
            }

            // When the record carried azureNetworkId, overwrites any azureNetworkKey read from the
            // record, so the derived key wins over the source value. Otherwise any
            // azureNetworkKey copied from the record is kept as is.
            if (azureNetwork.AzureNetworkId != null)
            {
                // For example, an AzureNetworkId with Data "n1" produces a key from BuildKey("n1",
                // "AzureNetwork", installKey).
                azureNetwork.AzureNetworkKey = new NullableString { Data = KeyMapper.BuildKey(azureNetwork.AzureNetworkId.Data, "AzureNetwork", installKey) };
            }

            // The same rule applies to the resource group key, which is derived from
            // AzureResourceGroupId with the "AzureResourceGroup" label and replaces any
            // azureResourceGroupKey read from the record.
            if (azureNetwork.AzureResourceGroupId != null)
            {
                azureNetwork.AzureResourceGroupKey = new NullableString { Data = KeyMapper.BuildKey(azureNetwork.AzureResourceGroupId.Data, "AzureResourceGroup", installKey) };
            }

            // If the record had none of the checked fields, every property on the returned message
            // is null and no keys are built.
            return azureNetwork;
        }
    }
}
