/*
 * Builds a gRPC Feature message from a dynamic entity, one optional field at a time. A field is
 * filled only when CheckFieldExists reports its key on the entity, and it is wrapped in a
 * NullableString. A missing key leaves that field null. The two date fields go through
 * GetDateTimeProperty but still end up as string data.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Each dynamic member access, such as entity.featureId, is bound at runtime and runs only
        /// after its key check passes.
        /// </summary>
        private static Feature DynamicToFeature(dynamic entity)
        {
            var result = new Feature();

            result.FeatureId = TypesMapper.CheckFieldExists(entity, "featureId")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.featureId, "featureId") }
                : null;

            result.FeatUniId = TypesMapper.CheckFieldExists(entity, "featUniId")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.featUniId, "featUniId") }
                : null;

            // lastChanged is a timestamp, yet its converted value is stored in a NullableString's
            // Data like the plain text fields.
            result.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
                : null;

            result.FeatureUnionId = TypesMapper.CheckFieldExists(entity, "featureUnionId")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.featureUnionId, "featureUnionId") }
                : null;

            result.FeatureName = TypesMapper.CheckFieldExists(entity, "featureName")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.featureName, "featureName") }
                : null;

            result.FeatureCaption = TypesMapper.CheckFieldExists(entity, "featureCaption")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.featureCaption, "featureCaption") }
                : null;

            result.AddedDate = TypesMapper.CheckFieldExists(entity, "addedDate")
                ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.addedDate, "addedDate") }
                : null;

            // Fields whose keys were absent remain null rather than empty.
            return result;
        }
    }
}
