/*
 * Declares Azure scanning operations. These include scanning a target by tenant, app id and secret
 * into ResourceGroup lists, saving those lists, rescanning one asset and checking credentials.
 * Saving and rescanning report their outcome as a bool.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.IBL.Azure
{
    public interface IAzureScanningManager
    {
        /// <summary>
        /// Filters arrive as a list of AzureScanningFilter, and the secret is passed as a plain
        /// string.
        /// </summary>
        List<ResourceGroup> ScanTarget(string tenantId, string appId, string secret, List<AzureScanningFilter> filters);
        bool RescanAsset(int assetId);
        bool SaveResourceGroups(List<ResourceGroup> resourceGroups, IDbContext dbContext);
        /// <summary>
        /// The subscription is optional and defaults to null; the result is a CredentialCheckResult
        /// rather than a bool.
        /// </summary>
        CredentialCheckResult IsValidCredential(SystemCredential credential, string subscription = null);
        /// <summary>
        /// Takes a repository and a context factory rather than a single context.
        /// </summary>
        void Interrupt(string scanServer, IAzureScanningTargetRepository azureScanningTargetRepository, IDbContextFactory dbContextFactory);
        /// <summary>
        /// Saves resource groups scanned elsewhere (a scan file the import hands in), as a scan's are saved.
        /// </summary>
        void HandleScanResult(List<ResourceGroup> resourceGroups, bool scanFromTimeConstraint, bool scanRequestedByUser);
    }
}
