/*
 * Builds a gRPC DiskPartition message from a dynamic entity, one field at a time. For each
 * expected camelCase field name, TypesMapper.CheckFieldExists decides what happens: if the entity
 * has the field, its value is read through a TypesMapper getter, cast and wrapped in a nullable
 * wrapper message; if not, the field is set to null. Being private, the method can be called only
 * from members of the partial AssetMapper class.
 */
using agrpc = Ralvorix.Asset.GRPC;
using sgrpc = Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper {
    private static agrpc.DiskPartition DynamicToDiskPartition(dynamic entity) {
        agrpc.DiskPartition result = new agrpc.DiskPartition();

        // A missing key yields null instead of a wrapper, so a field that is absent stays distinct
        // from one that is present but empty.
        result.DiskPartitionId = TypesMapper.CheckFieldExists(entity, "diskPartitionId") ? new sgrpc.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.diskPartitionId, "diskPartitionId") } : null;

        result.BlockSize = TypesMapper.CheckFieldExists(entity, "blockSize") ? new agrpc.NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.blockSize, "blockSize") } : null;

        result.Bootable = TypesMapper.CheckFieldExists(entity, "bootable") ? new agrpc.NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.bootable, "bootable") } : null;

        result.BootPartition = TypesMapper.CheckFieldExists(entity, "bootPartition") ? new agrpc.NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.bootPartition, "bootPartition") } : null;

        result.DiskIndex = TypesMapper.CheckFieldExists(entity, "diskIndex") ? new agrpc.NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.diskIndex, "diskIndex") } : null;

        result.Index = TypesMapper.CheckFieldExists(entity, "index") ? new agrpc.NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.index, "index") } : null;

        // The two values that can grow large, numberOfBlocks and startingOffset, are read with
        // GetDoubleProperty into NullableDouble, while size and blockSize use float.
        result.NumberOfBlocks = TypesMapper.CheckFieldExists(entity, "numberOfBlocks") ? new agrpc.NullableDouble { Data = (double)TypesMapper.GetDoubleProperty(entity.numberOfBlocks, "numberOfBlocks") } : null;

        result.PrimaryPartition = TypesMapper.CheckFieldExists(entity, "primaryPartition") ? new agrpc.NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.primaryPartition, "primaryPartition") } : null;

        result.Size = TypesMapper.CheckFieldExists(entity, "size") ? new agrpc.NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity.size, "size") } : null;

        result.StartingOffset = TypesMapper.CheckFieldExists(entity, "startingOffset") ? new agrpc.NullableDouble { Data = (double)TypesMapper.GetDoubleProperty(entity.startingOffset, "startingOffset") } : null;

        result.Type = TypesMapper.CheckFieldExists(entity, "type") ? new sgrpc.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.type, "type") } : null;

        // The timestamp is read with GetDateTimeProperty but is carried as text in a
        // NullableString, so the getter's result is cast to string.
        result.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new sgrpc.NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null;

        return result;
    }
}
