/*
 * Turns a dynamic entity into an AzureSubnet gRPC message in two steps. It first copies each
 * string field into a NullableString, leaving the field null when TypesMapper.CheckFieldExists
 * reports it absent. It then derives the key fields from the copied ids through
 * KeyMapper.BuildKey, scoped by the caller's installKey, so the ids must be mapped before any key
 * is built.
 */
using AzureSubnet = Ralvorix.Asset.GRPC.AzureSubnet;
using GRPC = Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static AzureSubnet DynamicToAzureSubnet(dynamic entity, string installKey)
    {
        // A null field here means the entity had no such field, which stays distinct from a
        // wrapper holding whatever GetStringProperty returned.
        var azureSubnet = new AzureSubnet
        {
            AzureSubnetId = TypesMapper.CheckFieldExists(entity, "azureSubnetId")
                ? new GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.azureSubnetId, "azureSubnetId") }
                : null,
            AzureId = TypesMapper.CheckFieldExists(entity, "azureId")
                ? new GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.azureId, "azureId") }
                : null,
            Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null,
            Region = TypesMapper.CheckFieldExists(entity, "region")
                ? new GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.region, "region") }
                : null,
            ProvisioningState = TypesMapper.CheckFieldExists(entity, "provisioningState")
                ? new GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.provisioningState, "provisioningState") }
                : null,
            AddressPrefix = TypesMapper.CheckFieldExists(entity, "addressPrefix")
                ? new GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.addressPrefix, "addressPrefix") }
                : null,
            AzureNetworkSecurityGroupId = TypesMapper.CheckFieldExists(entity, "azureNetworkSecurityGroupId")
                ? new GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.azureNetworkSecurityGroupId, "azureNetworkSecurityGroupId") }
                : null,
            AzureNetworkSecurityGroupKey = TypesMapper.CheckFieldExists(entity, "azureNetworkSecurityGroupKey")
                ? new GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.azureNetworkSecurityGroupKey, "azureNetworkSecurityGroupKey") }
                : null
        };

        // Set keys
        if (azureSubnet.AzureSubnetId != null)
        {
            // AzureSubnetKey is set only when an id is present; the key combines the id's Data,
            // the type name "AzureSubnet" and installKey.
            azureSubnet.AzureSubnetKey = new GRPC.NullableString
            {
                Data = KeyMapper.BuildKey(azureSubnet.AzureSubnetId.Data, "AzureSubnet", installKey)
            };
        }

        if (azureSubnet.AzureNetworkSecurityGroupId != null)
        {
            // This replaces any AzureNetworkSecurityGroupKey copied from the entity above, so the
            // derived key wins when an id is present; with no id, the copied value or null stays.
            azureSubnet.AzureNetworkSecurityGroupKey = new GRPC.NullableString
            {
                Data = KeyMapper.BuildKey(azureSubnet.AzureNetworkSecurityGroupId.Data, "AzureNetworkSecurityGroup",
                    installKey)
            };
        }

        return azureSubnet;
    }
}
