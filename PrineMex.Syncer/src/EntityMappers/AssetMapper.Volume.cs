/*
 * Converts a loosely typed volume record into a Volume gRPC message, copying each known field one
 * at a time. Each field passes the same gate. TypesMapper.CheckFieldExists decides whether the
 * field is present, and only then is the value read and converted by the TypesMapper getter that
 * matches the target type (string, bool, float or date-time). The converted value is wrapped in a
 * nullable wrapper message, so a field absent from the source stays null in the message rather
 * than taking a default.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;


namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, each member access such as entity.volumeId is resolved only
        /// at run time, when that branch executes. Each property read is paired with a string
        /// literal of the same name, used for the existence check and passed to the getter.
        /// Renaming a field therefore means changing the property access and both literals
        /// together.
        /// </summary>
        static Volume DynamicToVolume(dynamic entity)
        {
            // Each initializer reads the property only in the true branch of its conditional, so a
            // missing field never reaches a getter. For example, an entity with automount but no
            // label gives Automount a NullableBool holding the converted value and leaves Label
            // null. LastChanged takes the date-time getter's result but stores it in a
            // NullableString.
            return new Volume()
            {
                VolumeId = TypesMapper.CheckFieldExists(entity, "volumeId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.volumeId, "volumeId") } : null,
                Automount = TypesMapper.CheckFieldExists(entity, "automount") ? new NullableBool { Data = TypesMapper.GetDefaultProperty<bool>(entity.automount, "automount") } : null,
                BlockSize = TypesMapper.CheckFieldExists(entity, "blockSize") ? new NullableFloat { Data = TypesMapper.GetDefaultProperty<float>(entity.blockSize, "blockSize") } : null,
                Capacity = TypesMapper.CheckFieldExists(entity, "capacity") ? new NullableFloat { Data = TypesMapper.GetDefaultProperty<float>(entity.capacity, "capacity") } : null,
                Compressed = TypesMapper.CheckFieldExists(entity, "compressed") ?  new NullableBool { Data = TypesMapper.GetDefaultProperty<bool>(entity.compressed, "compressed") } : null,
                DeviceId = TypesMapper.CheckFieldExists(entity, "deviceId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceId, "deviceId") } : null,
                DirtyBitSet = TypesMapper.CheckFieldExists(entity, "dirtyBitSet") ? new NullableBool { Data = TypesMapper.GetDefaultProperty<bool>(entity.dirtyBitSet, "dirtyBitSet") } : null,
                DriveLetter = TypesMapper.CheckFieldExists(entity, "driveLetter") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.driveLetter, "driveLetter") } : null,
                DriveTypeId = TypesMapper.CheckFieldExists(entity, "driveTypeId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.driveTypeId, "driveTypeId") } : null,
                ErrorCleared = TypesMapper.CheckFieldExists(entity, "errorCleared") ? new NullableBool { Data = TypesMapper.GetDefaultProperty<bool>(entity.errorCleared, "errorCleared") } : null,
                ErrorDescription = TypesMapper.CheckFieldExists(entity, "errorDescription") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.errorDescription, "errorDescription") } : null,
                ErrorMethodology = TypesMapper.CheckFieldExists(entity, "errorMethodology") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.errorMethodology, "errorMethodology") } : null,
                FileSystem = TypesMapper.CheckFieldExists(entity, "fileSystem") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.fileSystem, "fileSystem") } : null,
                FreeSpace = TypesMapper.CheckFieldExists(entity, "freeSpace") ? new NullableFloat { Data = TypesMapper.GetDefaultProperty<float>(entity.freeSpace, "freeSpace") } : null,
                IndexingEnabled = TypesMapper.CheckFieldExists(entity, "indexingEnabled") ? new NullableBool { Data = TypesMapper.GetDefaultProperty<bool>(entity.indexingEnabled, "indexingEnabled") } : null,
                Label = TypesMapper.CheckFieldExists(entity, "label") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.label, "label") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                PageFilePresent = TypesMapper.CheckFieldExists(entity, "pageFilePresent") ? new NullableBool { Data = TypesMapper.GetDefaultProperty<bool>(entity.pageFilePresent, "pageFilePresent") } : null,
                SupportsDiskQuotas = TypesMapper.CheckFieldExists(entity, "supportsDiskQuotas") ? new NullableBool { Data = TypesMapper.GetDefaultProperty<bool>(entity.supportsDiskQuotas, "supportsDiskQuotas") } : null,
                SupportsFileBasedCompression = TypesMapper.CheckFieldExists(entity, "supportsFileBasedCompression") ? new NullableBool { Data = TypesMapper.GetDefaultProperty<bool>(entity.supportsFileBasedCompression, "supportsFileBasedCompression") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
            };
        }
    }
}
