/*
 * Turns a dynamically typed Azure IP configuration record into an
 * Ralvorix.Asset.GRPC.AzureIpConfiguration message as one part of the partial AssetMapper class.
 * Each field is copied only if the record carries it, and is read through TypesMapper. The method
 * then builds keys with KeyMapper.BuildKey from the record's own identifier and from its network
 * interface identifier, both scoped by the caller's installKey. It keeps no state between calls.
 */
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is read only through TypesMapper and dynamic member access, so a misspelled
        /// field name shows up only at runtime and is never caught at compile time. The installKey
        /// is not copied into any field; it only feeds the two key builds below.
        /// </summary>
        private static Ralvorix.Asset.GRPC.AzureIpConfiguration DynamicToAzureIpConfiguration(dynamic entity, string installKey)
        {
            // Every field follows one pattern. If CheckFieldExists finds the name, its value goes
            // into a new nullable wrapper. If not, the property stays null. For example, a record
            // holding azureId but no fqdn gives AzureId a wrapper and leaves Fqdn null, so a
            // receiver can tell a missing field from a present one. The bool and long fields cast
            // the result of GetDefaultProperty, and that cast throws at runtime if the value does
            // not convert.
            Ralvorix.Asset.GRPC.AzureIpConfiguration mapped = new Ralvorix.Asset.GRPC.AzureIpConfiguration
            {
                AzureIpConfigurationId = TypesMapper.CheckFieldExists(entity, "azureIpConfigurationId") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.azureIpConfigurationId, "azureIpConfigurationId")
                } : null,
                AzureId = TypesMapper.CheckFieldExists(entity, "azureId") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.azureId, "azureId")
                } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.name, "name")
                } : null,
                ProvisioningState = TypesMapper.CheckFieldExists(entity, "provisioningState") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.provisioningState, "provisioningState")
                } : null,
                PrivateIpAddress = TypesMapper.CheckFieldExists(entity, "privateIpAddress") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.privateIpAddress, "privateIpAddress")
                } : null,
                PrivateIpAddressVersion = TypesMapper.CheckFieldExists(entity, "privateIpAddressVersion") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.privateIpAddressVersion, "privateIpAddressVersion")
                } : null,
                PrivateIpAlLocationMethod = TypesMapper.CheckFieldExists(entity, "privateIpAlLocationMethod") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.privateIpAlLocationMethod, "privateIpAlLocationMethod")
                } : null,
                IsPrimary = TypesMapper.CheckFieldExists(entity, "isPrimary") ? new Ralvorix.Asset.GRPC.NullableBool
                {
                    Data = ((bool)TypesMapper.GetDefaultProperty(entity.isPrimary, "isPrimary"))
                } : null,
                PublicIpAddress = TypesMapper.CheckFieldExists(entity, "publicIpAddress") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.publicIpAddress, "publicIpAddress")
                } : null,
                PublicIpAddressVersion = TypesMapper.CheckFieldExists(entity, "publicIpAddressVersion") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.publicIpAddressVersion, "publicIpAddressVersion")
                } : null,
                PublicIpAlLocationMethod = TypesMapper.CheckFieldExists(entity, "publicIpAlLocationMethod") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.publicIpAlLocationMethod, "publicIpAlLocationMethod")
                } : null,
                Fqdn = TypesMapper.CheckFieldExists(entity, "fqdn") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.fqdn, "fqdn")
                } : null,
                ReverseFqdn = TypesMapper.CheckFieldExists(entity, "reverseFqdn") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.reverseFqdn, "reverseFqdn")
                } : null,
                LeafDomainLabel = TypesMapper.CheckFieldExists(entity, "leafDomainLabel") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.leafDomainLabel, "leafDomainLabel")
                } : null,
                IdleTimeoutInMinutes = TypesMapper.CheckFieldExists(entity, "idleTimeoutInMinutes") ? new Ralvorix.Asset.GRPC.NullableInt64
                {
                    Data = ((long)TypesMapper.GetDefaultProperty(entity.idleTimeoutInMinutes, "idleTimeoutInMinutes"))
                } : null,
                HasAssignedLoadBalancer = TypesMapper.CheckFieldExists(entity, "hasAssignedLoadBalancer") ? new Ralvorix.Asset.GRPC.NullableBool
                {
                    Data = ((bool)TypesMapper.GetDefaultProperty(entity.hasAssignedLoadBalancer, "hasAssignedLoadBalancer"))
                } : null,
                AzureNetworkInterfaceId = TypesMapper.CheckFieldExists(entity, "azureNetworkInterfaceId") ? new Ralvorix.Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.azureNetworkInterfaceId, "azureNetworkInterfaceId")
                } : null
            };
            // Key derivation runs only after the initializer finishes, because it reads the
            // identifiers the initializer has just wrapped.
            Ralvorix.Asset.GRPC.AzureIpConfiguration result = mapped;
            Ralvorix.Stream.GRPC.NullableString configurationKey = new Ralvorix.Stream.GRPC.NullableString();
            // The entity must carry azureIpConfigurationId. Without it, AzureIpConfigurationId is
            // null and reading .Data throws NullReferenceException. The two trailing null
            // arguments go to BuildKey unchanged, along with the "AzureIpConfiguration" label and
            // installKey.
            configurationKey.Data = KeyMapper.BuildKey(result.AzureIpConfigurationId.Data, "AzureIpConfiguration", installKey, null, null);
            result.AzureIpConfigurationKey = configurationKey;
            // The interface key is built only when the record names a network interface. Otherwise
            // AzureNetworkInterfaceKey keeps its default, and no key is made for a missing parent.
            if (result.AzureNetworkInterfaceId != null)
            {
                Ralvorix.Asset.GRPC.AzureIpConfiguration target = result;
                Ralvorix.Stream.GRPC.NullableString networkInterfaceKey = new Ralvorix.Stream.GRPC.NullableString();
                // This uses the same BuildKey call shape as the configuration key, with the
                // "AzureNetworkInterface" label and the same installKey. The link key is therefore
                // derived by the same rule that would apply to that interface's own identifier
                // under this install.
                networkInterfaceKey.Data = KeyMapper.BuildKey(result.AzureNetworkInterfaceId.Data, "AzureNetworkInterface", installKey, null, null);
                target.AzureNetworkInterfaceKey = networkInterfaceKey;
            }
            // Both result and target refer to the same object as mapped, so the keys set above are
            // on the returned message.
            return result;
        }
    }
}
