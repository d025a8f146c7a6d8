/*
 * Builds a gRPC LogonInfo message from a dynamically typed entity by copying up to five logon
 * fields, each wrapped in a nullable string message.
 */
using GRPC = Ralvorix.Asset.GRPC;
using Stream = Ralvorix.Stream;
using ModelAsset = Ralvorix.Model.Asset;

namespace PrineMex.Syncer.EntityMappers
{
    /// <summary>
    /// Maps dynamically typed objects to asset GRPC objects.
    /// </summary>
    public static partial class AssetMapper
    {
        /// <summary>
        /// A field that the entity lacks leaves the matching property null, so "not present" stays
        /// distinct from a present value.
        /// </summary>
        private static GRPC.LogonInfo DynamicToLogonInfo(dynamic entity)
        {
            // logonTime goes through the date-time helper rather than the string helper, yet it
            // lands in the same nullable string wrapper as the other fields.
            var convertedEntity = new GRPC.LogonInfo()
            {
                LogonInfoId = TypesMapper.CheckFieldExists(entity, "logonInfoId") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.logonInfoId, "logonInfoId") } : null,
                LogonTime = TypesMapper.CheckFieldExists(entity, "logonTime") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetDateTimeProperty(entity.logonTime, "logonTime") } : null,
                Domain = TypesMapper.CheckFieldExists(entity, "domain") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.domain, "domain") } : null,
                UserName = TypesMapper.CheckFieldExists(entity, "userName") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.userName, "userName") } : null,
                IpAddress = TypesMapper.CheckFieldExists(entity, "ipAddress") ? new Stream.GRPC.NullableString() { Data = TypesMapper.GetStringProperty(entity.ipAddress, "ipAddress") } : null
            };

            return convertedEntity;
        }
    }
}
