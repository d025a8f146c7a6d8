/*
 * Polls on a seconds-based cycle for actions the user requested on this server and carries them
 * out. Between runs it tracks the server's AutoUpdateType. When that type changes to
 * Off_Managed_In_AS, one run removes all AutoUpdate entries and empties the update folder, and
 * later runs return at once while the type stays off. Otherwise it reads the pending AutoUpdate
 * and this server's row in a transaction. A user-triggered update is extracted and the service
 * restarted, while a check-for-updates request runs the service update check. Failures are logged,
 * saved as error entries and followed by a flag reset.
 */
using System;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.AutoUpdater;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IDL;
using PrineMex.IDL.AutoUpdater;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Job class to check for user triggers regarding the automatic update service.
    /// </summary>
    /// <seealso cref="PrineMex.Utilities.Jobs.JobDefinition" />
    public class CheckForUserTriggersInAutoUpdatesJob : JobDefinition
    {
        /// <summary>
        /// The cached server supplies the AutoUpdateType compared on each run and the name looked
        /// up in the database.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        private readonly IAsServerRepository _asServerRepository;
        /// <summary>
        /// Used to remove all entries when updates are switched off, and to delete a version whose
        /// extraction failed.
        /// </summary>
        private readonly IAutoUpdateRepository _autoUpdateRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IAsServerAutoUpdateManager _asServerAutoUpdateManager;
        private readonly IAutoUpdateJobManager _autoUpdateJobManager;
        /// <summary>
        /// Set for one run when the type has just changed to Off_Managed_In_AS. That run skips the
        /// database read, does the wipe and clears the flag.
        /// </summary>
        private bool _initialCheckForUserTrigger;

        /// <summary>
        /// The last AutoUpdateType seen, null until a run gets past the early return. It is
        /// compared with the cached type to detect a switch to Off_Managed_In_AS.
        /// </summary>
        private AutoUpdateType? _currentAutoUpdateType;

        /// <summary>
        /// The transaction timeout in seconds.
        /// </summary>
        protected const double TransactionTimeoutInSeconds = 300;

        /// <summary>
        /// Gets the update folder name.
        /// </summary>
        /// <value>The update folder.</value>
        protected readonly string UpdateFolder;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckForUserTriggersInAutoUpdatesJob"/> class.
        /// </summary>
        /// <param name="scanConfig">The scan configuration object to initialize.</param>
        /// <param name="asServerRepository">The assets server repository object to initialize.</param>
        /// <param name="autoUpdateRepository">Auto update repository.</param>
        /// <param name="dbContextFactory">The database context factory to initialize.</param>
        /// <param name="asServerAutoUpdateManager">As server auto update manager.</param>
        /// <param name="autoUpdateJobManager">The auto update job manager object.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public CheckForUserTriggersInAutoUpdatesJob(IScanConfig scanConfig, IAsServerRepository asServerRepository, IAutoUpdateRepository autoUpdateRepository, IDbContextFactory dbContextFactory, IAsServerAutoUpdateManager asServerAutoUpdateManager, IAutoUpdateJobManager autoUpdateJobManager) : base(TimeSpan.FromSeconds(AutoUpdateSettings.AutoUpdateCheckForUserTriggeredUpdatesJobCycleInSeconds))
        {
            // All dependencies are required; a null argument throws here.
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
            _autoUpdateRepository = autoUpdateRepository ?? throw new ArgumentNullException(nameof(autoUpdateRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _asServerAutoUpdateManager = asServerAutoUpdateManager ?? throw new ArgumentNullException(nameof(asServerAutoUpdateManager));
            _autoUpdateJobManager = autoUpdateJobManager ?? throw new ArgumentNullException(nameof(autoUpdateJobManager));

            // The path is copied once at construction, and this job uses the copied value from
            // then on.
            UpdateFolder = _autoUpdateJobManager.UpdateFolder;
        }

        /// <summary>
        /// Executes this job.
        /// </summary>
        /// <param name="e"></param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Declared outside the try so the outer catch can pass whatever was loaded, possibly
            // still null.
            AsServer? thisASServer = null;
            AutoUpdate? asAutoUpdate = null;
            try
            {
                // Example: if the last type seen was Normal and the cached type is now
                // Off_Managed_In_AS, the wipe runs once. If nothing has been seen yet, or the last
                // type was already Off_Managed_In_AS, the run returns at once.
                if ((_scanConfig.TsysAsServersCache.ThisServer.AutoUpdateType.Equals(AutoUpdateType.Off_Managed_In_AS)))
                {
                    if (_currentAutoUpdateType is null
                        || _currentAutoUpdateType == _scanConfig.TsysAsServersCache.ThisServer.AutoUpdateType)
                    {
                        // Returning before the assignment further down leaves
                        // _currentAutoUpdateType unchanged, so every run ends here while the type
                        // stays off.
                        return;
                    }

                    _initialCheckForUserTrigger = true;
                }

                using (var manager = new ContextManager(_dbContextFactory))
                {
                    var functionAlreadyAborted = false;

                    // On the wipe run the database read is skipped, so thisASServer and
                    // asAutoUpdate stay null.
                    if (!_initialCheckForUserTrigger)
                    {
                        //Add transaction to not block database operations due to this select statement
                        var transactionResult = manager.ExecuteInTransactionScope(TransactionTimeoutInSeconds, (context) =>
                        {
                            //Get the database pending auto update
                            asAutoUpdate = context.AutoUpdates.SingleOrDefault(x => x.Pending);

                            //Get the ASServer
                            thisASServer = _scanConfig.TsysAsServersCache.CreateAsServerFromCache(_scanConfig.ThisServer);
                            // The predicate runs while thisASServer still holds the cached object,
                            // so the row is matched by the cached server name. SingleOrDefault
                            // above throws if more than one row is Pending.
                            thisASServer = context.AsServers.FirstOrDefault(asServer => asServer.Servername == thisASServer.Servername);

                            if (thisASServer is not null && asAutoUpdate is not null)
                            {
                                // Set only when both rows exist; the assignment after the
                                // transaction overwrites it in every case.
                                _currentAutoUpdateType = thisASServer.AutoUpdateType;
                            }

                        });

                        // A failed transaction ends the run without touching any flags, and the
                        // next cycle reads again.
                        if (transactionResult.HasError)
                        {
                            Logger.LogSection(LogSection.AutoUpdate, LogLevel.Error, $"AutoUpdates - {nameof(CheckForUserTriggersInAutoUpdatesJob)} Execute | ServiceResult HasError: {transactionResult.ErrorMessage}");
                            return;

                        }
                    }

                    //Used to get the latest as config version (only updated from the as once service gets restarted)
                    _currentAutoUpdateType = thisASServer?.AutoUpdateType ?? _scanConfig.TsysAsServersCache.ThisServer.AutoUpdateType;

                    if (functionAlreadyAborted)
                    {
                        return;
                    }

                    // On the wipe run thisASServer is null, so the cached type Off_Managed_In_AS
                    // was just stored as the last type seen. The next run therefore returns early
                    // at the Off_Managed_In_AS check.
                    if (_initialCheckForUserTrigger)
                    {
                        // The flag is cleared only after the wipe returns; if the wipe throws, the
                        // flag stays set.
                        RemoveAllEntriesAndDeleteFilesInFilesystem(manager);
                        _initialCheckForUserTrigger = false;

                        return;
                    }

                    // Without a server row there is nothing to act on this cycle.
                    if (thisASServer is not null)
                    {
                        //Check for updates button in AS service was triggered
                        if (thisASServer.IsAutoUpdateTriggeredByUser)
                        {
                            // Builds the log suffix. Example: version X with severity 2 gives " X"
                            // and " with Severity 2". With no pending update both parts are empty,
                            // but that case returns just below.
                            var args = asAutoUpdate is not null ? " " + asAutoUpdate.VersionInternal : string.Empty;
                            var severityArgs = !string.IsNullOrEmpty(args) ? " with Severity " : string.Empty;
                            var extraArgs = $"{severityArgs}{asAutoUpdate?.Severity}";

                            if (asAutoUpdate is null)
                            {
                                Logger.LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"AutoUpdates - {nameof(CheckForUserTriggersInAutoUpdatesJob)} Execute | Nothing pending.");
                                // The user asked to install but nothing is pending, so the flags
                                // are reset and the run ends.
                                _autoUpdateJobManager.ResetAsServerFlags(thisASServer, manager.Context, true);
                                return;
                            }

                            Logger.LogSection(LogSection.AutoUpdate, LogLevel.Info, $"AutoUpdates - {nameof(CheckForUserTriggersInAutoUpdatesJob)} Execute | User Initiated the pending update: {Environment.NewLine}{args}{extraArgs}");

                            try
                            {
                                //Extract pending update to the local folder
                                if (_autoUpdateJobManager.ExtractPendingUpdateSuccessful(nameof(CheckForUserTriggersInAutoUpdatesJob), asAutoUpdate, thisASServer))
                                {
                                    //Update config
                                    var dictionary = new System.Collections.Generic.Dictionary<string, object>
                                    {
                                        { nameof(AsServer.AutoUpdateTriggered), true },
                                        { nameof(AsServer.AutoUpdateFeedbackMessage), string.Empty }
                                    };
                                    // Same order as the scheduled path: mark as triggered and
                                    // clear the feedback message, set STARTING_SUCCESS, then
                                    // restart. No installation window is checked for a user
                                    // request.
                                    _asServerRepository.UpdateMultipleConfigProperties(thisASServer, dictionary, manager.Context);

                                    //Set up status
                                    _asServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(thisASServer.Servername, asAutoUpdate, AutoUpdateStatus.STARTING_SUCCESS);

                                    //Restart the As 
                                    _autoUpdateJobManager.RestartService(nameof(CheckForUserTriggersInAutoUpdatesJob));
                                }
                                else
                                {
                                    Logger.LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"AutoUpdates - {nameof(CheckForUserTriggersInAutoUpdatesJob)} Execute | Could not extract pending update, update will be re-attempted in the next cycle...");
                                    // Unlike the scheduled job, a failed extraction here also
                                    // resets the server flags.
                                    _autoUpdateJobManager.ResetAsServerFlags(thisASServer, manager.Context, true);
                                }
                            }
                            catch (ObjectNullException ex)
                            {
                                // This path records the error and resets the flags but keeps the
                                // version, unlike the generic catch below.
                                var message = $"AutoUpdates - {nameof(CheckForUserTriggersInAutoUpdatesJob)} Execute | Exception occurs trying to execute an AutoUpdate with version {asAutoUpdate.VersionInternal}: {ex.GetInnermostExceptionMessage()}";
                                Logger.Error(message, ex);

                                _autoUpdateJobManager.CreateAndSaveAutoUpdateErrorEntry(asAutoUpdate, thisASServer.Version, message);
                                _autoUpdateJobManager.ResetAsServerFlags(thisASServer, manager.Context, true);
                            }
                            catch (Exception ex)
                            {
                                var message = $"AutoUpdates - {nameof(CheckForUserTriggersInAutoUpdatesJob)} Execute | Exception occurs trying to execute an AutoUpdate with version {asAutoUpdate.VersionInternal}: {ex.GetInnermostExceptionMessage()}";
                                Logger.Error(message, ex);

                                // A generic failure also shows a feedback message and deletes the
                                // pending version before the flags are reset.
                                _asServerRepository.UpdateAutoUpdateFeedbackMessage(thisASServer, "An error occured during extracting pending update, please contact Ralvorix Support.");
                                _autoUpdateJobManager.CreateAndSaveAutoUpdateErrorEntry(asAutoUpdate, thisASServer.Version, message);
                                _autoUpdateRepository.DeleteVersion(asAutoUpdate.VersionInternal);
                                _autoUpdateJobManager.ResetAsServerFlags(thisASServer, manager.Context, true);
                            }
                        }
                        else if (thisASServer.TriggerAutoUpdateJobs || thisASServer.IsCheckForUpdatesTriggeredByUser)
                        {
                            // The update check runs before the reset, so if it throws, the flags
                            // stay set and the outer catch logs the error.
                            _autoUpdateJobManager.ExecuteServiceUpdateCheck(nameof(CheckForUserTriggersInAutoUpdatesJob), false);
                            _autoUpdateJobManager.ResetAsServerFlags(thisASServer, manager.Context, false, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This also catches failures thrown inside the inner catch blocks; either value
                // may still be null here.
                var message = $"AutoUpdates - {nameof(CheckForUserTriggersInAutoUpdatesJob)} Execute | An error occurred while checking for user triggered update (or smt): {ex.GetInnermostExceptionMessage()}";
                Logger.Error(message, ex);
                _autoUpdateJobManager.CreateAndSaveAutoUpdateErrorEntry(asAutoUpdate, thisASServer?.Version, message);
            }
        }

        /// <summary>
        /// Clears the AutoUpdate entries through the repository, then empties UpdateFolder but
        /// keeps the folder itself. If the folder does not exist, only the database step runs. Each
        /// file and directory is deleted separately, so one failure is logged and the rest are
        /// still tried.
        /// </summary>
        private void RemoveAllEntriesAndDeleteFilesInFilesystem(ContextManager contextManager)
        {
            _autoUpdateRepository.RemoveAllEntriesAndSave(contextManager.Context);

            var targetDirectory = new System.IO.DirectoryInfo(UpdateFolder);
            if (!targetDirectory.Exists)
            {
                return;
            }

            // Top-level files are deleted first; subdirectories are removed recursively in the
            // second loop.
            foreach (var file in targetDirectory.EnumerateFiles())
            {
                try
                {
                    file.Delete();
                }
                catch (Exception e)
                {
                    Logger.Error($"AutoUpdates - {nameof(CheckForUserTriggersInAutoUpdatesJob)} Execute | Error deleting {file.FullName}: {e.Message}", e);
                }
            }

            foreach (var item in targetDirectory.EnumerateDirectories())
            {
                try
                {
                    // Passing true deletes the directory together with everything below it.
                    item.Delete(true);
                }
                catch (Exception e)
                {
                    Logger.Error($"AutoUpdates - {nameof(CheckForUserTriggersInAutoUpdatesJob)} Execute | Error deleting {item.FullName}: {e.Message}", e);
                }
            }
        }
    }
}
