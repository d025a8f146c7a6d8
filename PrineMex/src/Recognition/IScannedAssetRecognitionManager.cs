using System.Collections.Generic;

using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;

namespace PrineMex.Recognition
{
    /// <summary>
    /// Identifies scanned devices. ReplaceFieldsFromRecognition may overwrite fields on the asset
    /// and returns the changed fields with their change source; fieldChanges is optional, so
    /// callers may pass null.
    /// </summary>
    public interface IScannedAssetRecognitionManager
    {
        /// <summary>
        /// Send to recognition. Attempts to identify the device based on the scan information.
        /// The results from recognition may overwrite data in myDevice.
        /// </summary>
        /// <param name="myDevice">The device to attempt to identify</param>
        /// <returns>The dictionary containing the fields that will be overwritten.</returns>
        Dictionary<AssetField, AssetChangeSource> ReplaceFieldsFromRecognition(IScanningAsset myDevice, Dictionary<AssetField, AssetChangeSource> fieldChanges = null);

        /// <summary>
        /// Sends the scanning asset to recognition
        /// </summary>
        /// <param name="myDevice">The asset scanned</param>
        void SendToRecognition(IScanningAsset myDevice);
    }
}
