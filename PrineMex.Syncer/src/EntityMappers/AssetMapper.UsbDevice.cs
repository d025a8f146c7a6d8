/*
 * Converts a dynamically typed entity into a UsbDevice message, filling each of its five string
 * fields from the entity member of the same name.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static UsbDevice DynamicToUsbDevice(dynamic entity)
    {
        // A member missing from the entity leaves its property null instead of an empty
        // NullableString wrapper, so absence is kept apart from a present value; lastChanged is
        // read through the date-time getter, yet its result is still cast to string.
        return new UsbDevice
        {
            UsbDeviceId = !TypesMapper.CheckFieldExists(entity, "usbDeviceId") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.usbDeviceId, "usbDeviceId") },
            Name = !TypesMapper.CheckFieldExists(entity, "name") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") },
            Manufacturer = !TypesMapper.CheckFieldExists(entity, "manufacturer") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") },
            DeviceId = !TypesMapper.CheckFieldExists(entity, "deviceId") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.deviceId, "deviceId") },
            LastChanged = !TypesMapper.CheckFieldExists(entity, "lastChanged") ? null : new NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") },
        };
    }
}
