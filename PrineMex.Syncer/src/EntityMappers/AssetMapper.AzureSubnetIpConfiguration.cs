/*
 * Builds an AzureSubnetIpConfiguration gRPC message from one dynamically typed entity. Each known
 * field is copied only when the entity has it, inside a nullable wrapper message, so an absent
 * field leaves the property null. String fields pass through TypesMapper.GetStringProperty, while
 * the boolean flags and the 64-bit timeout pass through GetDefaultProperty. Once the fields are
 * filled, the subnet id is turned into a subnet key scoped by the install key, so that final step
 * depends on the subnet id having been read first.
 */
using Stream = Ralvorix.Stream;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The entity is read by member name, and each TypesMapper call receives that same name as a
    /// string. installKey is used only when building the subnet key at the end.
    /// </summary>
    private static AzureSubnetIpConfiguration DynamicToAzureSubnetIpConfiguration(dynamic entity, string installKey)
    {
        var asset = new AzureSubnetIpConfiguration();
        
        // Every field follows the same two steps: check that the member exists, then convert it
        // and wrap it. A field missing from the entity leaves its message property unset (null)
        // rather than holding a wrapper.
        if (TypesMapper.CheckFieldExists(entity, "azureSubnetIpConfigurationId")) 
            asset.AzureSubnetIpConfigurationId = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.azureSubnetIpConfigurationId, "azureSubnetIpConfigurationId") };
        
        if (TypesMapper.CheckFieldExists(entity, "azureId")) 
            asset.AzureId = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.azureId, "azureId") };
        
        if (TypesMapper.CheckFieldExists(entity, "name")) 
            asset.Name = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") };
        
        if (TypesMapper.CheckFieldExists(entity, "provisioningState")) 
            asset.ProvisioningState = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.provisioningState, "provisioningState") };
        
        if (TypesMapper.CheckFieldExists(entity, "privateIpAddress")) 
            asset.PrivateIpAddress = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.privateIpAddress, "privateIpAddress") };
        
        if (TypesMapper.CheckFieldExists(entity, "privateIpAddressVersion")) 
            asset.PrivateIpAddressVersion = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.privateIpAddressVersion, "privateIpAddressVersion") };
        
        if (TypesMapper.CheckFieldExists(entity, "privateIpAlLocationMethod")) 
            asset.PrivateIpAlLocationMethod = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.privateIpAlLocationMethod, "privateIpAlLocationMethod") };
        
        // Non-string fields use GetDefaultProperty, and its result goes straight into Data. Here
        // that is a NullableBool, and at idleTimeoutInMinutes it is a NullableInt64.
        if (TypesMapper.CheckFieldExists(entity, "isPrimary")) 
            asset.IsPrimary = new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isPrimary, "isPrimary") };
        
        if (TypesMapper.CheckFieldExists(entity, "publicIpAddress")) 
            asset.PublicIpAddress = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.publicIpAddress, "publicIpAddress") };
        
        if (TypesMapper.CheckFieldExists(entity, "publicIpAddressVersion")) 
            asset.PublicIpAddressVersion = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.publicIpAddressVersion, "publicIpAddressVersion") };
        
        if (TypesMapper.CheckFieldExists(entity, "publicIpAlLocationMethod")) 
            asset.PublicIpAlLocationMethod = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.publicIpAlLocationMethod, "publicIpAlLocationMethod") };
        
        if (TypesMapper.CheckFieldExists(entity, "fqdn")) 
            asset.Fqdn = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.fqdn, "fqdn") };
        
        if (TypesMapper.CheckFieldExists(entity, "reverseFqdn")) 
            asset.ReverseFqdn = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.reverseFqdn, "reverseFqdn") };
        
        if (TypesMapper.CheckFieldExists(entity, "leafDomainLabel")) 
            asset.LeafDomainLabel = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.leafDomainLabel, "leafDomainLabel") };
        
        if (TypesMapper.CheckFieldExists(entity, "idleTimeoutInMinutes")) 
            asset.IdleTimeoutInMinutes = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.idleTimeoutInMinutes, "idleTimeoutInMinutes") };
        
        if (TypesMapper.CheckFieldExists(entity, "hasAssignedLoadBalancer")) 
            asset.HasAssignedLoadBalancer = new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.hasAssignedLoadBalancer, "hasAssignedLoadBalancer") };
        
        if (TypesMapper.CheckFieldExists(entity, "azureSubnetId")) 
            asset.AzureSubnetId = new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.azureSubnetId, "azureSubnetId") };
        
        // The wrapper is non-null exactly when the azureSubnetId member existed above. This block
        // must therefore stay after that assignment, or the key would never be built.
        if (asset.AzureSubnetId != null)
        {
            // The key is produced by KeyMapper.BuildKey from the subnet id's Data, the type name
            // "AzureSubnet" and installKey.
            asset.AzureSubnetKey = new Stream.GRPC.NullableString { Data =  KeyMapper.BuildKey(asset.AzureSubnetId.Data, "AzureSubnet", installKey) };
        }
        
        // The returned message carries only the fields the entity supplied, plus the derived
        // subnet key when a subnet id was present.
        return asset;     
    }
}
