/*
 * Declares asynchronous catalog operations for three platforms, each returning a Task and taking a
 * RecognitionConfiguration. For each platform there is an add-and-update call, an add call, and a
 * normalize call that also takes a list of asset ids as strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PrineMex.Domain.Configuration;

namespace PrineMex.IBL.CatalogSoftware
{
    public interface ICatalogSoftwareFetcher
    {
        Task AddAndUpdateMacCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration);
        Task AddAndUpdateLinuxCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration);
        Task AddAndUpdateWindowsCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration);
        Task AddMacOsCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration);
        Task AddLinuxCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration);
        Task AddWindowsCatalogSoftwareAsync(RecognitionConfiguration recognitionConfiguration);
        /// <summary>
        /// Asset ids are strings here, matching the string assetId that MarkAssetSoftwareForRescan
        /// in the catalog software manager takes.
        /// </summary>
        Task NormalizeWindowsSoftwareMarkedForRescan(List<string> windowsAssetIds, RecognitionConfiguration recognitionConfiguration);
        Task NormalizeLinuxSoftwareMarkedForRescan(List<string> linuxAssetIds, RecognitionConfiguration recognitionConfiguration);
        Task NormalizeMacOsSoftwareMarkedForRescan(List<string> macAssetIds, RecognitionConfiguration recognitionConfiguration);
    }
}
