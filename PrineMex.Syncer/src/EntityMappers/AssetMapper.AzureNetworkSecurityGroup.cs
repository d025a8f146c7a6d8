/*
 * Converts a loosely typed entity into a gRPC AzureNetworkSecurityGroup message, one known field
 * at a time. Each field is copied only when TypesMapper.CheckFieldExists finds it on the entity.
 * String values are read through TypesMapper.GetStringProperty, which is given the field name, and
 * are wrapped in NullableString. The nested rule list is converted by
 * DynamicToAzureSecurityRuleList.
 */
using Ralvorix.Asset.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static AzureNetworkSecurityGroup DynamicToAzureNetworkSecurityGroup(dynamic entity)
        {
            AzureNetworkSecurityGroup obj = new AzureNetworkSecurityGroup();
            // If a field is missing, its property is left as the constructor set it, rather than
            // getting a wrapper with empty data.
            if (TypesMapper.CheckFieldExists(entity, "azureNetworkSecurityGroupId"))
            {
                obj.AzureNetworkSecurityGroupId = new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.azureNetworkSecurityGroupId, "azureNetworkSecurityGroupId")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "azureId"))
            {
                obj.AzureId = new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.azureId, "azureId")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "name"))
            {
                obj.Name = new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.name, "name")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "region"))
            {
                obj.Region = new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.region, "region")
                };
            }
            // Tags are carried as one string and are not parsed into separate entries.
            if (TypesMapper.CheckFieldExists(entity, "tags"))
            {
                obj.Tags = new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.tags, "tags")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "provisioningState"))
            {
                obj.ProvisioningState = new Stream.GRPC.NullableString()
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.provisioningState, "provisioningState")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "azureSecurityRules"))
            {
                // The rule list is converted as a whole and then wrapped, so its conversion rules
                // live in DynamicToAzureSecurityRuleList.
                obj.AzureSecurityRules = new NullableAzureSecurityRuleList { Data = DynamicToAzureSecurityRuleList(entity.azureSecurityRules) };
            }
            // An entity with none of the fields still yields an object, with nothing set.
            return obj;
        }
    }
}
