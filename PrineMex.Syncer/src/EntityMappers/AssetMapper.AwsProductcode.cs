/*
 * Converts a dynamic entity into a gRPC AwsProductcode message. Each of the four fields is copied
 * only when the entity has the matching key, and is left null otherwise. LastChanged goes through
 * the date-time converter; the other three go through the string converter.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
using Ralvorix.Asset.GRPC;
using Ralvorix.Configuration.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity's members are resolved at runtime, so the key names below must match the
        /// entity's keys exactly.
        /// </summary>
        private static Asset.GRPC.AwsProductcode DynamicToAwsProductcode(dynamic entity)
        {
            // The ternary runs the existence check before touching entity.<name>. A missing key
            // therefore yields a null field instead of a member access, so absent stays distinct
            // from a present wrapper.
            return new Asset.GRPC.AwsProductcode
            {
                AwsProductcodeId = TypesMapper.CheckFieldExists(entity, "awsProductcodeId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.awsProductcodeId, "awsProductcodeId") } : null,
                ProductcodeId = TypesMapper.CheckFieldExists(entity, "productcodeId") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.productcodeId, "productcodeId") } : null,
                ProductCodeType = TypesMapper.CheckFieldExists(entity, "productCodeType") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.productCodeType, "productCodeType") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
            };
        }
    }
}
