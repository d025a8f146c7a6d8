/*
 * Builds a gRPC MacNetworkVolume message from a dynamic entity by checking each expected member
 * with TypesMapper.CheckFieldExists and reading it through the matching TypesMapper getter. A
 * member the entity lacks leaves its message field null, while a present one is wrapped in a
 * nullable wrapper.
 */
using GRPC = Ralvorix.Asset.GRPC;
using StreamGRPC = Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// nameof(entity.x) evaluates to the plain member name, such as "name", so each lookup key
    /// equals the member name as written.
    /// </summary>
    private static GRPC.MacNetworkVolume DynamicToMacNetworkVolume(dynamic entity)
    {
        // LastChanged is read with the date-time getter but stored in a string wrapper, and
        // AutoMounted goes into a bool wrapper via the default getter.
        return new GRPC.MacNetworkVolume
        {
            MacNetworkVolumeId = TypesMapper.CheckFieldExists(entity, nameof(entity.macNetworkVolumeId)) ? new StreamGRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.macNetworkVolumeId, nameof(entity.macNetworkVolumeId)) } : null,
            Name = TypesMapper.CheckFieldExists(entity, nameof(entity.name)) ? new StreamGRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, nameof(entity.name)) } : null,
            AutoMounted = TypesMapper.CheckFieldExists(entity, nameof(entity.autoMounted)) ? new GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.autoMounted, nameof(entity.autoMounted)) } : null,
            Mountedfrom = TypesMapper.CheckFieldExists(entity, "mountedfrom") ? new StreamGRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.mountedfrom, "mountedfrom") } : null,
            MountPoint = TypesMapper.CheckFieldExists(entity, nameof(entity.mountPoint)) ? new StreamGRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.mountPoint, nameof(entity.mountPoint)) } : null,
            Type = TypesMapper.CheckFieldExists(entity, nameof(entity.type)) ? new StreamGRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.type, nameof(entity.type)) } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, nameof(entity.lastChanged)) ? new StreamGRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, nameof(entity.lastChanged)) } : null
        };
    }
}
