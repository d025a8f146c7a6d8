/*
 * Extends the AssetTypeExclude repository base with a single lookup by asset type exclusion id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AssetExclusion
{
    public interface IAssetTypeExcludeRepository : IRepositoryBase<AssetTypeExclude>
    {
        AssetTypeExclude GetAssetTypeExclude(int assetTypeExclusionId, IDbContext context);
    }
}
