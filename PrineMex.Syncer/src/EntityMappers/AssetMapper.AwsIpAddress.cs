/*
 * Builds an AwsIpAddress gRPC message from a dynamic entity by copying four fields, each wrapped
 * in a NullableString only when the entity has it.
 */
using Ralvorix.Asset.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so a wrong field type shows up only at run time, when a cast
        /// fails.
        /// </summary>
        private static AwsIpAddress DynamicToAwsIpAddress(dynamic entity)
        {
            // A missing field leaves its property null, which is not the same as a wrapper holding
            // an empty string; lastChanged is read as a date-time and cast to string.
            return new AwsIpAddress
            {
                AwsIpAddressId = TypesMapper.CheckFieldExists(entity, "awsIpAddressId")
                        ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "awsIpAddressId") }
                        : null,
                IpAddress = TypesMapper.CheckFieldExists(entity, "ipAddress")
                        ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "ipAddress") }
                        : null,
                Type = TypesMapper.CheckFieldExists(entity, "type")
                        ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity, "type") }
                        : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                            ? new Stream.GRPC.NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity, "lastChanged") }
                            : null
            };
        }
    }
}
