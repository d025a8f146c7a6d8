using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.IDL.ScanningTargets;
using PrineMex.ISA;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.IBL.VMwareWorkspaceOneUem;

/// <summary>
/// Contract for scanning VMware Workspace ONE UEM targets, checking credentials and saving
/// organization groups.
/// </summary>
public interface IVMwareWorkspaceOneUemManager
{
    /// <summary>
    /// Starts the scan
    /// </summary>
    VMwareWorkspaceOneUemScanResult ScanTarget(string base64Key, string serverUrl, string apiKey);

    /// <summary>
    /// Interrupts all scans
    /// </summary>
    void Interrupt(
        string thisServer,
        IVMwareWorkspaceOneUemScanningTargetRepository vmwareWorkspaceOneUemScanningTargetRepository,
        IDbContextFactory dbContextFactory);

    /// <summary>
    /// Checks if the credential is valid
    /// </summary>
    CredentialCheckResult IsValidCredential(SystemCredential credential);

    /// <summary>
    /// Save the vmware workspace one uem organization groups
    /// </summary>
    List<VMwareWorkspaceOneUemOrganizationGroup> SaveVMwareWorkspaceOneUemOrganizationGroups(
        List<VMwareWorkspaceOneUemOrganizationGroup> organizationGroups,
        IDbContext context);

    /// <summary>
    /// Rescans an asset.
    /// </summary>
    /// <param name="myAssetAssetIdNumeric">Asset Id of the asset.</param>
    /// <returns>True if restart is needed, false if not.</returns>
    bool RescanAsset(int myAssetAssetIdNumeric);

    /// <summary>
    /// Saves scanned (or imported) organization groups as a scan's result (FileImportManager's call).
    /// </summary>
    void HandleScanResult(List<VMwareWorkspaceOneUemOrganizationGroup> organizationGroups, bool scanFromTimeConstraint, bool scanRequestedByUser);
}
