/*
 * Converts a dynamic entity into a gRPC EncryptableVolume message, copying each of its four fields
 * only when the entity has it.
 */
namespace PrineMex.Syncer.EntityMappers;
public static partial class AssetMapper
{
    /// <summary>
    /// Each field is tested with CheckFieldExists before it is read, so a missing field leaves that
    /// wrapper null instead of creating a wrapper with empty Data.
    /// </summary>
    private static Ralvorix.Asset.GRPC.EncryptableVolume DynamicToEncryptableVolume(dynamic entity)
    {
        // The string wrappers come from the Stream namespace but NullableInt64 comes from Asset;
        // lastChanged is read as a date-time yet stored in a NullableString.
        return new Ralvorix.Asset.GRPC.EncryptableVolume
        {
            EncryptableVolumeId = TypesMapper.CheckFieldExists(entity, "encryptableVolumeId")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.encryptableVolumeId, "encryptableVolumeId") } : null,
            DriveLetter = TypesMapper.CheckFieldExists(entity, "driveLetter")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.driveLetter, "driveLetter") } : null,
            ProtectionStatus = TypesMapper.CheckFieldExists(entity, "protectionStatus")
                    ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.protectionStatus, "protectionStatus") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
        };
    }
}
