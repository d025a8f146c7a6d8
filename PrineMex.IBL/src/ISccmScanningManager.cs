using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Sccm;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.IBL
{
    /// <summary>
    /// SCCM scanning, saving and credential checks.
    /// </summary>
    public interface ISccmScanningManager
    {
        /// <summary>
        /// Scan only; pass the result to SaveScanResult to store it.
        /// </summary>
        SccmScanResult Scan(string target, List<SystemCredential> credentials);

        bool RescanAsset(int assetId);

        bool SaveScanResult(SccmScanResult scan);

        /// <summary>
        /// Saves a scanned server (an imported scan file) as a scan's result.
        /// </summary>
        bool HandleScanResult(SccmServer sccmServer, bool scanRequestedByUser, bool scanFromTimeConstraint);

        /// <summary>
        /// Checks one credential against one target name.
        /// </summary>
        CredentialCheckOutcome IsValidCredential(string targetName, SystemCredential credential);

        bool IsAssetExcluded(SccmAsset sccmAsset);
    }
}
