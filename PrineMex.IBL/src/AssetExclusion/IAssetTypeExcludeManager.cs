/*
 * Declares lookup by integer id plus combined add-or-update and remove calls for AssetTypeExclude,
 * none taking a database context.
 */
using PrineMex.Domain.AssetExclusion;

namespace PrineMex.IBL.AssetExclusion
{
    public interface IAssetTypeExcludeManager
    {
        AssetTypeExclude GetAssetTypeExclude(int assetTypeExclusionId);
        void AddOrUpdateAndSave(AssetTypeExclude assetTypeExclude);
        void RemoveAndSave(AssetTypeExclude assetTypeExclude);
    }
}
