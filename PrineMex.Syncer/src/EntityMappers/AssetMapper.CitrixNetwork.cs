/*
 * Builds a CitrixNetwork message from a dynamic entity by copying five optional fields: name,
 * description, bridge, mtu and tags. Each field is checked for presence first, and a missing field
 * stays null.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;
using Google.Protobuf.WellKnownTypes;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static CitrixNetwork DynamicToCitrixNetwork(dynamic entity)
        {
            CitrixNetwork citrixNetwork = new CitrixNetwork();

            // A missing field yields null, while a present field always yields a wrapper, so
            // readers can tell absence apart from whatever value GetStringProperty returns.
            citrixNetwork.Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null;
            citrixNetwork.Description = TypesMapper.CheckFieldExists(entity, "description")
                ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.description, "description") }
                : null;
            citrixNetwork.Bridge = TypesMapper.CheckFieldExists(entity, "bridge")
                ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.bridge, "bridge") }
                : null;
            // The mtu goes through the same string path as the text fields, so the message carries
            // it as a NullableString rather than a number.
            citrixNetwork.Mtu = TypesMapper.CheckFieldExists(entity, "mtu")
                ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.mtu, "mtu") }
                : null;
            citrixNetwork.Tags = TypesMapper.CheckFieldExists(entity, "tags")
                ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.tags, "tags") }
                : null;

            return citrixNetwork;
        }
    }
}
