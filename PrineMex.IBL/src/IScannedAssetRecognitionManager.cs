using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Scanning;

namespace PrineMex.IBL
{
    /// <summary>
    /// Applies recognition rules to scanned assets and sends their data to recognition.
    /// </summary>
    public interface IScannedAssetRecognitionManager
    {
        /// <summary>
        /// Applies existing recognition to the asset in the IScanningAsset
        /// </summary>
        /// <param name="myDevice">The IScanningAsset with the Asset to apply any possible recognition on</param>
        Dictionary<AssetField, AssetChangeSource> ReplaceFieldsFromRecognition(IScanningAsset myDevice, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);

        /// <summary>
        /// Determines and immediately applies the fields the recognition would update on the provided <see cref="Asset"/> based on the current rules.
        /// </summary>
        /// <param name="asset">The asset to apply any possible recognition on</param>
        Dictionary<AssetField, AssetChangeSource> ReplaceFieldsFromRecognitionForAssetRadar(Asset asset, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);

        /// <summary>
        /// Applies the fields the recognition has updated on the provided <see cref="Asset"/>.
        /// </summary>
        /// <param name="asset">The asset for which to apply the recognition on</param>
        /// <param name="recognition">The <see cref="IRecognitionData"/> object with the new recognition</param>
        /// <param name="fieldChanges">The fieldChanges list to use or create</param>
        /// <returns>The items that should be updated in the <see cref="Asset"/> table</returns>
        Dictionary<AssetField, AssetChangeSource> ApplyRecognitionToAsset(Asset asset, IRecognitionData recognition, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);

        /// <summary>
        /// Update the recognition info for an asset in the Recognition module
        /// </summary>
        /// <param name="myDevice">the <see cref="IScanningAsset"/> with the manufacturer and model</param>
        void SendToRecognition(IScanningAsset myDevice);
    }
}
