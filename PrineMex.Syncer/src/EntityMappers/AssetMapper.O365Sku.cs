/*
 * Builds an O365Sku message from a dynamic entity by copying three string fields, each only when
 * the entity has it, then derives the SKU key from the copied id, the type name and the install
 * key.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region MapAssets

        private static O365Sku DynamicToO365Sku(dynamic entity, string installKey)
        {
            // A field the entity lacks leaves its property null, not an empty NullableString.
            var o365Sku = new O365Sku
            {
                O365SkuId = TypesMapper.CheckFieldExists(entity, "o365SkuId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.o365SkuId, "o365SkuId") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") } : null,
                DisplayName = TypesMapper.CheckFieldExists(entity, "displayName") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.displayName, "displayName") } : null,
            };
            // Expects o365SkuId in the entity, because the key is read from O365SkuId.Data.
            o365Sku.O365SkuKey = new NullableString { Data = KeyMapper.BuildKey(o365Sku.O365SkuId.Data, nameof(O365Sku), installKey) };
            return o365Sku;
        }

        #endregion MapAssets
    }
}
