using System;

namespace PrineMex.IBL
{
    /// <summary>
    /// Provides the ability to manage the scans currently on the local hard drive
    /// </summary>
    public interface IScanFileManager
    {
        /// <summary>
        /// Processes the scans
        /// </summary>
        /// <param name="relayKey">The key of the relay for which we will process the scans</param>
        /// <param name="aboveAssetLimit">Set to True if the tenant is above the Asset Limit</param>
        void ProcessScans(Guid relayKey, bool aboveAssetLimit);
    }
}
