/*
 * Turns a dynamically typed entity into an InitialNetworkInterface message. The id is copied as is
 * and the enabled flag gets a default, while each optional string is wrapped in a NullableString
 * only when its key is present. lastChanged is always converted through TypesMapper.
 */
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
#pragma warning disable IDE0051
    /// <summary>
    /// The result is built in one pass over a fixed set of keys, and each field is read through
    /// TypesMapper with its own key name.
    /// </summary>
    private static InitialNetworkInterface DynamicToInitialNetworkInterface(dynamic entity)
    {
        // The id is assigned without an existence check, so the entity must carry
        // initialNetworkInterfaceId.
        var networkInterface = new InitialNetworkInterface
        {
            InitialNetworkInterfaceId = entity.initialNetworkInterfaceId
        };
        // Each string field is set only when CheckFieldExists finds its key. An absent key leaves
        // the property unset rather than holding an empty NullableString, so the receiver can tell
        // a missing field from a present one.
        if (TypesMapper.CheckFieldExists(entity, "name"))
        {
            networkInterface.Name = new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.name, "name")
            };
        }
        if (TypesMapper.CheckFieldExists(entity, "description"))
        {
            networkInterface.Description = new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.description, "description")
            };
        }
        if (TypesMapper.CheckFieldExists(entity, "ipStart"))
        {
            networkInterface.IpStart = new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.ipStart, "ipStart")
            };
        }
        if (TypesMapper.CheckFieldExists(entity, "ipEnd"))
        {
            networkInterface.IpEnd = new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.ipEnd, "ipEnd")
            };
        }
        if (TypesMapper.CheckFieldExists(entity, "ipSubnet"))
        {
            networkInterface.IpSubnet = new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.ipSubnet, "ipSubnet")
            };
        }
        if (TypesMapper.CheckFieldExists(entity, "ipMachine"))
        {
            networkInterface.IpMachine = new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.ipMachine, "ipMachine")
            };
        }
        if (TypesMapper.CheckFieldExists(entity, "systemInterfaceId"))
        {
            networkInterface.SystemInterfaceId = new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.systemInterfaceId, "systemInterfaceId")
            };
        }
        if (TypesMapper.CheckFieldExists(entity, "macAddress"))
        {
            networkInterface.MacAddress =new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.macAddress, "macAddress")
            };
        }
        // The ?? operator turns null into false, so null gives false and true stays true.
        networkInterface.EnabledForAssetRadar = entity.enabledForAssetRadar ?? false;
        // Unlike the optional strings, lastChanged is read with no existence check, so every
        // entity is treated as having it.
        networkInterface.LastChanged = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged");
        // scanserver and cloudId follow the same present-only wrapping as the strings above.
        if (TypesMapper.CheckFieldExists(entity, "scanserver"))
        {
            networkInterface.Scanserver = new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.scanserver, "scanserver")
            };
        }
        if (TypesMapper.CheckFieldExists(entity, "cloudId"))
        {
            networkInterface.CloudId = new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId")
            };
        }

        return networkInterface;
    }
}
