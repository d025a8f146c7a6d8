/*
 * Declares a catalog refresh with an optional flag defaulting to false, an asynchronous normalize
 * call, and synchronous rescan marking by asset id and AssetTypes value.
 */
using PrineMex.Utilities.BaseClasses;
using System.Threading.Tasks;

namespace PrineMex.IBL.CatalogSoftware
{
    public interface ICatalogSoftwareManager
    {
        void RefreshCatalogSoftware(bool triggeredByLinkingToCloud = false);
        Task NormalizeNewSoftware();
        void NormalizeSoftwareMarkedForRescan();
        void MarkAssetSoftwareForRescan(string assetId, AssetTypes assetType);
    }
}
