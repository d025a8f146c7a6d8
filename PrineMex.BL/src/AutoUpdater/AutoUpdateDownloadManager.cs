/*
 * Downloads an update package the service has offered, checks its hash, encrypts it and stores it
 * on the update record, keeping server status and feedback messages in step. Status is set through
 * asServerAutoUpdateManager before the download starts, failures set a feedback message on the
 * server through asServerRepository, and exceptions are also saved as AutoUpdateError rows.
 * IsMaxAmountOfRetryAttemptsBeenReached counts those rows per version, so only failures that reach
 * a catch block use up retry attempts.
 */
using PrineMex.BL.ResourceApi;
using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IDL;
using PrineMex.IDL.AutoUpdater;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Encryption;

namespace PrineMex.BL.AutoUpdater;

public class AutoUpdateDownloadManager : IAutoUpdateDownloadManager
{
    private readonly IAsServerRepository asServerRepository;
    private readonly IAutoUpdateRepository autoUpdateRepository;
    private readonly IAutoUpdateApiManager autoUpdateApiManager;
    private readonly IAsServerAutoUpdateManager asServerAutoUpdateManager;
    private readonly IAutoUpdateErrorRepository autoUpdateErrorRepository;
    private static LogSection LogSection => LogSection.AutoUpdater;

    public AutoUpdateDownloadManager(
        IAsServerRepository asServerRepository,
        IAutoUpdateRepository autoUpdateRepository,
        IAsServerAutoUpdateManager asServerAutoUpdateManager,
        IAutoUpdateApiManager autoUpdateApiManager,
        IAutoUpdateErrorRepository autoUpdateErrorRepository)
    {
        this.asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
        this.autoUpdateRepository = autoUpdateRepository ?? throw new ArgumentNullException(nameof(autoUpdateRepository));
        this.asServerAutoUpdateManager = asServerAutoUpdateManager ?? throw new ArgumentNullException(nameof(asServerAutoUpdateManager));
        this.autoUpdateApiManager = autoUpdateApiManager ?? throw new ArgumentNullException(nameof(autoUpdateApiManager));
        this.autoUpdateErrorRepository = autoUpdateErrorRepository ?? throw new ArgumentNullException(nameof(autoUpdateErrorRepository));
    }

    /// <summary>
    /// Returns true both when the package was stored and when the update needs manual installation,
    /// where nothing is downloaded. A timeout or hash mismatch returns false without an error
    /// entry; exceptions return false after logging, setting feedback and saving an entry.
    /// </summary>
    public bool IsUpdateDownloadSuccessful(AutoUpdate update, AsServer asServer, IsUpdateAvailableResponse result, Version currentVersion, string jobName)
    {
        try
        {

            // Marks every server DownloadedAndUnavailable and returns true, so callers see no
            // failure even though no file was fetched.
            if (update.IsManualInstallationRequired)
            {
                Logger.LogSection(LogSection, LogLevel.SERVICEDEBUG, $"This server is connected to a fetcher server that is set up for manual updates only, but the update from version {currentVersion} to version {result.VersionToUpdateTo} is set up for automatic mode only. " +
                                                                    "Please change the version to an automatic download and installation mode so it can be downloaded by the fetcher server, or change the fetcher server to use automatic updates.");
                asServerAutoUpdateManager.AddOrUpdateAndSaveAutoUpdateForAllServers(update, AutoUpdateStatus.DownloadedAndUnavailable);
                return true;
            }

            Logger.LogSection(LogSection, LogLevel.SERVICEDEBUG, $"New update version is available. Starting local update to version [{result.VersionToUpdateTo}]!");
            // Status is set before the download starts, and this method does not change it again
            // on the failure paths below.
            asServerAutoUpdateManager.AddOrUpdateAndSaveAutoUpdateForAllServers(update, AutoUpdateStatus.DownloadInProgress);

            var fileDownloadTask = Task.Factory.StartNew(() => autoUpdateApiManager.DownloadUpdate(result.NewZipFileUrl));
            // Blocks the calling thread for up to 15 minutes; if the download task faults within
            // that time, Wait throws an AggregateException, which the general catch handles.
            fileDownloadTask.Wait(TimeSpan.FromMinutes(15));

            // Only an unfinished task reaches this branch, since a faulted one already threw from
            // Wait.
            if (!fileDownloadTask.IsCompleted)
            {
                Logger.LogSection(LogSection, LogLevel.ERROR, "Autoupdate download timeout: The file [{fileName}] could not be downloaded in the specified time of 15 minutes.");
                asServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, ErrorCodes.AutoUpdateDownloadedFileExceededDownloadTime);
                return false;
            }

            // The task has completed successfully by now, so GetResult returns the bytes without
            // blocking.
            var updateZipFile = fileDownloadTask.ConfigureAwait(false).GetAwaiter().GetResult();

            // IsZipFileHashValid sets the server feedback itself, so nothing more is recorded
            // here.
            if (!IsZipFileHashValid(asServer, result.FileHash, updateZipFile))
            {
                return false;
            }

            try
            {
                var encryption = new DataEncryption();
                // The verified plain bytes are encrypted before storage, and the update is flagged
                // valid only after the hash check passed.
                update.ZipFile = encryption.Encrypt(updateZipFile);
                update.IsValid = true;

                autoUpdateRepository.UpdateVersion(update);
            }
            catch (Exception errorMessage)
            {
                // Encryption and save failures get their own catch, so the feedback and error
                // entry are written here rather than by the outer catches.
                var innerExceptionMessage = jobName + " ended with error: " + errorMessage.GetInnermostExceptionMessage(string.Empty);
                Logger.Error(innerExceptionMessage, errorMessage);
                asServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, ErrorCodes.UnknownLocalServerUpgradeError);
                CreateAndSaveAutoUpdateErrorEntry(update, asServer.Version, innerExceptionMessage);
                return false;
            }
        }
        catch (IOException ex)
        {
            var errorMessage = jobName + " ended with error: " + ex.GetInnermostExceptionMessage(string.Empty);
            Logger.Error(errorMessage, ex);
            // The low 16 bits of HResult hold the Win32 error code; for example HResult 0x80070070
            // masks to 0x70, the disk-full case, and the feedback then includes
            // update.SpaceRequiredMb.
            var errorCode = ex.HResult & 0xFFFF;

            switch (errorCode)
            {
                case 0x00000027:    // ERROR_HANDLE_DISK_FULL
                case 0x00000070:    // ERROR_DISK_FULL
                    asServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, $"{ErrorCodes.NotEnoughSpaceOnFetcherToUpdate}. At least {update.SpaceRequiredMb} MB of free space is needed.");
                    break;
                default:
                    asServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, ErrorCodes.UnknownLocalServerUpgradeError);
                    break;
            }

            CreateAndSaveAutoUpdateErrorEntry(update, asServer.Version, errorMessage);
            return false;
        }
        catch (Exception ex)
        {
            var errorMessage = jobName + " ended with error: " + ex.GetInnermostExceptionMessage(string.Empty);
            Logger.Error(errorMessage, ex);
            asServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, ErrorCodes.UnknownLocalServerUpgradeError);
            CreateAndSaveAutoUpdateErrorEntry(update, asServer.Version, errorMessage);
            return false;
        }

        return true;
    }

    /// <summary>
    /// The entry pairs the target version with the server's previous version; these rows are what
    /// the retry limit counts by Version.
    /// </summary>
    public void CreateAndSaveAutoUpdateErrorEntry(AutoUpdate updateVersion, string previousVersion, string errorMessage)
    {
        AutoUpdateError error = new AutoUpdateError
        {
            Version = updateVersion.Version,
            PreviousVersionInternal = previousVersion,
            ErrorMessage = errorMessage
        };
        autoUpdateErrorRepository.AddAndSave(error);
    }

    /// <summary>
    /// Counts saved error entries for the version against AutoUpdateSettings.AutoUpdateMaxAttempts;
    /// reaching the limit counts as exhausted, so were the limit 3, the third saved error would
    /// make this true.
    /// </summary>
    public bool IsMaxAmountOfRetryAttemptsBeenReached(string version)
    {
        return autoUpdateErrorRepository.GetErrorCountByVersion(version) >= AutoUpdateSettings.AutoUpdateMaxAttempts;
    }
    
    /// <summary>
    /// isZipFileEncrypted is passed through to ResourceHelper; the download path uses the default
    /// false because it hashes the bytes before encrypting them.
    /// </summary>
    public bool IsZipFileHashValid(AsServer asServer, string zipFileHash, byte[] updateZipFile, bool isZipFileEncrypted = false)
    {
        var isFileHashValid = ResourceHelper.IsFileHashValid("Update ZIP file", zipFileHash, updateZipFile, LogSection, isZipFileEncrypted);

        if (!isFileHashValid)
        {
            asServerRepository.UpdateAutoUpdateFeedbackMessage(asServer, ErrorCodes.CouldNotVerifyIntegrityOfDownloadedFile);
        }

        return isFileHashValid;
    }
}
