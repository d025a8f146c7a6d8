/*
 * Builds a MacPartition gRPC message from a dynamic record. Each of its eight fields is filled
 * only when TypesMapper.CheckFieldExists finds the matching key. The value is then wrapped in a
 * Stream NullableString.
 */
using Ralvorix.Asset.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Field names are read with their camel-case keys, for example "mountedOn" for MountedOn. Each
    /// result is a new message.
    /// </summary>
    private static MacPartition DynamicToMacPartition(dynamic entity)
    {
        // A missing key leaves the field null, while a present key gives a wrapper, so the two
        // cases stay distinct. The conditional reads entity's member only after the check passes.
        // LastChanged goes through GetDateTimeProperty instead of the string getter.
        return new MacPartition()
        {
            MacPartitionId = TypesMapper.CheckFieldExists(entity, "macPartitionId") ? new Stream.GRPC.NullableString{ Data = TypesMapper.GetStringProperty(entity.macPartitionId, "macPartitionId") } : null,
            FileSystem = TypesMapper.CheckFieldExists(entity, "fileSystem") ? new Stream.GRPC.NullableString{ Data = TypesMapper.GetStringProperty(entity.fileSystem, "fileSystem") } : null,
            Size = TypesMapper.CheckFieldExists(entity, "size") ? new Stream.GRPC.NullableString{ Data = TypesMapper.GetStringProperty(entity.size, "size") } : null,
            Used = TypesMapper.CheckFieldExists(entity, "used") ? new Stream.GRPC.NullableString{ Data = TypesMapper.GetStringProperty(entity.used, "used") } : null,
            Available = TypesMapper.CheckFieldExists(entity, "available") ? new Stream.GRPC.NullableString{ Data = TypesMapper.GetStringProperty(entity.available, "available") } : null,
            Percentage = TypesMapper.CheckFieldExists(entity, "percentage") ? new Stream.GRPC.NullableString{ Data = TypesMapper.GetStringProperty(entity.percentage, "percentage") } : null,
            MountedOn = TypesMapper.CheckFieldExists(entity, "mountedOn") ? new Stream.GRPC.NullableString{ Data = TypesMapper.GetStringProperty(entity.mountedOn, "mountedOn") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream.GRPC.NullableString{ Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
        };
    }
}
