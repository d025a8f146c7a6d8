using PrineMex.Domain.MsGraph;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrineMex.Domain.AzureAd;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.ISA.AzureAd
{
    /// <summary>
    /// Azure AD (Entra) scanning through Microsoft Graph.
    /// </summary>
    public interface IAzureAdAgent
    {
        /// <summary>
        /// The scanning properties decide which parts of the tenant are collected.
        /// </summary>
        AzureAdContainer ScanAzureAd(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties);

        Task<AzureAdContainer> ScanAzureAdAsync(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties);

        CredentialCheckResult IsValidCredential(MsGraphCredential credential);

        Task<CredentialCheckResult> IsValidCredentialAsync(MsGraphCredential credential);
        
        /// <summary>
        /// Looks up one device by its Azure object id; databaseTime is used as the reference time.
        /// </summary>
        AzureAdObject ScanSingleDevice(System.Guid azureId, MsGraphCredential credential, System.DateTime databaseTime);
        
        /// <summary>
        /// Scans all devices, filtered by the scanning properties.
        /// </summary>
        List<AzureAdDevice> ScanAllDevices(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties);

        /// <summary>
        /// Scan all Azure Ad Users present in the Tenant
        /// </summary>
        /// <param name="azureAdScanningProperties">Contains information about what we need to scan</param>
        List<AzureAdUser> ScanAllUsers(MsGraphCredential credential, AzureAdScanningProperties azureAdScanningProperties);

        /// <summary>
        /// Scan All Azure Ad Groups present in the Tenant
        /// </summary>
        List<AzureAdGroup> ScanAllGroups(MsGraphCredential credential);
    }
}
