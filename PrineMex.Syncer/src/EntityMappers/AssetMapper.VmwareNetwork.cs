/*
 * Builds a VmwareNetwork message from a dynamic object by copying eleven known fields, each only
 * when CheckFieldExists reports it present. Eight fields are read as strings into NullableString
 * wrappers and three (networkType, speed, mtu) go through GetDefaultProperty into NullableInt64
 * wrappers.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System.Runtime.CompilerServices;
using Task = System.Threading.Tasks.Task;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Each field is independent, so an input with only "mac" yields a message with just Mac set
    /// and every other wrapper left unset.
    /// </summary>
    private static VmwareNetwork DynamicToVmwareNetwork(dynamic entity)
    {
        var result = new VmwareNetwork();
        // Checking first means a missing key leaves the property unset, rather than creating a
        // wrapper for a value that was never supplied.
        if (TypesMapper.CheckFieldExists(entity, "name"))
        {
            result.Name = new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") };
        }

        if (TypesMapper.CheckFieldExists(entity, "mac"))
        {
            result.Mac = new NullableString { Data = TypesMapper.GetStringProperty(entity.mac, "mac") };
        }

        if (TypesMapper.CheckFieldExists(entity, "ipAddress"))
        {
            result.IpAddress = new NullableString { Data = TypesMapper.GetStringProperty(entity.ipAddress, "ipAddress") };
        }

        if (TypesMapper.CheckFieldExists(entity, "subnet"))
        {
            result.Subnet = new NullableString { Data = TypesMapper.GetStringProperty(entity.subnet, "subnet") };
        }

        if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
        {
            result.LastChanged = new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") };
        }

        if (TypesMapper.CheckFieldExists(entity, "internalKey"))
        {
            result.InternalKey = new NullableString { Data = TypesMapper.GetStringProperty(entity.internalKey, "internalKey") };
        }

        if (TypesMapper.CheckFieldExists(entity, "networkType"))
        {
            // Numeric fields use GetDefaultProperty instead of GetStringProperty, and its result
            // is assigned to the Int64 Data.
            result.NetworkType = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.networkType, "networkType") };
        }

        if (TypesMapper.CheckFieldExists(entity, "iPv6Addresses"))
        {
            // The IPv6 addresses are carried as one string, not as a list.
            result.IPv6Addresses = new NullableString { Data = TypesMapper.GetStringProperty(entity.iPv6Addresses, "iPv6Addresses") };
        }

        if (TypesMapper.CheckFieldExists(entity, "speed"))
        {
            result.Speed = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.speed, "speed") };
        }

        if (TypesMapper.CheckFieldExists(entity, "mtu"))
        {
            result.Mtu = new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.mtu, "mtu") };
        }

        if (TypesMapper.CheckFieldExists(entity, "networkTypeName"))
        {
            result.NetworkTypeName =
                new NullableString { Data = TypesMapper.GetStringProperty(entity.networkTypeName, "networkTypeName") };
        }

        // The message is returned even when no field matched, with every property unset.
        return result;
    }
}
