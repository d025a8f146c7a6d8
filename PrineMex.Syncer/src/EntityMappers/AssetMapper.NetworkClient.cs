/*
 * Builds a NetworkClient message from a dynamic entity by copying five camelCase keys into
 * NullableString wrappers.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Each property is wrapped only when the key check passes. An absent key leaves the
        /// property null, while a present key always yields a wrapper, whatever its value.
        /// </summary>
        private static NetworkClient DynamicToNetworkClient(dynamic entity)
        {
            var client = new NetworkClient();
            client.NetworkClientId = TypesMapper.CheckFieldExists(entity, "networkClientId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "networkClientId") } : null;
            client.Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "caption") } : null;
            client.Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "manufacturer") } : null;
            client.Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "name") } : null;
            // The timestamp is read through the date-time getter, yet it lands in the same
            // NullableString wrapper as the text fields.
            client.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null;
            return client;
        }
    }
}
