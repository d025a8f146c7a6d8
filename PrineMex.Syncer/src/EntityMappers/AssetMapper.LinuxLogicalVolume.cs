/*
 * Builds a gRPC LinuxLogicalVolume message from a dynamically typed record by copying seven known
 * fields. Each field is wrapped in a nullable wrapper message, and a field is set only when
 * TypesMapper reports it as present on the record.
 */
using Google.Protobuf.Collections;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;
using SqlKata;
using LinuxLogicalVolume = Ralvorix.Asset.GRPC.LinuxLogicalVolume;
using NullableInt64 = Ralvorix.Asset.GRPC.NullableInt64;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, nameof(entity.x) yields just the literal name "x" without reading
    /// the member, so the presence check runs before any value is read.
    /// </summary>
    private static LinuxLogicalVolume DynamicToLinuxLogicalVolume(dynamic entity)
    {
        // A missing field leaves its wrapper null rather than empty or zero, so receivers can tell
        // absent from blank. For example, a record with size but no uuid gives Size set and Uuid
        // null.
        return new LinuxLogicalVolume
        {
            LinuxLogicalVolumeId = TypesMapper.CheckFieldExists(entity, nameof(entity.linuxLogicalVolumeId))
                ? new NullableString {Data = (string) TypesMapper.GetStringProperty(entity, nameof(entity.linuxLogicalVolumeId))}
                : null,
            RelatedGroup = TypesMapper.CheckFieldExists(entity, nameof(entity.relatedGroup))
                ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.relatedGroup)) } 
                : null,
            Name = TypesMapper.CheckFieldExists(entity, nameof(entity.name))
                ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.name)) }
                : null,
            Uuid = TypesMapper.CheckFieldExists(entity, nameof(entity.uuid))
                ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.uuid)) }
                : null,
            DeviceMapperPath = TypesMapper.CheckFieldExists(entity, nameof(entity.deviceMapperPath))
                ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.deviceMapperPath)) }
                : null,
            Size = TypesMapper.CheckFieldExists(entity, nameof(entity.size))
                ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity, nameof(entity.size))! }
                : null,
            BlockDevice = TypesMapper.CheckFieldExists(entity, nameof(entity.blockDevice))
                ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.blockDevice)) }
                : null
        };
    }
}
