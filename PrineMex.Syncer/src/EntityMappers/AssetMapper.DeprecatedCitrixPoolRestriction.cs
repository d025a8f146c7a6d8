/*
 * Builds a CitrixPoolRestriction protobuf message from a dynamic entity by copying three optional
 * string fields, each wrapped in a NullableString.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System.Dynamic;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static CitrixPoolRestriction DynamicToDeprecatedCitrixPoolRestriction(dynamic entity)
        {
            var proto = new CitrixPoolRestriction();
            // A field missing from the entity leaves the message field null instead of holding a
            // wrapper, so absence stays distinct from a present value; the cast pins the dynamic
            // result to string.
            proto.CitrixPoolRestrictionId = TypesMapper.CheckFieldExists(entity, "citrixPoolRestrictionId")
                ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.citrixPoolRestrictionId, "citrixPoolRestrictionId") }
                : null;
            proto.Key = TypesMapper.CheckFieldExists(entity, "key")
                ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.key, "key") }
                : null;
            proto.Value = TypesMapper.CheckFieldExists(entity, "value")
                ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.value, "value") }
                : null;
            return proto;
        }
    }
}
