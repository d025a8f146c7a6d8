/*
 * Builds a gRPC PnpSignedDriver message from a loosely typed entity by probing eleven named
 * fields. Each field found is wrapped in a NullableString, and each absent one is left null. Ten
 * fields are read with the string getter and lastChanged with the date-time getter.
 */
using Google.Protobuf.Collections;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.User;
using Ralvorix.Stream.GRPC;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, the TypesMapper calls and the conditionals are bound at runtime,
    /// so a mismatch between a getter's result and the Data property surfaces only when the mapping
    /// runs.
    /// </summary>
    private static Asset.GRPC.PnpSignedDriver DynamicToPnpSignedDriver(dynamic entity)
    {
        // nameof on a dynamic member yields only the literal text, such as "deviceName", without
        // touching entity, so each string is the exact camelCase key looked up in the source.
        // Renaming one here changes which field is read. Existence is checked before reading, so a
        // missing key gives a null wrapper rather than a read of a field that isn't there.
        var pnpSignedDriver = new Asset.GRPC.PnpSignedDriver
        {
            PnpSignedDriverId = TypesMapper.CheckFieldExists(entity, nameof(entity.pnpSignedDriverId))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.pnpSignedDriverId)) }
                : null,
            DeviceName = TypesMapper.CheckFieldExists(entity, nameof(entity.deviceName))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.deviceName)) }
                : null,
            Description = TypesMapper.CheckFieldExists(entity, nameof(entity.description))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.description)) }
                : null,
            DeviceClass = TypesMapper.CheckFieldExists(entity, nameof(entity.deviceClass))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.deviceClass)) }
                : null,
            DriverProviderName = TypesMapper.CheckFieldExists(entity, nameof(entity.driverProviderName))
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity, nameof(entity.driverProviderName)) }
                : null,
            DeviceId = TypesMapper.CheckFieldExists(entity, nameof(entity.deviceId))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.deviceId)) }
                : null,
            FriendlyName = TypesMapper.CheckFieldExists(entity, nameof(entity.friendlyName))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.friendlyName)) }
                : null,
            DriverVersion = TypesMapper.CheckFieldExists(entity, nameof(entity.driverVersion))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.driverVersion)) }
                : null,
            HardwareId = TypesMapper.CheckFieldExists(entity, nameof(entity.hardwareId))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.hardwareId)) }
                : null,
            Pdo = TypesMapper.CheckFieldExists(entity, nameof(entity.pdo))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity, nameof(entity.pdo)) }
                : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, nameof(entity.lastChanged))
                ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity, nameof(entity.lastChanged)) }
                : null
        };
        // Absent fields stay null in the returned message, so callers must null-check each wrapper
        // before reading Data.
        return pnpSignedDriver;
    }
}
