/*
 * Builds a gRPC AzureSecurityRule message from a dynamic entity, one property per source key. Each
 * property is filled only when CheckFieldExists returns true for its key name; otherwise it stays
 * null. Text values pass through GetStringProperty into NullableString wrappers, while priority
 * passes through GetDefaultProperty into a NullableInt64.
 */
using Newtonsoft.Json;
using Stream = Ralvorix.Stream;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Member reads such as entity.priority bind at runtime. The conditional operator evaluates
        /// only its chosen branch, so a member is read only after its check has passed.
        /// </summary>
        private static Ralvorix.Asset.GRPC.AzureSecurityRule DynamicToAzureSecurityRule(dynamic entity)
        {
            // The key strings, including "directIon", must match the source keys exactly, or that
            // property silently stays null. For example, an entity with only name and priority
            // sets Name and Priority, and leaves the other twelve properties null.
            var azureSecurityRule = new Ralvorix.Asset.GRPC.AzureSecurityRule
            {
                AzureSecurityRuleId = CheckFieldExists(entity, "azureSecurityRuleId") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.azureSecurityRuleId, "azureSecurityRuleId") } : null,
                AzureId = CheckFieldExists(entity, "azureId") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.azureId, "azureId") } : null,
                RuleType = CheckFieldExists(entity, "ruleType") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.ruleType, "ruleType") } : null,
                Name = CheckFieldExists(entity, "name") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.name, "name") } : null,
                ProvisioningState = CheckFieldExists(entity, "provisioningState") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.provisioningState, "provisioningState") } : null,
                Access = CheckFieldExists(entity, "access") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.access, "access") } : null,
                Priority = CheckFieldExists(entity, "priority") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = GetDefaultProperty(entity.priority, "priority") } : null,
                Description = CheckFieldExists(entity, "description") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.description, "description") } : null,
                DirectIon = CheckFieldExists(entity, "directIon") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.directIon, "directIon") } : null,
                Protocol = CheckFieldExists(entity, "protocol") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.protocol, "protocol") } : null,
                DestinationPortRange =
                    CheckFieldExists(entity, "destinationPortRange")
                        ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.destinationPortRange, "destinationPortRange") }
                        : null,
                SourcePortRange = CheckFieldExists(entity, "sourcePortRange") ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.sourcePortRange, "sourcePortRange") } : null,
                DestinationAddressPrefix =
                    CheckFieldExists(entity, "destinationAddressPrefix")
                        ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.destinationAddressPrefix, "destinationAddressPrefix") }
                        : null,
                SourceAddressPrefix =
                    CheckFieldExists(entity, "sourceAddressPrefix")
                        ? new Stream.GRPC.NullableString { Data = GetStringProperty(entity.sourceAddressPrefix, "sourceAddressPrefix") }
                        : null
            };
            // A null wrapper marks a key that was absent. This differs from a present key whose
            // wrapped value is empty.
            return azureSecurityRule;
        }

    }
}
