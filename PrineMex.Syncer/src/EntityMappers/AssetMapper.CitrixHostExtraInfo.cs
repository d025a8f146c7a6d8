/*
 * Converts a dynamic entity into a gRPC CitrixHostExtraInfo message, copying its key, value and
 * type-name fields, each wrapped in a nullable string message.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Model.Asset;
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static Asset.GRPC.CitrixHostExtraInfo DynamicToCitrixHostExtraInfo(dynamic entity)
    {
        // A field missing from the entity leaves the matching message field null, while a present
        // field always gets a wrapper, so a receiver can tell absence apart from whatever string
        // the field held.
        return new Asset.GRPC.CitrixHostExtraInfo
        {
            Key = TypesMapper.CheckFieldExists(entity, "key")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.key, "key") }
                : null,
            Value = TypesMapper.CheckFieldExists(entity, "value")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.value, "value") }
                : null,
            CitrixHostExtraInfoTypeName = TypesMapper.CheckFieldExists(entity, "CitrixHostExtraInfoTypeName")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.CitrixHostExtraInfoTypeName, "CitrixHostExtraInfoTypeName") }
                : null
        };
    }
}
