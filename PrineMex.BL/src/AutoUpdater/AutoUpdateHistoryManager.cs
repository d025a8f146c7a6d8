/*
 * Records the outcome of an auto-update that a scan server reports as a JSON payload. The payload
 * is deserialized into a history row and matched to the locally known update with the same
 * internal version. The row is then stamped with the database time, the server name, the update's
 * description and the OS build. Any feedback text the server sent is replaced by one of two fixed
 * notices, and that notice is also stored as the server's feedback. Finally the history row is
 * saved and the server's per-update status is set from the status in the payload.
 */
using Newtonsoft.Json;
using PrineMex.Domain.AutoUpdater;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IDL;
using PrineMex.IDL.AutoUpdater;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.AutoUpdater;

public class AutoUpdateHistoryManager : IAutoUpdateHistoryManager
{
    private readonly IAutoUpdateHistoryRepository autoUpdateHistoryRepository;
    private readonly IAutoUpdateRepository autoUpdateRepository;
    private readonly IAsServerRepository asServerRepository;
    private readonly IAsServerAutoUpdateManager serversAutoUpdatesManager;
    private readonly IDateTimeService dateTimeService;
    private readonly IDbContextFactory contextFactory;

    public AutoUpdateHistoryManager(IAutoUpdateHistoryRepository autoUpdateHistoryRepository, IAutoUpdateRepository autoUpdateRepository,
        IAsServerRepository asServerRepository, IAsServerAutoUpdateManager asServerAutoUpdateManager, IDateTimeService dateTimeService, IDbContextFactory contextFactory)
    {
        this.autoUpdateHistoryRepository = autoUpdateHistoryRepository ?? throw new ArgumentNullException(nameof(autoUpdateHistoryRepository));
        this.autoUpdateRepository = autoUpdateRepository ?? throw new ArgumentNullException(nameof(autoUpdateRepository));
        this.asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
        this.serversAutoUpdatesManager = asServerAutoUpdateManager ?? throw new ArgumentNullException(nameof(asServerAutoUpdateManager));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        // The factory is kept rather than a context, so each call opens and disposes of its own
        // context.
        this.contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
    }
    
    /// <summary>
    /// Returns null, and saves nothing, when the json is empty or names a version that is not known
    /// locally. Otherwise it saves a history row and updates that server's status.
    /// </summary>
    public AutoUpdateHistory CreateAndSaveAutoUpdateHistoryEntry(string json, string scanServerName, string osBuildNumber)
    {
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        
        // The lookup, the feedback update and the history insert share this one context. The final
        // per-server status update does not take it.
        using var manager = new ContextManager(contextFactory);

        // Fields taken from the payload, such as VersionInternal and Status, drive the rest of the
        // method, and the fields assigned below overwrite whatever the payload held for them.
        var update = JsonConvert.DeserializeObject<AutoUpdateHistory>(json);

        var currentVersionUpdateInfo = autoUpdateRepository.FindByVersion(update.VersionInternal, false, manager.Context);

        if (currentVersionUpdateInfo == null)
        {
            return null;
        }

        update.InstallationDate = dateTimeService.GetDatabaseDateTime();
        update.ScanServerName = scanServerName;
        // A missing description on the known update is stored as an empty string rather than null.
        update.Description = currentVersionUpdateInfo.Description ?? string.Empty;
        update.OsBuildNumber = osBuildNumber;

        if (string.IsNullOrWhiteSpace(update.InstallationFeedbackMessage))
        {
            update.InstallationFeedbackMessage = string.Empty;
        }
        else
        {
            // The sent text is only compared, ignoring case, with the download-timeout code and is
            // then discarded, so any other non-blank notice gets the space template. For example,
            // a SpaceRequiredMb of 500 gives 2 * 500 + 300 = 1300 MB in the message.
            update.InstallationFeedbackMessage =
                update.InstallationFeedbackMessage.CaseInsensitiveEquals(ErrorCodes.AutoUpdateDownloadedFileExceededDownloadTime)
                    ? $"""
                      The local server has been upgraded, but there was a notice that the downloaded update files had to be re-downloaded by the fetcher server: Please review the bandwidth and download time between this local server and the fetcher server '{scanServerName}'
                      """
                    : $"""
                       The local server has been upgraded, but there was a notice about: '{scanServerName}'. An extra {(2 * currentVersionUpdateInfo.SpaceRequiredMb) + 300} MB will be temporarily required, on top of the normal ~60 MB when upgrading, to finish the update.
                       """;
        }

        // After the normalisation above, blank feedback is already empty, so the server's stored
        // feedback is changed only when there was a notice.
        if (!string.IsNullOrWhiteSpace(update.InstallationFeedbackMessage))
        {
            var asServer = asServerRepository.GetAsServerByServerName(scanServerName, manager.Context);
            asServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, update.InstallationFeedbackMessage, manager.Context);
        }

        autoUpdateHistoryRepository.AddAndSave(update, manager.Context);
        // This runs only after AddAndSave has returned, and it sets the server's status from
        // update.Status as read from the payload.
        serversAutoUpdatesManager.UpdateAndSaveAutoUpdateForServer(scanServerName, currentVersionUpdateInfo, update.Status);

        return update;
    }

}
