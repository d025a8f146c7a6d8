/*
 * Builds a gRPC NetworkAdapter message from a dynamic entity, field by field. For each of eight
 * keys, TypesMapper.CheckFieldExists decides whether the entity has it. Missing keys leave that
 * message property null. Present keys get a nullable wrapper whose Data comes from the matching
 * TypesMapper converter.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;


namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Being private, this is reachable only inside the partial AssetMapper class. Because
        /// entity is dynamic, each member access is bound at runtime.
        /// </summary>
        private static Ralvorix.Asset.GRPC.NetworkAdapter DynamicToNetworkAdapter(dynamic entity)
        {
            // The ternary reads entity.member only after its presence check passes. NetEnabled is
            // converted by GetDefaultProperty into a NullableBool. LastChanged goes through
            // GetDateTimeProperty but is stored in a NullableString.
            return new Ralvorix.Asset.GRPC.NetworkAdapter
            {
                NetworkAdapterId = TypesMapper.CheckFieldExists(entity, "networkAdapterId") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.networkAdapterId, "networkAdapterId")
                } : null,

                MacAddress = TypesMapper.CheckFieldExists(entity, "macAddress") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.macAddress, "macAddress")
                } : null,

                Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer")
                } : null,

                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.name, "name")
                } : null,

                NetConnectionId = TypesMapper.CheckFieldExists(entity, "netConnectionId") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.netConnectionId, "netConnectionId")
                } : null,

                NetEnabled = TypesMapper.CheckFieldExists(entity, "netEnabled") ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.netEnabled, "netEnabled")
                } : null,

                Speed = TypesMapper.CheckFieldExists(entity, "speed") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.speed, "speed")
                } : null,

                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                } : null
            };
        }
    }
}
