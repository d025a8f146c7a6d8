/*
 * Converts a dynamic entity into a VmwareGuestNetwork gRPC message by copying each known property
 * into a matching wrapper field. A property missing from the entity leaves its field null. A
 * property that is present is wrapped, so a receiver can tell "absent" apart from "present with a
 * value". The using aliases fix which namespace's NullableBool and NullableString are used,
 * because both gRPC namespaces are imported.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using VmwareGuestNetwork = Ralvorix.Asset.GRPC.VmwareGuestNetwork;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Reads twelve properties from the dynamic entity, and each follows the same steps. First
    /// CheckFieldExists tests for the key. Only if the key is there is the member read and wrapped.
    /// The nine text fields go through GetStringProperty into NullableString. The three flags
    /// (ipv4DhcpEnabled, ipv6DhcpEnabled, isConnected) go through GetDefaultProperty into
    /// NullableBool.
    /// </summary>
    private static VmwareGuestNetwork DynamicToDeprecatedVmwareGuestNetwork(dynamic entity)
    {
        // The existence test comes before each member access, so a missing property is never read.
        // The key strings passed to CheckFieldExists are spelled exactly like the members read
        // after them, including the casing of iPv6Addresses. Changing one without the other would
        // break that pairing.
        var deprecated = new VmwareGuestNetwork
        {
            VmwareGuestNetworkId =
                TypesMapper.CheckFieldExists(entity, "vmwareGuestNetworkId") ?
                    new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.vmwareGuestNetworkId, "vmwareGuestNetworkId")
                    } : null,
            MacAddress =
                TypesMapper.CheckFieldExists(entity, "macAddress") ?
                    new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.macAddress, "macAddress")
                    } : null,
            LastChanged =
                TypesMapper.CheckFieldExists(entity, "lastChanged") ?
                    new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged")
                    } : null,
            Name =
                TypesMapper.CheckFieldExists(entity, "name") ?
                    new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.name, "name")
                    } : null,
            DnsAddresses =
                TypesMapper.CheckFieldExists(entity, "dnsAddresses") ?
                    new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.dnsAddresses, "dnsAddresses")
                    } : null,
            DomainName =
                TypesMapper.CheckFieldExists(entity, "domainName") ?
                    new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.domainName, "domainName")
                    } : null,
            IpAddress =
                TypesMapper.CheckFieldExists(entity, "ipAddress") ?
                    new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.ipAddress, "ipAddress")
                    } : null,
            SubnetMask =
                TypesMapper.CheckFieldExists(entity, "subnetMask") ?
                    new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.subnetMask, "subnetMask")
                    } : null,
            Ipv4DhcpEnabled =
                TypesMapper.CheckFieldExists(entity, "ipv4DhcpEnabled") ?
                    new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.ipv4DhcpEnabled, "ipv4DhcpEnabled")
                    } : null,
            Ipv6DhcpEnabled =
                TypesMapper.CheckFieldExists(entity, "ipv6DhcpEnabled") ?
                    new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.ipv6DhcpEnabled, "ipv6DhcpEnabled")
                    } : null,
            IPv6Addresses =
                TypesMapper.CheckFieldExists(entity, "iPv6Addresses") ?
                    new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.iPv6Addresses, "iPv6Addresses")
                    } : null,
            IsConnected =
                TypesMapper.CheckFieldExists(entity, "isConnected") ?
                    new NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.isConnected, "isConnected")
                    } : null
        };

        // A field whose property was absent is still null here. It is not an empty wrapper.
        return deprecated;
    }
}
