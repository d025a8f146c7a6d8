/*
 * Builds an SccmNetworkAdapter gRPC message from a dynamic record, part of the AssetMapper partial
 * class. Each of the five fields is filled only when TypesMapper.CheckFieldExists reports it on
 * the record; otherwise the property stays null, so absence and presence are kept apart.
 */
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Only the three string fields and Index pass through TypesMapper getters, wrapped in
        /// nullable messages.
        /// </summary>
        private static Ralvorix.Asset.GRPC.SccmNetworkAdapter DynamicToSccmNetworkAdapter(dynamic entity)
        {
            // Because the value is dynamic, the long cast on Index is resolved at runtime, and a
            // value that cannot convert throws.
            return new Ralvorix.Asset.GRPC.SccmNetworkAdapter
            {
                IpAddress = TypesMapper.CheckFieldExists(entity, "ipAddress") ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.ipAddress, "ipAddress") } : null,
                IpSubnet = TypesMapper.CheckFieldExists(entity, "ipSubnet") ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.ipSubnet, "ipSubnet") } : null,
                MacAddress = TypesMapper.CheckFieldExists(entity, "macAddress") ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.macAddress, "macAddress") } : null,
                ServiceName = TypesMapper.CheckFieldExists(entity, "serviceName") ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.serviceName, "serviceName") } : null,
                Index = TypesMapper.CheckFieldExists(entity, "index") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.index, "index") } : null,
            };
        }
    }
}
