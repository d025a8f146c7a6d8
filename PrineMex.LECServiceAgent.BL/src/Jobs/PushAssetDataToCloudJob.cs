/*
 * Pushes local asset data to the cloud on an interval taken from the cached cloud configuration's
 * JournalSyncInterval, or from LecSettings when that is missing. Each run needs a cloud config. It
 * first adopts any new interval, then normalizes new catalog software, then runs the regular sync
 * while forwarding the sync manager's status changes to ChangeStatus. Errors set the Error state
 * and are swallowed, and a 403 from a web call triggers a request for new dynamic credentials.
 */
using System;
using System.Net;
using PrineMex.IBL.CatalogSoftware;
using PrineMex.LECServiceAgent.Domain.CloudJobs;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    public class PushAssetDataToCloudJob : LecJob
    {
        private readonly IRegularSyncManager _regularSyncManager;
        private readonly ICloudApiManager _cloudApiManager;
        private readonly ICatalogSoftwareManager _catalogSoftwareManager;

        /// <summary>
        /// The new modifier hides the base member, so code that holds the job as a LecJob reads the
        /// base one, not this property.
        /// </summary>
        public new bool JobFirstTimeExecuted { get; set; } = true;

        protected override string ProcessName { get; } = nameof(PushAssetDataToCloudJob);

        public PushAssetDataToCloudJob(IRegularSyncManager regularSyncManager, PrineMex.BL.IScanConfig scanConfig,
            ICloudApiManager cloudApiManager,
            IDateTimeService dateTimeService,
            ILecAuthenticationManager lecAuthenticationManager, ICloudJobStatusManager cloudJobStatusManager,
            ICatalogSoftwareManager catalogSoftwareManager)
            : base(GetJourneySyncInterval(scanConfig), scanConfig, dateTimeService, lecAuthenticationManager,
                cloudJobStatusManager)
        {
            _regularSyncManager = regularSyncManager ?? throw new ArgumentNullException(nameof(regularSyncManager));
            _cloudApiManager = cloudApiManager ?? throw new ArgumentNullException(nameof(cloudApiManager));
            _catalogSoftwareManager = catalogSoftwareManager ?? throw new ArgumentNullException(nameof(catalogSoftwareManager));
            TriggerOnStartup = true;
        }

        /// <summary>
        /// Static because it runs inside the base constructor call. Example: a cached
        /// JournalSyncInterval of 600 gives 10 minutes, while a missing cache or missing value
        /// gives LecJournalSyncIntervalInSeconds.
        /// </summary>
        private static TimeSpan GetJourneySyncInterval(PrineMex.BL.IScanConfig scanConfig)
        {
            var cloudConfigurationFromCache = scanConfig.CloudConfigurationCache
                .CreateCloudConfigFromCache();
            if (cloudConfigurationFromCache == null || !cloudConfigurationFromCache.JournalSyncInterval.HasValue)
            {
                return TimeSpan.FromSeconds(LecSettings.LecJournalSyncIntervalInSeconds);
            }

            return TimeSpan.FromSeconds(
                (double)cloudConfigurationFromCache.JournalSyncInterval);
        }

        public override void ExecuteJob(JobExecutionResultEventArgs e)
        {
            var registeredProgressUpdate = false;

            try
            {
                if (CloudConfig == null)
                {
                    return;
                }

                Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Debug, "Checking if there is something to sync with the cloud...");

                // Runs before the sync, so a new interval is adopted even if the sync then fails.
                OnJobExecuted(CloudConfig, e);

                // Normalize any new CatalogSoftware entries (fallback for time-based transition or missed events)
                _catalogSoftwareManager.NormalizeNewSoftware().GetAwaiter().GetResult();

                // The flag is set right after subscribing, so the finally block removes only a
                // handler that was added; without the removal, each run would add one more
                // handler.
                _regularSyncManager.NotifyStatusChanged += StatusChangedEventHandler;
                registeredProgressUpdate = true;

                _regularSyncManager.Process(CloudConfig);
            }
            catch (Exception exception)
            {
                // if there is a cloud setup error, request new credentials
                var innermostException = exception.GetInnermostException();
                // This is an exact type match, so a subclass of WebException does not count. A
                // null Response leaves webResponse null and skips the credential request.
                if (innermostException.GetType() == typeof(WebException))
                {
                    var webResponse = (HttpWebResponse)((WebException)innermostException).Response;
                    if (webResponse?.StatusCode == HttpStatusCode.Forbidden)
                    {
                        _cloudApiManager.RequestNewDynamicCredentials(CloudConfig);
                    }
                }

                // The Error state and log apply to every exception; nothing is rethrown, and
                // ReturnStatus keeps whatever OnJobExecuted set.
                ChangeStatus(ProcessState.Error);
                Logger.LogSection(LogSection.CloudApi, LogLevel.Error, "An exception occurred in RegularSync : " + exception.GetInnermostExceptionMessage());
            }
            finally
            {
                if (registeredProgressUpdate)
                {
                    _regularSyncManager.NotifyStatusChanged -= StatusChangedEventHandler;
                }
            }
        }

        private void OnJobExecuted(PrineMex.Domain.Lec.CloudConfiguration? cloudConfiguration, JobExecutionResultEventArgs e)
        {
            if (cloudConfiguration != null && cloudConfiguration.JournalSyncInterval != null)
            {
                // Example: an Interval of 300s with a JournalSyncInterval of 600 gives
                // IntervalChanged and a 600s Interval, while equal values change nothing.
                if (TimeSpan.FromSeconds(cloudConfiguration.JournalSyncInterval.Value) != Interval)
                {
                    e.ReturnStatus = JobReturnStatus.IntervalChanged;
                    Interval = TimeSpan.FromSeconds(cloudConfiguration.JournalSyncInterval.Value);
                }
            }
        }

        private void StatusChangedEventHandler(object? sender, ProcessState e)
        {
            ChangeStatus(e);
        }
    }
}
