/*
 * Converts a dynamically typed entity into a CitrixNetwork gRPC message, copying six named fields,
 * each wrapped in a NullableString when the entity has that field and left null when it doesn't.
 */
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static CitrixNetwork DynamicToDeprecatedCitrixNetwork(dynamic entity, string installKey)
        {
            var citrixNetwork = new CitrixNetwork();
            {
                // Each field is checked with CheckFieldExists before it is read, so a missing key
                // gives a null wrapper rather than a dynamic member access. For example, an entity
                // that has only "name" produces a message whose Name is set and whose other five
                // fields are null.
                citrixNetwork.CitrixNetworkId = TypesMapper.CheckFieldExists(entity, "citrixNetworkId")
                                                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.citrixNetworkId, "citrixNetworkId") }
                                                : null;
                citrixNetwork.Name = TypesMapper.CheckFieldExists(entity, "name")
                                                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                                                : null;
                citrixNetwork.Description = TypesMapper.CheckFieldExists(entity, "description")
                                                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") }
                                                : null;
                citrixNetwork.Bridge = TypesMapper.CheckFieldExists(entity, "bridge")
                                                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.bridge, "bridge") }
                                                : null;
                // Mtu goes through the same string helper as the text fields, so the message
                // carries it as a NullableString, not a number.
                citrixNetwork.Mtu = TypesMapper.CheckFieldExists(entity, "mtu")
                                                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.mtu, "mtu") }
                                                : null;
                // Tags is also carried as a single NullableString.
                citrixNetwork.Tags = TypesMapper.CheckFieldExists(entity, "tags")
                                                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.tags, "tags") }
                                                : null;
            };
            return citrixNetwork;
        }
    }
}
