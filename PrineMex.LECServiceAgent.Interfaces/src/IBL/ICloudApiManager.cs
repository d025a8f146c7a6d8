// Description:
// Covers retrieval of cloud data via API (via EnterpriseServiceAgent).

namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using System.Threading;

using Domain.Enterprise;

using PrineMex.Domain;
using PrineMex.Domain.IpLocation;
using PrineMex.Domain.Lec;

/// <summary>
/// Contract for reading cloud-side entities by their cloud id, checking and requesting dynamic
/// credentials, and fetching site clean-up rules.
/// </summary>
public interface ICloudApiManager
{
    /// <summary>
    /// Like the other id lookups below, this returns a nullable result, so callers must handle
    /// null.
    /// </summary>
    SystemCredential? GetScanningCredentialByCloudId(string id);

    IpLocation? GetIpLocationByCloudId(string id);

    AssetGroup? GetAssetGroupByCloudId(string id);

    CloudConfiguration? GetCloudConfiguration(string serverName);

    /// <summary>
    /// Remove the remote configuration properties
    /// </summary>
    void RemoveRemoteConfiguration();

    /// <summary>
    /// Returns nullable last-changed info, while RequestNewDynamicCredentials returns the
    /// credentials themselves.
    /// </summary>
    LecLastChanged? AreNewDynamicCredentialsAvailable(CloudConfiguration cloudConfig);

    LecDynamicCredentials RequestNewDynamicCredentials(CloudConfiguration cloudConfig);

    void CheckIfNewCredentialsAreAvailableAndSaveOrUpdate(CloudConfiguration cloudConfig);

    /// <summary>
    /// This is the only member that takes a cancellation token.
    /// </summary>
    CleanUpRulesConfig SiteConfig(CloudConfiguration cloudConfig, CancellationToken cancellationToken);
}
