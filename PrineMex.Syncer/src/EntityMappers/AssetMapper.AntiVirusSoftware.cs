/*
 * Converts a dynamic record into an AntiVirusSoftware message, copying its id and key when
 * present, then replacing the key with one built from the id, the type name and the install key.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Sync.GRPC;
using Ralvorix.Stream.GRPC;
using System.Runtime.CompilerServices;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static AntiVirusSoftware DynamicToAntiVirusSoftware(dynamic entity, string installKey)
        {

            // A field the entity lacks stays null rather than an empty string.
            var entityToReturn = new AntiVirusSoftware
            {
                AntiVirusSoftwareId = TypesMapper.CheckFieldExists(entity, "antiVirusSoftwareId")
                                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.antiVirusSoftwareId, "antiVirusSoftwareId") }
                                : null,
                AntiVirusSoftwareKey = TypesMapper.CheckFieldExists(entity, "antiVirusSoftwareKey")
                                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.antiVirusSoftwareKey, "antiVirusSoftwareKey") }
                                : null
            };

            // This overwrites any key read from the entity, so the result's key comes from the id
            // and installKey.
            entityToReturn.AntiVirusSoftwareKey = new NullableString
            {
                Data = KeyMapper.BuildKey(entityToReturn.AntiVirusSoftwareId.Data, nameof(AntiVirusSoftware), installKey)
            };

            return entityToReturn;
        }
    }
}
