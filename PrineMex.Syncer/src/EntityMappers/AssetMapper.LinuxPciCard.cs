/*
 * Builds a LinuxPciCard from a dynamic entity by copying eight string fields, each wrapped in a
 * NullableString. TypesMapper.CheckFieldExists decides whether each key is read, and
 * TypesMapper.GetStringProperty converts the value, receiving the key name too. A key that fails
 * the check leaves the matching property as the new object has it.
 */
using Ralvorix.Asset.GRPC;
using System.Collections.Concurrent;
using PrineMex.Logging;
using Ralvorix.Sync.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The entity is dynamic, so members such as entity.name bind at run time, and each is touched
    /// only inside its own guard.
    /// </summary>
    private static LinuxPciCard DynamicToLinuxPciCard(dynamic entity)
    {
        LinuxPciCard mapped = new LinuxPciCard();
        if (TypesMapper.CheckFieldExists(entity, "linuxPciCardId"))
        {
            mapped.LinuxPciCardId = new NullableString() { Data = TypesMapper.GetStringProperty(entity.linuxPciCardId, "linuxPciCardId") };
        }
        if (TypesMapper.CheckFieldExists(entity, "name"))
        {
            mapped.Name = new NullableString() { Data = TypesMapper.GetStringProperty(entity.name, "name") };
        }
        if (TypesMapper.CheckFieldExists(entity, "manufacturer"))
        {
            mapped.Manufacturer = new NullableString() { Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") };
        }
        if (TypesMapper.CheckFieldExists(entity, "type"))
        {
            mapped.Type = new NullableString() { Data = TypesMapper.GetStringProperty(entity.type, "type") };
        }
        if (TypesMapper.CheckFieldExists(entity, "deviceId"))
        {
            mapped.DeviceId = new NullableString() { Data = TypesMapper.GetStringProperty(entity.deviceId, "deviceId") };
        }
        if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
        {
            // lastChanged is copied as a string like the rest, not parsed into a time value.
            mapped.LastChanged = new NullableString() { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") };
        }
        if (TypesMapper.CheckFieldExists(entity, "subSystemName"))
        {
            mapped.SubSystemName = new NullableString() { Data = TypesMapper.GetStringProperty(entity.subSystemName, "subSystemName") };
        }
        if (TypesMapper.CheckFieldExists(entity, "subSystemManufacturer"))
        {
            mapped.SubSystemManufacturer = new NullableString() { Data = TypesMapper.GetStringProperty(entity.subSystemManufacturer, "subSystemManufacturer") };
        }
        // The checks are independent, so an entity with none of the keys still yields a
        // LinuxPciCard, with no properties assigned.
        return mapped;
    }
}
