/*
 * Periodically decides whether a pending auto update stored in the database should be installed on
 * this server, and starts it. Execute first passes its gates: the run flag, whether automatic
 * updates are allowed, and whether the user already triggered an update. It then reads the pending
 * AutoUpdate row and this server's AsServer row in one transaction and records a PINNED_SUCCESS
 * status. If the severity or the server's update type calls for installing and database time is
 * inside the installation window, it extracts the update, marks the server as triggered and
 * restarts the service. Failures are logged and saved as error entries; otherwise the trigger
 * flags are cleared.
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
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Job class for checking for an available (pending) update. If an update is (pending) available it will be  initiated.
    /// </summary>
    /// <seealso cref="PrineMex.Utilities.Jobs.JobDefinition" />
    public class CheckForPendingUpdateJob : JobDefinition
    {
        /// <summary>
        /// Supplies the cached copy of this server, used both for the user-trigger check and to get
        /// the server name looked up in the database.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        /// <summary>
        /// Writes config property changes and the feedback message for this server's AsServer row.
        /// </summary>
        private readonly IAsServerRepository _asServerRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Records per-server AutoUpdate statuses: PINNED_SUCCESS once both rows are found, and
        /// STARTING_SUCCESS just before a restart.
        /// </summary>
        private readonly IAsServerAutoUpdateManager _asServerAutoUpdateManager;
        /// <summary>
        /// Does the update work itself: the permission check, extraction, restart, error entries
        /// and flag reset.
        /// </summary>
        private readonly IAutoUpdateJobManager _autoUpdateJobManager;
        /// <summary>
        /// Used only in the generic failure path, to delete the version whose extraction failed.
        /// </summary>
        private readonly IAutoUpdateRepository _autoUpdateRepository;
        private readonly bool _canRun;

        /// <summary>
        /// Performance: Base method has a default set; Override wherever necessary in the inheriting classes.
        /// </summary>
        protected const double TransactionTimeoutInSeconds = 300; 

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckForPendingUpdateJob" /> class.
        /// </summary>
        /// <param name="scanConfig">The scan configuration.</param>
        /// <param name="asServerRepository">The as server repository.</param>
        /// <param name="dbContextFactory">The database context factory.</param>
        /// <param name="dateTimeService">The date time service.</param>
        /// <param name="asServerAutoUpdateManager">As server auto update manager.</param>
        /// <param name="autoUpdateJobManager">Auto update job manager.</param>
        /// <param name="autoUpdateRepository">Auto update repository.</param>
        public CheckForPendingUpdateJob(IScanConfig scanConfig, IAsServerRepository asServerRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, IAsServerAutoUpdateManager asServerAutoUpdateManager, IAutoUpdateJobManager autoUpdateJobManager, IAutoUpdateRepository autoUpdateRepository) : base(TimeSpan.FromMinutes(AutoUpdateSettings.AutoUpdateCheckPendingUpdateCycleInMinutes))
        {
            // Every dependency is required, so a null argument fails construction instead of
            // failing at the first run.
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _asServerAutoUpdateManager = asServerAutoUpdateManager ?? throw new ArgumentNullException(nameof(asServerAutoUpdateManager));
            _autoUpdateJobManager = autoUpdateJobManager ?? throw new ArgumentNullException(nameof(autoUpdateJobManager));
            _autoUpdateRepository = autoUpdateRepository ?? throw new ArgumentNullException(nameof(autoUpdateRepository));

            // Together with the interval passed to the base constructor, these settings ask the
            // scheduler to run the job at startup after a one-minute delay.
            TriggerOnStartup = true;
            InitialDelay = TimeSpan.FromMinutes(1);
            _canRun = true;
        }

        /// <summary>
        /// Executes this job.
        /// </summary>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if(!_canRun)
            {
                return;
            }

            // When updates are not allowed, nothing is read or written, so the pending row stays
            // untouched for a later cycle.
            if (!_autoUpdateJobManager.AreAutomaticUpdatesAllowed())
            {
                Logger.LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | Automatic updates scheduler not enabled.");
                return;
            }
            // This reads the cached server, not the database row. A user-triggered install is left
            // to CheckForUserTriggersInAutoUpdatesJob, which acts on the same flag.
            if (_scanConfig.TsysAsServersCache.ThisServer.IsAutoUpdateTriggeredByUser)
            {
                Logger.LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | Auto update already triggered by user.");
                return;
            }

            // Declared outside the try so the outer catch can pass whatever was loaded, possibly
            // still null, to the error entry.
            AsServer? thisASServer = null;
            AutoUpdate? asAutoUpdate = null;
            try
            {
                // Taken once before the transaction, so the installation window is judged against
                // database time rather than the local clock.
                var databaseNow = _dateTimeService.GetDatabaseDateTime();
                var functionAlreadyAborted = false;
                using (var manager = new ContextManager(_dbContextFactory))
                {
                    //Add transaction to not block database operations due to this select statement
                    var transactionResult = manager.ExecuteInTransactionScope(TransactionTimeoutInSeconds, (context) =>
                    {
                        //Get the database pending auto update
                        asAutoUpdate = context.AutoUpdates.SingleOrDefault(x => x.Pending);

                        //Get the AsServer
                        thisASServer = _scanConfig.TsysAsServersCache.CreateAsServerFromCache(_scanConfig.ThisServer);
                        // The predicate is evaluated while thisASServer still holds the cached
                        // object, so the database row is matched by the cached server name. The
                        // result replaces the cached object, or is null if no row matches.
                        // SingleOrDefault above throws if more than one row is Pending.
                        thisASServer = context.AsServers.FirstOrDefault(q => q.Servername == thisASServer.Servername);
                        // A return here only leaves the lambda, so the flag tells the code after
                        // the transaction to stop. A missing server row or no pending update ends
                        // the run without logging.
                        if (thisASServer is null || asAutoUpdate is null)
                        {
                            functionAlreadyAborted = true;
                            return;
                        }
                    });

                    // Checked before the abort flag, so a failed transaction is logged as an error
                    // instead of being treated as nothing to do.
                    if (transactionResult.HasError)
                    {
                        Logger.LogSection(LogSection.AutoUpdate, LogLevel.Error, $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | ServiceResult HasError: {transactionResult.ErrorMessage}");
                        return;
                    }

                    // The flag is set only when the server row or the pending update is missing,
                    // so past this point both are non-null.
                    if(functionAlreadyAborted)
                    {
                        return;
                    }

                    //Calculate status
                    _asServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(thisASServer.Servername, asAutoUpdate, AutoUpdateStatus.PINNED_SUCCESS);

                    //Normal or full install needed
                    if (asAutoUpdate.Severity == (int)UpdateSeverity.Normal || (thisASServer.AutoUpdateType & (AutoUpdateType.Normal | AutoUpdateType.FullInstall)) == (AutoUpdateType.Normal | AutoUpdateType.FullInstall))
                    {
                        //Check if time fits when normal update needed
                        if(!IsInPendingUpdateInstallationWindow(thisASServer, databaseNow, asAutoUpdate.Severity))
                        {
                            // Reached when the install condition holds but the current time is
                            // outside the window. The run ends with PINNED_SUCCESS already saved,
                            // and the check repeats on the next cycle.
                            return;
                        }

                        //Trigger auto update
                        try
                        {
                            //Extract pending update to the local folder
                            if(_autoUpdateJobManager.ExtractPendingUpdateSuccessful(nameof(CheckForPendingUpdateJob), asAutoUpdate, thisASServer))
                            {
                                //Update config
                                var dictionary = new System.Collections.Generic.Dictionary<string, object>
                                {
                                    { nameof(AsServer.AutoUpdateTriggered), true },
                                    { nameof(AsServer.AutoUpdateFeedbackMessage), string.Empty }
                                };
                                // Marks this server as triggered and clears the feedback message
                                // in one update through the open context, before the status is set
                                // and the service restarted.
                                _asServerRepository.UpdateMultipleConfigProperties(thisASServer, dictionary, manager.Context);

                                //Set up status
                                _asServerAutoUpdateManager.UpdateAndSaveAutoUpdateForServer(thisASServer.Servername, asAutoUpdate, AutoUpdateStatus.STARTING_SUCCESS);

                                //Restart the As
                                _autoUpdateJobManager.RestartService(nameof(CheckForPendingUpdateJob));
                            }
                            else
                            {
                                // A failed extraction resets no flags here; the pending row stays
                                // and the next cycle tries again.
                                Logger.LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | Could not extract pending update, update will be re-attempted in {AutoUpdateSettings.AutoUpdateCheckPendingUpdateCycleInMinutes} minutes...");
                            }
                        }
                        catch (ObjectNullException ex)
                        {
                            // The ObjectNullException path logs, writes an error entry and resets
                            // the server flags. Unlike the generic catch below, it keeps the
                            // version.
                            var message = $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | Exception occurs trying to execute an AutoUpdate with version {asAutoUpdate.VersionInternal}: {ex.GetInnermostExceptionMessage()}";
                            Logger.Error(message, ex);

                            _autoUpdateJobManager.CreateAndSaveAutoUpdateErrorEntry(asAutoUpdate, thisASServer.Version, message);
                            _autoUpdateJobManager.ResetAsServerFlags(thisASServer, manager.Context, true);
                        }
                        catch (Exception ex)
                        {
                            // Any other failure also sets a feedback message for the user and
                            // deletes the pending version through the repository before the flags
                            // are reset.
                            var message = $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | Exception occurs trying to execute an AutoUpdate with version {asAutoUpdate.VersionInternal}: {ex.GetInnermostExceptionMessage()}";
                            Logger.Error(message, ex);

                            _asServerRepository.UpdateAutoUpdateFeedbackMessage(thisASServer, "An error occured during extracting pending update, please contact Ralvorix Support.");
                            _autoUpdateJobManager.CreateAndSaveAutoUpdateErrorEntry(asAutoUpdate, thisASServer.Version, message);
                            _autoUpdateRepository.DeleteVersion(asAutoUpdate.VersionInternal);
                            _autoUpdateJobManager.ResetAsServerFlags(thisASServer, manager.Context, true);
                        }
                    }
                    //Pending update not needed
                    else
                    {
                        // Reached when the severity is not Normal and the server type lacks one of
                        // Normal or FullInstall. Example: type Normal alone, masked with
                        // Normal|FullInstall, gives Normal, which is not equal to
                        // Normal|FullInstall, so the update is not installed.
                        Logger.LogSection(LogSection.AutoUpdate, LogLevel.Verbose, $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | Pending updates are not scheduled to install and will not be triggered.");

                        //Update The as server
                        var dictionary = new System.Collections.Generic.Dictionary<string, object>
                        {
                            { nameof(AsServer.AutoUpdateTriggered), false },
                            { nameof(AsServer.AutoUpdateCheckTriggered), false },
                            { nameof(AsServer.TriggerAutoUpdateJobs), false },
                            { nameof(AsServer.AutoUpdateFeedbackMessage), string.Empty }
                        };
                        // Clears every trigger flag and the feedback message through the same
                        // context.
                        _asServerRepository.UpdateMultipleConfigProperties(thisASServer, dictionary, manager.Context);
                    }
                }
            }
            catch (Exception ex)
            {
                // This also catches anything thrown inside the inner catch blocks. The update and
                // the server version may be null here if the failure came before they were loaded.
                var message = $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | An error occurred while checking for pending updates to install: {ex.GetInnermostExceptionMessage()}";
                Logger.Error(message, ex);
                _autoUpdateJobManager.CreateAndSaveAutoUpdateErrorEntry(asAutoUpdate, thisASServer?.Version, message);
            }
        }

        /// <returns><c>True</c> if system time now is bewteen the Planned Update Installation TimeFrame, otherwise <c>False</c></returns>
        private bool IsInPendingUpdateInstallationWindow(AsServer asServer, DateTime dateTimeNow, UpdateSeverity updateSeverity)
        {
            // Without a configured start time there is no window, so installation is refused.
            if (asServer.AvailableUpdateInstallationTimeFrameStart is null)
            {
                Logger.LogSection(LogSection.AutoUpdate, LogLevel.Error, $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | {nameof(asServer.AvailableUpdateInstallationTimeFrameStart)} is not defined.");
                return false;
            }

            // Only the time of day of the stored start is used, placed on the date of dateTimeNow,
            // which here is database time.
            var latestInstallationStart = dateTimeNow.Date + asServer.AvailableUpdateInstallationTimeFrameStart.Value.TimeOfDay;
            // A missing end gives a one-hour window. Example: start 02:00 with no end gives end
            // 03:00; the check below then accepts times from 02:00 up to just before 02:50.
            var latestInstallationEnd = asServer.AvailableUpdateInstallationTimeFrameEnd is null ? latestInstallationStart.AddHours(1) : dateTimeNow.Date + asServer.AvailableUpdateInstallationTimeFrameEnd.Value.TimeOfDay;

            //Do not update if not within the installation timeframe or if the window is smaller than 10 minutes
            if (dateTimeNow >= latestInstallationStart && dateTimeNow < latestInstallationEnd.AddMinutes(-10))
            {
                Logger.LogSection(LogSection.AutoUpdate, LogLevel.Info, $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | {updateSeverity} update: The current time ({latestInstallationStart.TimeOfDay}-{latestInstallationEnd.TimeOfDay}) is not in the allowed auto update window ({dateTimeNow}, databasetime: {_dateTimeService.GetServiceDateTime()}). The pending update is scheduled to install and is being triggered.");
                // The upper bound is the end minus ten minutes, so a run starts only with at least
                // ten minutes left in the window. A window of ten minutes or less never passes.
                return true;
            }
            Logger.LogSection(LogSection.AutoUpdate, LogLevel.Debug, $"AutoUpdates - {nameof(CheckForPendingUpdateJob)} Execute | The current time is not in the allowed auto update window. Please try again later done.");
            // Times before the start and times in the last ten minutes of the window both end
            // here.
            return false;
        }
    }
}
