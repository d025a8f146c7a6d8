/*
 * Builds a gRPC ChromeOsVolume message from a dynamic entity by checking five known fields and
 * wrapping each one that is present in a nullable wrapper message.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
using Newtonsoft.Json;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static Asset.GRPC.ChromeOsVolume DynamicToChromeOsVolume(dynamic entity)
        {
            var entityProto = new Asset.GRPC.ChromeOsVolume();

            // A wrapper is created only when the key exists, so a missing key leaves the proto
            // field null, unlike a present key with a value.
            entityProto.ChromeOsVolumeId = TypesMapper.CheckFieldExists(entity, "chromeOsVolumeId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.chromeOsVolumeId, "chromeOsVolumeId") } : null;
            entityProto.VolumeId = TypesMapper.CheckFieldExists(entity, "volumeId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.volumeId, "volumeId") } : null;
            // Storage values are read with GetDefaultProperty and bound dynamically to a float
            // Data, so a result that cannot convert to float fails at runtime.
            entityProto.StorageFree = TypesMapper.CheckFieldExists(entity, "storageFree") ? new Asset.GRPC.NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.storageFree, "storageFree") } : null;
            entityProto.StorageTotal = TypesMapper.CheckFieldExists(entity, "storageTotal") ? new Asset.GRPC.NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.storageTotal, "storageTotal") } : null;
            entityProto.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null;

            return entityProto;
        }
    }
}
