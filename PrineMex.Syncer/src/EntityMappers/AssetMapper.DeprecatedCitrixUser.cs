/*
 * Converts a dynamically typed entity into a Ralvorix CitrixUser gRPC message, copying three
 * string fields that are each wrapped in a NullableString.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Google.Protobuf.WellKnownTypes;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static Ralvorix.Asset.GRPC.CitrixUser DynamicToDeprecatedCitrixUser(dynamic entity)
        {
            // Each field is read only when TypesMapper.CheckFieldExists returns true for its name;
            // otherwise that message field stays null and the entity member is never accessed.
            return new Ralvorix.Asset.GRPC.CitrixUser
            {
                CitrixUserId = TypesMapper.CheckFieldExists(entity, "citrixUserId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.citrixUserId, "citrixUserId") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                ShortName = TypesMapper.CheckFieldExists(entity, "shortName") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.shortName, "shortName") } : null
            };
        }
    }
}
