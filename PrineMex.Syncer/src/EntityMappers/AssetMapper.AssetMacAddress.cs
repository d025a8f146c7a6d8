/*
 * Converts a dynamic object into a gRPC asset MAC address message; each field is wrapped in a
 * nullable string when its existence check passes and left null otherwise.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static Asset.GRPC.AssetMacAddress DynamicToAssetMacAddress(dynamic entity)
    {
        return new Asset.GRPC.AssetMacAddress { AssetMacAddressId = TypesMapper.CheckFieldExists(entity, "assetMacAddressId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.assetMacAddressId, "assetMacAddressId") } : null,
            Mac = TypesMapper.CheckFieldExists(entity, "mac") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.mac, "mac") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
        };
    }
}
