/*
 * Converts a dynamic record into a gRPC asset-user relation message and adds the keys that link
 * the relation to its asset and its relation type. Each field is copied only when the record
 * carries it, so absent fields stay null rather than holding an empty value. The keys are then
 * built by KeyMapper.BuildKey from the copied ids, the install key and an optional cloud id read
 * from a matching field on the record.
 */
using Ralvorix.AsServer.GRPC;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Stream.GRPC;
using System.Linq.Expressions;
using AssetUserRelation = Ralvorix.Asset.GRPC.AssetUserRelation;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Maps one record; installKey goes into every key built here, while clientKey is used only
        /// for the relation-type key.
        /// </summary>
        private static AssetUserRelation DynamicToAssetUserRelation(dynamic entity, string installKey, string clientKey)
        {
            // A field missing from the record leaves its message property null, so a null property
            // means "not supplied" as distinct from a supplied value. Every field except the
            // local-user flag is read as a string, and that flag goes through GetDefaultProperty
            // into a NullableBool.
            var assetUserRelation = new AssetUserRelation
            {
                AssetUserRelationId = TypesMapper.CheckFieldExists(entity, "assetUserRelationId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.assetUserRelationId, "assetUserRelationId") }
                    : null,
                EndDate = TypesMapper.CheckFieldExists(entity, "endDate")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.endDate, "endDate") }
                    : null,
                Ou = TypesMapper.CheckFieldExists(entity, "ou")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ou, "ou") }
                    : null,
                AdObjectId = TypesMapper.CheckFieldExists(entity, "adObjectId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.adObjectId, "adObjectId") }
                    : null,
                IsLocalUser = TypesMapper.CheckFieldExists(entity, "isLocalUser")
                    ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isLocalUser, "isLocalUser") }
                    : null,
                UserName = TypesMapper.CheckFieldExists(entity, "userName")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.userName, "userName") }
                    : null,
                UserDomain = TypesMapper.CheckFieldExists(entity, "userDomain")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.userDomain, "userDomain") }
                    : null,
                AssetId = TypesMapper.CheckFieldExists(entity, "assetId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.assetId, "assetId") }
                    : null,
                TypeId = TypesMapper.CheckFieldExists(entity, "typeId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.typeId, "typeId") }
                    : null,
                Comment = TypesMapper.CheckFieldExists(entity, "comment")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.comment, "comment") }
                    : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
                    : null,
                StartDate = TypesMapper.CheckFieldExists(entity, "startDate")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.startDate, "startDate") }
                    : null
            };

            // The cloud id stays dynamic, is null when the record lacks it, and is passed
            // unchanged to BuildKey.
            dynamic cloudId = TypesMapper.CheckFieldExists(entity, "cloudId")
                ? entity.cloudId
                : null;

            // The relation key is built from the relation id already copied above, so it depends
            // on that field mapping.
            assetUserRelation.AssetUserRelationKey = new NullableString
            {
                Data = KeyMapper.BuildKey(assetUserRelation.AssetUserRelationId.Data, "AssetUserRelation", installKey, cloudId: cloudId)
            };
            // The asset key is built only when an asset id was present; otherwise AssetKey stays
            // unset.
            if (assetUserRelation.AssetId != null)
            {
                // Each key reads its own cloud id field, so the asset's cloud id can differ from
                // the relation's.
                dynamic assetCloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId")
                    ? entity.assetCloudId
                    : null;

                assetUserRelation.AssetKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(assetUserRelation.AssetId.Data, "Asset", installKey, cloudId: assetCloudId)
                };
            }

            // This follows the same pattern as the asset key, but uses the relation type's own
            // cloud id field.
            if (assetUserRelation.TypeId != null)
            {
                dynamic typeCloudId = TypesMapper.CheckFieldExists(entity, "typeCloudId")
                    ? entity.typeCloudId
                    : null;

                assetUserRelation.TypeKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(assetUserRelation.TypeId.Data, "AssetRelationType", installKey, clientKey, cloudId: typeCloudId)
                };
            }

            // Keys whose source id was absent are left unset, so callers see nulls for them.
            return assetUserRelation;
        }
    }
}
