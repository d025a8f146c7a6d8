/*
 * Converts a dynamic entity into an AwsTag protobuf message for the asset mapper. Each of the four
 * fields is wrapped in a nullable string only when the entity has the matching field, and
 * lastChanged is read through the date-time getter.
 */
using Ralvorix.Asset.GRPC;
using AssetProtobuf = Ralvorix.Asset.GRPC;
using AssetCommonProtobuf = Ralvorix.AssetCommon.GRPC;
using StreamProtobuf = Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static AwsTag DynamicToAwsTag(dynamic entity)
        {
            // A missing field leaves its property null rather than holding an empty wrapper, so
            // absent fields stay distinguishable from present ones.
            return new AwsTag
            {
                AwsTagId = TypesMapper.CheckFieldExists(entity, "awsTagId") ? new StreamProtobuf.NullableString { Data = TypesMapper.GetStringProperty(entity, "awsTagId") } : null,
                Key = TypesMapper.CheckFieldExists(entity, "key") ? new StreamProtobuf.NullableString { Data = TypesMapper.GetStringProperty(entity, "key") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new StreamProtobuf.NullableString { Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null,
                Value = TypesMapper.CheckFieldExists(entity, "value") ? new StreamProtobuf.NullableString { Data = TypesMapper.GetStringProperty(entity, "value") } : null,
            };
        }
    }
}
