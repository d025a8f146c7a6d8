/*
 * Declares ChromeOS device handling. ScanTarget yields devices in batches, each a List of
 * ChromeOs, which is the same shape SaveChromeOsDevices accepts; HandleScanResult takes a single
 * list instead. Credentials can be checked, one asset rescanned, and a server's scan interrupted.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.IBL
{
    [System.CLSCompliant(false)]
    public interface IChromeOsManager
    {
        IEnumerable<List<ChromeOs>> ScanTarget(string user, string jsonServiceAccount);
        void Interrupt(string scanServer, IChromeOsScanningTargetRepository chromeOsScanningTargetRepository, IDbContextFactory dbContextFactory);
        CredentialCheckResult IsValidCredential(SystemCredential credential);
        /// <summary>
        /// The optional actionOnAsset callback takes an Asset and an IDbContext and defaults to
        /// null.
        /// </summary>
        bool SaveChromeOsDevices(IEnumerable<List<ChromeOs>> chromeOsDevices, System.Action<Asset, IDbContext> actionOnAsset = null);
        /// <summary>
        /// Saves scanned devices (an imported scan file) as one batch.
        /// </summary>
        bool HandleScanResult(List<ChromeOs> chromeOsDevices, bool scanFromTimeConstraint, bool scanRequestedByUser);
        bool RescanAsset(int assetId);
    }
}
