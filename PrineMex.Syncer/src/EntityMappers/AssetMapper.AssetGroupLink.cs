/*
 * Converts a dynamic entity into an AssetGroupLink, copying each of three id or key fields only
 * when the entity has it and leaving it null otherwise, then deriving the group key from the group
 * id.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Ralvorix.Sync.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// installKey is used only when assetGroupId is present, to build the derived group key.
        /// </summary>
        private static AssetGroupLink DynamicToAssetGroupLink(dynamic entity, string installKey)
        {
            AssetGroupLink assetGroupLink = new()
            {
                AssetGroupLinkId = TypesMapper.CheckFieldExists(entity, nameof(entity.assetGroupLinkId)) ? new()
                {
                    Data = TypesMapper.GetStringProperty(entity.assetGroupLinkId, nameof(entity.assetGroupLinkId))
                } : null,
                AssetGroupId = TypesMapper.CheckFieldExists(entity, nameof(entity.assetGroupId)) ? new()
                {
                    Data = TypesMapper.GetStringProperty(entity.assetGroupId, nameof(entity.assetGroupId))
                } : null,
                AssetGroupKey = TypesMapper.CheckFieldExists(entity, nameof(entity.assetGroupKey)) ? new()
                {
                    Data = TypesMapper.GetStringProperty(entity.assetGroupKey, nameof(entity.assetGroupKey))
                } : null
            };
            // When a group id exists, the key built from it replaces any assetGroupKey read from
            // the entity; without one, the read value or null stays.
            if (assetGroupLink.AssetGroupId != null)
            {
                assetGroupLink.AssetGroupKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(assetGroupLink.AssetGroupId.Data, "AssetGroup", installKey, null, null)
                };
            }
            return assetGroupLink;
        }
    }
}
