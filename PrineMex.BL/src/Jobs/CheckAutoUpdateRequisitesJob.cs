/*
 * Periodically runs the auto-update prerequisite checks through the auto-update job manager.
 * Execute does nothing while automatic updates are not allowed. It warns and stops when no fetcher
 * server is found. Otherwise it passes that server to the manager, together with a flag telling
 * whether more than six hours have passed since the previous run.
 */
using PrineMex.BL.AutoUpdater;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.BL.Jobs
{
    public class CheckAutoUpdateRequisitesJob : JobDefinition
    {
        private readonly IDateTimeService _dateTimeService;
        private readonly IAsServerRepository _asServerRepository;
        private readonly IAutoUpdateJobManager _autoUpdateJobManager;
        /// <summary>
        /// Starting at MinValue makes the first run's elapsed time huge, so that run always passes
        /// true.
        /// </summary>
        private DateTime _lastRun = DateTime.MinValue;

        public CheckAutoUpdateRequisitesJob(IDateTimeService dateTimeService, IAsServerRepository asServerRepository, IAutoUpdateJobManager autoUpdateJobManager)
            : base(TimeSpan.FromHours(AutoUpdateSettings.AutoUpdateRequisitesJobCycleInHours))
        {
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
            _autoUpdateJobManager = autoUpdateJobManager ?? throw new ArgumentNullException(nameof(autoUpdateJobManager));

            InitialDelay = TimeSpan.FromMinutes(1);
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!_autoUpdateJobManager.AreAutomaticUpdatesAllowed())
            {
                return;
            }

            var autoUpdateFetcherServer = _autoUpdateJobManager.GetAutoUpdateFetcherServer();
            if (autoUpdateFetcherServer == null)
            {
                Logger.LogSection(LogSection.AutoUpdating, LogLevel.Warn, "An auto updater fetcher server has not been found for this organisation", LoggingType.UIandLog);
                return;
            }

            // True when more than six hours have passed since the last completed check. For
            // example, with a 2-hour cycle this is true on the first run, then on every fourth
            // run, because at 6 hours the value is not yet greater than 6.
            bool isHourlyChecked = (_dateTimeService.GetUtcDateTime() - _lastRun).TotalHours > 6;
            _autoUpdateJobManager.AutoUpdatePrerequisiteChecksSucceeded(autoUpdateFetcherServer, isHourlyChecked, false);

            // Only updated after the check call returns. If that call throws, the next run
            // measures elapsed time from the earlier timestamp.
            _lastRun = _dateTimeService.GetUtcDateTime();
        }
    }
}
