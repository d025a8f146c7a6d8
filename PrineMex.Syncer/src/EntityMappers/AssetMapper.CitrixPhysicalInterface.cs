/*
 * Builds a CitrixPhysicalInterface message from a dynamically typed source object as one part of
 * the partial AssetMapper class. Every target property is filled only when
 * TypesMapper.CheckFieldExists finds its camelCase key on the source. Found fields are wrapped in
 * NullableString, read through TypesMapper.GetStringProperty, or in NullableBool, read through
 * TypesMapper.GetDefaultProperty. Fields that are not found are left null, so a consumer can tell
 * a missing field from a present one.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Stream.GRPC;
using Google.Protobuf.WellKnownTypes;
using PrineMex.Syncer.Entities;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, every member access and every TypesMapper call that receives it
    /// is bound at run time. A wrong key or a value that cannot convert to a wrapper's Data type
    /// therefore fails when the method runs, not when it compiles. The method is private, so it is
    /// reached only from code inside AssetMapper.
    /// </summary>
    private static CitrixPhysicalInterface DynamicToCitrixPhysicalInterface(dynamic entity)
    {
        // Each conditional evaluates its dynamic member access, such as entity.mtu, only after the
        // existence check returns true, so absent keys are never read. The same key string is
        // passed both to the check and, as the second argument, to the getter. For example, a
        // source with "mac" but no "mtu" yields Mac holding a NullableString and Mtu left null.
        // Twenty properties, including Mtu, Speed and LastUpdated, are read as strings. Seven
        // properties (CurrentlyAttached, DisallowUnplug, Managed, Management, PhysicAl, Carier and
        // Duplex) go through GetDefaultProperty into NullableBool. To add a field, repeat the
        // pattern with the source key spelled exactly as it appears on the source.
        var toReturn = new CitrixPhysicalInterface
        {
            DeviceName = TypesMapper.CheckFieldExists(entity, "deviceName")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceName, "deviceName") }
                : null,
            Mac = TypesMapper.CheckFieldExists(entity, "mac")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.mac, "mac") }
                : null,
            Mtu = TypesMapper.CheckFieldExists(entity, "mtu")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.mtu, "mtu") }
                : null,
            Speed = TypesMapper.CheckFieldExists(entity, "speed")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.speed, "speed") }
                : null,
            Ip = TypesMapper.CheckFieldExists(entity, "ip")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ip, "ip") }
                : null,
            Dns = TypesMapper.CheckFieldExists(entity, "dns")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.dns, "dns") }
                : null,
            Gateway = TypesMapper.CheckFieldExists(entity, "gateway")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.gateway, "gateway") }
                : null,
            Netmask = TypesMapper.CheckFieldExists(entity, "netmask")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.netmask, "netmask") }
                : null,
            Vendor = TypesMapper.CheckFieldExists(entity, "vendor")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vendor, "vendor") }
                : null,
            LastUpdated = TypesMapper.CheckFieldExists(entity, "lastUpdated")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastUpdated, "lastUpdated") }
                : null,
            CurrentlyAttached = TypesMapper.CheckFieldExists(entity, "currentlyAttached")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.currentlyAttached, "currentlyAttached")
                }
                : null,
            DisallowUnplug = TypesMapper.CheckFieldExists(entity, "disallowUnplug")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.disallowUnplug, "disallowUnplug")
                }
                : null,
            IpV6 = TypesMapper.CheckFieldExists(entity, "ipV6")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ipV6, "ipV6") }
                : null,
            Device = TypesMapper.CheckFieldExists(entity, "device")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.device, "device") }
                : null,
            IpConfigurationMode = TypesMapper.CheckFieldExists(entity, "ipConfigurationMode")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ipConfigurationMode, "ipConfigurationMode") }
                : null,
            IpV6ConfigurationMode = TypesMapper.CheckFieldExists(entity, "ipV6ConfigurationMode")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.ipV6ConfigurationMode, "ipV6ConfigurationMode")
                }
                : null,
            IpV6Gateway = TypesMapper.CheckFieldExists(entity, "ipV6Gateway")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ipV6Gateway, "ipV6Gateway") }
                : null,
            Managed = TypesMapper.CheckFieldExists(entity, "managed")
                ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.managed, "managed") }
                : null,
            Management = TypesMapper.CheckFieldExists(entity, "management")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.management, "management")
                }
                : null,
            PhysicAl = TypesMapper.CheckFieldExists(entity, "physicAl")
                ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.physicAl, "physicAl") }
                : null,
            PrimaryAddressType = TypesMapper.CheckFieldExists(entity, "primaryAddressType")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.primaryAddressType, "primaryAddressType")
                }
                : null,
            Carier = TypesMapper.CheckFieldExists(entity, "carier")
                ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.carier, "carier") }
                : null,
            Duplex = TypesMapper.CheckFieldExists(entity, "duplex")
                ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.duplex, "duplex") }
                : null,
            DeviceId = TypesMapper.CheckFieldExists(entity, "deviceId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceId, "deviceId") }
                : null,
            PciBusPath = TypesMapper.CheckFieldExists(entity, "pciBusPath")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.pciBusPath, "pciBusPath") }
                : null,
            VendorId = TypesMapper.CheckFieldExists(entity, "vendorId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vendorId, "vendorId") }
                : null,
            VendorName = TypesMapper.CheckFieldExists(entity, "vendorName")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vendorName, "vendorName") }
                : null
        };

        // Nothing here validates the result. A source that has none of the checked keys produces
        // an instance whose checked properties are all null rather than an exception or a null
        // return.
        return toReturn;
    }
}
