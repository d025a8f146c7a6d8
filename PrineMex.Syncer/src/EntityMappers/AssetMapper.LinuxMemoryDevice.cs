/*
 * Converts one loosely typed record into a LinuxMemoryDevice gRPC message, as a private helper of
 * the partial AssetMapper class. Each of the fourteen message fields goes through the same two
 * TypesMapper steps: CheckFieldExists decides whether the key is present, and only then
 * GetStringProperty reads the value, which is wrapped in a NullableString. When a key is absent,
 * the field is left null instead of being filled. Nothing is shared between fields, so their order
 * does not matter.
 */
using System.Linq.Expressions;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    // =========================
    // LinuxMemoryDevice
    // =========================
    private static LinuxMemoryDevice DynamicToLinuxMemoryDevice(dynamic entity)
    {
        // Every field is set with the same conditional. Because the member such as entity.speed
        // sits only in the true branch, it is read only after CheckFieldExists reports the key, so
        // an absent member is never touched. The string passed to both calls must match the member
        // name, or the check and the read refer to different keys. Since entity is dynamic, the
        // GetStringProperty call is bound at run time, and the (string) cast turns its result into
        // the type that Data requires. For example, a record with size but no speed yields a Size
        // wrapper holding the read value and a null Speed, which keeps a missing key apart from a
        // present one.
        return new LinuxMemoryDevice
        {
            LinuxMemoryDeviceId = TypesMapper.CheckFieldExists(entity, "linuxMemoryDeviceId")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.linuxMemoryDeviceId, "linuxMemoryDeviceId") }
                : null,

            TotalWidth = TypesMapper.CheckFieldExists(entity, "totalWidth")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.totalWidth, "totalWidth") }
                : null,

            DataWidth = TypesMapper.CheckFieldExists(entity, "dataWidth")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.dataWidth, "dataWidth") }
                : null,

            Size = TypesMapper.CheckFieldExists(entity, "size")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.size, "size") }
                : null,

            FormFactor = TypesMapper.CheckFieldExists(entity, "formFactor")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.formFactor, "formFactor") }
                : null,

            Set = TypesMapper.CheckFieldExists(entity, "set")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.set, "set") }
                : null,

            Locator = TypesMapper.CheckFieldExists(entity, "locator")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.locator, "locator") }
                : null,

            BankLocator = TypesMapper.CheckFieldExists(entity, "bankLocator")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.bankLocator, "bankLocator") }
                : null,

            Type = TypesMapper.CheckFieldExists(entity, "type")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.type, "type") }
                : null,

            TypeDetail = TypesMapper.CheckFieldExists(entity, "typeDetail")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.typeDetail, "typeDetail") }
                : null,

            Speed = TypesMapper.CheckFieldExists(entity, "speed")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.speed, "speed") }
                : null,

            Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer") }
                : null,

            SerialNumber = TypesMapper.CheckFieldExists(entity, "serialNumber")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.serialNumber, "serialNumber") }
                : null,

            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
                : null
        };
    }
}
