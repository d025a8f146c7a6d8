/*
 * Declares create, read, update, remove and bulk operations on AssetCustom rows, nearly all run
 * through a caller-supplied IDbContext. State can be set for one asset id or for a list of ids.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;

namespace PrineMex.IBL
{
    public interface IAssetCustomManager
    {
        AssetCustom CreateAssetCustom(AssetCustom assetCustom, IDbContext context);
        void SetAssetCustomState(int assetId, AssetCustomStateEnum state, IDbContext context);
        void SetAssetCustomState(List<int> AssetIds, AssetCustomStateEnum state, IDbContext context);
        AssetCustom GetAssetCustomByAssetId(int assetId, IDbContext context);
        /// <summary>
        /// Same lookup as GetAssetCustomByAssetId, but the AsNoTracking form suggests the result is
        /// not tracked by the context.
        /// </summary>
        AssetCustom GetAssetCustomByAssetIdAsNoTracking(int assetId, IDbContext context);
        void RemoveAndSave(AssetCustom assetCustom, IDbContext context);
        /// <summary>
        /// The only member that takes no IDbContext; it works from a manufacturer and model alone.
        /// </summary>
        List<AssetCustom> CreateAssetCustomList(string manufacturer, string model);
        AssetCustom UpdateAssetCustom(AssetCustom assetCustom, IDbContext context);
        IEnumerable<int> GetAllDistinctExtendedDisplayUniIds(IDbContext dbContext);
        void BulkInsertAssetCustoms(List<AssetCustom> assetCustoms, IDbContext context);
        void BulkUpdateAssetCustoms(List<AssetCustom> assetCustoms, IDbContext context);
    }
}
