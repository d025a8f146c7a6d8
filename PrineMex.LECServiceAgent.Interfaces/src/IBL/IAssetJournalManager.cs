// Description:
// Covers the workflow that periodically reads the assetjournal and creates messages.


namespace PrineMex.LECServiceAgent.Interfaces.IBL;


using EF.Toolkit;
using PrineMex.Domain.Lec;

using LecRequest = PrineMex.LECServiceAgent.Domain.Enterprise.LecRequest;

/// <summary>
/// Job manager for the journal workflow; IsEnabled and IsJobExecuted come from IJobManager.
/// </summary>
public interface IAssetJournalManager : IJobManager
{
    /// <summary>
    /// In case of a local link: Calls RemoveCloudConfiguration, DropChangeTrackingTriggers and ClearAssetJournal
    /// In case of a cloud link, the following will be done:
    /// - Call the LEC Api to set the 'UnlinkedOn' field on the installation with the requested RemoveData and TrackId
    /// </summary>
    /// <param name="cloudConfig">The saved cloudconfiguration</param>
    void RemoveCloudConfigurationAndDropTriggersAndClearAssetJournal(CloudConfiguration cloudConfig);

    /// <summary>
    /// Unlink an installation
    /// </summary>
    void UnlinkInstallationAndRemoveCloudConfiguration(CloudConfiguration cloudConfig);

    /// <summary>
    /// Unlink an installation, from command
    /// </summary>
    /// <returns>Request is returned, null when not successful</returns>
    LecRequest? UnlinkInstallationAndRemoveCloudConfigurationFromCommand(CloudConfiguration cloudConfig, bool removeData, string trackId, IDbContext? context = null);
    
    /// <summary>
    /// Read-only here; callers cannot switch pushing on or off through this interface.
    /// </summary>
    bool IsPushToCloudEnabled { get; }
}
