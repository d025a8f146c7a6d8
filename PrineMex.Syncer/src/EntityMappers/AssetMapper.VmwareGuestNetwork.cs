/*
 * Builds a VmwareGuestNetwork gRPC message from a dynamic entity. Each known key is checked with
 * TypesMapper.CheckFieldExists before it is read, so a key missing from the entity leaves the
 * matching message field unset rather than given a default. String values go through
 * GetStringProperty into NullableString wrappers, and the three flags go through
 * GetDefaultProperty into NullableBool wrappers. The key name is passed to each helper along with
 * the value.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.Exceptions;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Each block checks and assigns one field on its own, so the order of the blocks does not
    /// change the result.
    /// </summary>
    private static VmwareGuestNetwork DynamicToVmwareGuestNetwork(dynamic entity)
    {
        var vmwareGuestNetwork = new VmwareGuestNetwork();

        if (TypesMapper.CheckFieldExists(entity, "macAddress"))
        {
            vmwareGuestNetwork.MacAddress = new NullableString { Data = TypesMapper.GetStringProperty(entity.macAddress, "macAddress") };
        }
        if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
        {
            vmwareGuestNetwork.LastChanged = new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") };
        }

        if (TypesMapper.CheckFieldExists(entity, "name"))
        {
            vmwareGuestNetwork.Name = new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") };
        }

        if (TypesMapper.CheckFieldExists(entity, "dnsAddresses"))
        {
            vmwareGuestNetwork.DnsAddresses = new NullableString { Data = TypesMapper.GetStringProperty(entity.dnsAddresses, "dnsAddresses") };
        }

        if (TypesMapper.CheckFieldExists(entity, "domainName"))
        {
            vmwareGuestNetwork.DomainName =  new NullableString { Data = TypesMapper.GetStringProperty(entity.domainName, "domainName") };
        }

        if (TypesMapper.CheckFieldExists(entity, "ipAddress"))
        {
            vmwareGuestNetwork.IpAddress = new NullableString { Data = TypesMapper.GetStringProperty(entity.ipAddress, "ipAddress")
            };
        }

        if (TypesMapper.CheckFieldExists(entity, "subnetMask"))
        {
            vmwareGuestNetwork.SubnetMask = new NullableString { Data = TypesMapper.GetStringProperty(entity.subnetMask, "subnetMask") };
        }

        if (TypesMapper.CheckFieldExists(entity, "ipv4DhcpEnabled"))
        {
            // Because entity is dynamic, this call is bound only at run time, so its result must
            // be assignable to NullableBool.Data then.
            vmwareGuestNetwork.Ipv4DhcpEnabled = new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.ipv4DhcpEnabled, "ipv4DhcpEnabled") };
        }

        if (TypesMapper.CheckFieldExists(entity, "ipv6DhcpEnabled"))
        {
            vmwareGuestNetwork.Ipv6DhcpEnabled = new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.ipv6DhcpEnabled, "ipv6DhcpEnabled") };
        }

        // The key is matched with this exact spelling, "iPv6Addresses", which differs from the
        // property name on the message.
        if (TypesMapper.CheckFieldExists(entity, "iPv6Addresses"))
        {
            vmwareGuestNetwork.IPv6Addresses = new NullableString { Data = TypesMapper.GetStringProperty(entity.iPv6Addresses, "iPv6Addresses") };
        }

        if (TypesMapper.CheckFieldExists(entity, "isConnected"))
        {
            vmwareGuestNetwork.IsConnected = new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isConnected, "isConnected") };
        }

        // If the entity has none of the checked keys, the message comes back with every field
        // unset.
        return vmwareGuestNetwork;
    }
}
