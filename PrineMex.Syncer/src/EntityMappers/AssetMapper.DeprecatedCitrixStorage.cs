/*
 * Turns a dynamically typed GraphQL entity into a CitrixStorage gRPC message for the AssetMapper
 * partial class. It copies each known field across only when the source entity has that field.
 * String fields and boolean fields are wrapped in nullable message types. Once the fields are set,
 * it derives the record's key from its id, the "CitrixStorage" type name and the caller's install
 * key.
 */
using System;
using Ralvorix.Stream.GRPC;
using AssetDisk = Ralvorix.Asset.GRPC.Disk;
using AssetSoftwareShare = Ralvorix.Asset.GRPC.Share;
using AssetLocalUser = Ralvorix.Asset.GRPC.User;
using AssetScsiController = Ralvorix.Asset.GRPC.ScsiController;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Maps a dynamic Gql Entity to a Deprecated CitrixStorage Entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="installKey">The install key.</param>
        private static Asset.GRPC.CitrixStorage DynamicToDeprecatedCitrixStorage(
            dynamic entity,
            string installKey)
        {
            // Each property is checked with CheckFieldExists first, so a field absent from the
            // entity leaves that property null, while a present field, even an empty one, gets a
            // wrapper object. Text fields are read through GetStringProperty into NullableString,
            // and the four flags are read through GetDefaultProperty into NullableBool.
            var deprecatedEntity = new Asset.GRPC.CitrixStorage
            {
                CitrixStorageId = TypesMapper.CheckFieldExists(entity, "citrixStorageId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.citrixStorageId, "citrixStorageId") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
                PhysicAlsize = TypesMapper.CheckFieldExists(entity, "physicAlsize") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.physicAlsize, "physicAlsize") } : null,
                PhysicalUtilization = TypesMapper.CheckFieldExists(entity, "physicalUtilization") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.physicalUtilization, "physicalUtilization") } : null,
                Type = TypesMapper.CheckFieldExists(entity, "type") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") } : null,
                ContentType = TypesMapper.CheckFieldExists(entity, "contentType") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.contentType, "contentType") } : null,
                Clustered = TypesMapper.CheckFieldExists(entity, "clustered") ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.clustered, "clustered") } : null,
                IsToolsStorage = TypesMapper.CheckFieldExists(entity, "isToolsStorage") ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isToolsStorage, "isToolsStorage") } : null,
                LocalCache = TypesMapper.CheckFieldExists(entity, "localCache") ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.localCache, "localCache") } : null,
                Shared = TypesMapper.CheckFieldExists(entity, "shared") ? new Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.shared, "shared") } : null,
                Tags = TypesMapper.CheckFieldExists(entity, "tags") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.tags, "tags") } : null,
                VirtualAlLocation = TypesMapper.CheckFieldExists(entity, "virtualAlLocation") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.virtualAlLocation, "virtualAlLocation") } : null
            };

            // This step must run after the initializer because it reads CitrixStorageId.Data from
            // the message just built. It therefore requires the entity to carry citrixStorageId,
            // or the dereference fails. The key combines that id with the fixed type name and
            // installKey.
            deprecatedEntity.CitrixStorageKey = new NullableString
            {
                Data = KeyMapper.BuildKey(
                    deprecatedEntity.CitrixStorageId.Data!,
                    "CitrixStorage",
                    installKey)!
            };

            // The returned message holds only the mapped fields plus the key. Any property whose
            // field was missing stays null for callers to handle.
            return deprecatedEntity;
        }
    }
}
