namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using System.Data;

using EF.Toolkit;

using PrineMex.Domain.Lec;

/// <summary>
/// Keeps local journal sync settings and installation details in line with the cloud link.
/// </summary>
public interface ICloudSyncStatusManager
{
    void AlignJournalSyncSettings(CloudConfiguration cloudConfig, IDbContext? context = null);

    /// <summary>
    /// Overload without a cloud configuration, for callers that do not hold one.
    /// </summary>
    void AlignJournalSyncSettings(IDbContext? context = null);

    void AlignInstallationDetails(CloudConfiguration cloudConfig, IDbContext? context = null);

    /// <summary>
    /// Accepts a null configuration, so callers may ask before one exists.
    /// </summary>
    bool IsCloudLinkActive(CloudConfiguration? cloudConfig, IDbConnection connection);

    /// <summary>
    /// When the scanning server configuration has been changed, this will notify the LEC Cloud that is has been changed.
    /// The cloud will then change all readings that are marked as maintained by this server to the new fqdn
    /// </summary>
    void SyncFqdnToCloudIfChangedForSyncServer(CloudConfiguration cloudConfig);
}
