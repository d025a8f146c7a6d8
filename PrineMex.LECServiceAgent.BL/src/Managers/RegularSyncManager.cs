/*
 * Runs one regular sync pass against the cloud for a configured installation and reacts to the
 * progress events it raises. Process fetches and caches context policies, turns them into a
 * per-context send interval map, and blocks on the sync service with a status reporter whose three
 * events are routed to private handlers. The "next" handler writes sync figures into the cloud
 * configuration and raises NotifyStatusChanged. The "completed" handler logs a summary, can append
 * counts to a per-install statistics JSON file, and raises or clears a sync-speed notification.
 * The "error" handler can request new credentials, then logs and reports an error state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.LocalInstallationNotifications;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.BL.Factories;
using PrineMex.LECServiceAgent.BL.StatusReporters;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.CloudJobs;
using PrineMex.LECServiceAgent.Domain.Dto.Policies;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Extensions;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.Logging;
using PrineMex.Syncer;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.RegularSync;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.IO;
using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.BL.Managers
{
    /// <summary>
    /// Holds the policy cache between calls, so one instance keeps its fetched policies across
    /// repeated Process calls until ResetPolicies is called.
    /// </summary>
    public class RegularSyncManager : IRegularSyncManager
    {
        private readonly ISyncConfigurationFactory _syncConfigurationFactory;
        private readonly IDateTimeService _dateTimeService;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly ILocalInstallationNotificationManager _localInstallationNotificationManager;
        private readonly ILocalInstallationNotifications _localInstallationNotifications;
        private readonly ISystemUpdateRepository _systemUpdateRepository;
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
        private readonly IRegularSyncService _regularSyncService;
        private readonly ICloudApiManager _cloudApiManager;
        private readonly IEnterpriseServiceAgent _enterpriseServiceAgent;
        private readonly IGrpcChannelFactory _grpcChannelFactory;
        private readonly IScanConfig _scanConfig;
        private readonly IMultiregionManager _multiregionManager;
        /// <summary>
        /// Policy cache: null before the first fetch, an empty list after ResetPolicies, and either
        /// state makes the next Process fetch again.
        /// </summary>
        private IEnumerable<ContextPoliciesDto> policiesDto;
        /// <summary>
        /// Raised with Completed or Idle after each progress step and with Error when the sync
        /// reports a failure.
        /// </summary>
        public event EventHandler<ProcessState> NotifyStatusChanged;
        public RegularSyncManager(ISyncConfigurationFactory syncConfigurationFactory, IDateTimeService dateTimeService, IDbContextFactory dbContextFactory,
            ILocalInstallationNotificationManager localInstallationNotificationManager, ILocalInstallationNotifications localInstallationNotifications,
            ISystemUpdateRepository systemUpdateRepository, ICloudConfigurationRepository cloudConfigurationRepository, IRegularSyncService regularSyncService,
            ICloudApiManager cloudApiManager, IEnterpriseServiceAgent enterpriseServiceAgent, IGrpcChannelFactory grpcChannelFactory, IScanConfig scanConfig,
            IMultiregionManager multiregionManager)
        {
            // Every dependency is mandatory; the exception carries the field name rather than the
            // parameter name.
            _syncConfigurationFactory = syncConfigurationFactory ?? throw new ArgumentNullException(nameof(_syncConfigurationFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(_dateTimeService));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(_dbContextFactory));
            _localInstallationNotificationManager = localInstallationNotificationManager ?? throw new ArgumentNullException(nameof(_localInstallationNotificationManager));
            _localInstallationNotifications = localInstallationNotifications ?? throw new ArgumentNullException(nameof(_localInstallationNotifications));
            _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(_systemUpdateRepository));
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(_cloudConfigurationRepository));
            _regularSyncService = regularSyncService ?? throw new ArgumentNullException(nameof(_regularSyncService));
            _cloudApiManager = cloudApiManager ?? throw new ArgumentNullException(nameof(_cloudApiManager));
            _enterpriseServiceAgent = enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(_enterpriseServiceAgent));
            _grpcChannelFactory = grpcChannelFactory ?? throw new ArgumentNullException(nameof(_grpcChannelFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(_scanConfig));
            _multiregionManager = multiregionManager ?? throw new ArgumentNullException(nameof(_multiregionManager));
        }

        /// <summary>
        /// Runs synchronously: it returns only after the sync task finishes, and the reporter
        /// handlers run during that wait.
        /// </summary>
        public void Process(CloudConfiguration cloudConfiguration)
        {
            // Without an install key and a client key there is nothing to sync, so the call ends
            // quietly with no event raised.
            if (cloudConfiguration?.InstallKey == null ||
                !cloudConfiguration.ClientKey.HasValue)
                return;

            // Policies are fetched only when the cache is missing or empty, so a successful fetch
            // is reused by later passes.
            if (policiesDto == null || !policiesDto.Any())
            {
                var policyResponse = _enterpriseServiceAgent.GetPolicies(_multiregionManager.GetConfig().EdgeGraphQLUrl, cloudConfiguration, _scanConfig);

                // A failed fetch aborts the pass before any sync starts, and the cache keeps its
                // previous state, so the next call tries again.
                if (policyResponse.ErrorCode != ErrorCode.NoError)
                    throw new HttpRequestException(policyResponse.ErrorMessages.FirstOrDefault());

                policiesDto = policyResponse.ContextPolicies;
            }

            var syncConfiguration = _syncConfigurationFactory.GetSyncConfiguration(cloudConfiguration);

            // Needs policiesDto to be filled, which the block above ensures.
            var config = GetUpdateSyncConfiguration();

            var statusReporter = new RegularSyncStatusReporter(cloudConfiguration, config);
            statusReporter.CompletedReached += StatusReporter_CompletedReached;
            statusReporter.ErrorReached += StatusReporter_ErrorReached;
            statusReporter.NextReached += StatusReporter_NextReached;

            // The handlers are attached before the sync starts so that no report is missed, and
            // detached once it returns.
            _regularSyncService.StartRegularSync(syncConfiguration, config, statusReporter, _grpcChannelFactory.GetChannel()).GetAwaiter().GetResult();

            statusReporter.CompletedReached -= StatusReporter_CompletedReached;
            statusReporter.ErrorReached -= StatusReporter_ErrorReached;
            statusReporter.NextReached -= StatusReporter_NextReached;
        }

        /// <summary>
        /// Only a cache that was fetched at least once is replaced; the empty list then forces a
        /// fresh fetch on the next Process.
        /// </summary>
        public void ResetPolicies()
        {
            if (policiesDto == null)
                return;

            policiesDto = new List<ContextPoliciesDto>();
        }

        private void StatusReporter_CompletedReached(object sender, RegularReportArgs e)
        {
            var amountOfUpdatedEntities = e.RegularSyncInfo?.TotalEntitiesUpdated;

            // Both null and zero counts take the "no updates needed" wording.
            LoggerExtensions.Log(amountOfUpdatedEntities is not 0 and not null
                ? $"Update completed, {amountOfUpdatedEntities} updates from {Constants.CloudAbbreviation}"
                : $"Update completed, no updates needed from {Constants.CloudAbbreviation}", logSection: LogSection.Sa);

            if (LecSettings.LogLecStatistics)
            {
                // A failure writing statistics is logged and swallowed so it cannot stop the
                // notification handling below.
                try
                {
                    ProcessNewStatLog(e.CloudConfiguration.InstallKey.Value, e.RegularSyncInfo);
                }
                catch (Exception exception)
                {
                    LoggerExtensions.Log($"Unable to write {Constants.CloudAbbreviation} AdpSync stat logging.", exception, LogLevel.Error, LogSection.Sa, true);
                }
            }

            using IDbContext dbContext =
                _dbContextFactory.Create();

            // The largest send interval across every policy of every context; it stays null when
            // no policies are cached, which skips the speed check.
            int? maxDataRetentionOverridePolicy = null;

            if (policiesDto != null && policiesDto.Any())
                maxDataRetentionOverridePolicy = policiesDto
                    .SelectMany(x => x.Policies)
                    .Select(x => x.SendEachTimeInMinutes)
                    .Max();

            // The speed check runs only while no sync-error notification is present.
            var notificationExists = _localInstallationNotificationManager.GetLocalInstallationNotification(_localInstallationNotifications.AdpSyncInError, dbContext) != null;
            if (notificationExists == false && e.CloudConfiguration != null && maxDataRetentionOverridePolicy.HasValue)
            {
                var syncTime = e.CloudConfiguration.LastSyncedDateTime;

                // Example: a largest interval of 60 minutes and a service time of 12:00 on day D
                // give a limit of 11:00 on day D-1; a last sync at 10:30 on day D-1 raises the
                // speed notification.
                var maxRetentionTimeInMinutesIncludingDataRetentionOverride = _dateTimeService.GetServiceDate().AddMinutes(-maxDataRetentionOverridePolicy.Value);
                var dayLimitBeforeNotification =
                    maxRetentionTimeInMinutesIncludingDataRetentionOverride.AddDays(-1);

                if (syncTime is not null && syncTime < dayLimitBeforeNotification)
                {
                    _localInstallationNotificationManager.AddAndSaveNonExistingLocalInstallationNotification(
                        _localInstallationNotifications.AdpSyncSpeedIssue, dbContext);
                    // Returning here keeps the speed notification that was just added from being
                    // deleted below.
                    return;
                }
            }

            // Reached whenever the speed check did not fire, so the notification clears itself
            // once syncs catch up.
            _localInstallationNotificationManager.DeleteLocalInstallationNotification(_localInstallationNotifications.AdpSyncSpeedIssue, dbContext);
        }

        /// <summary>
        /// Keeps one cumulative JSON file per install key: each completed pass adds its per-entity
        /// insert, update and delete counts to the totals already stored.
        /// </summary>
        private void ProcessNewStatLog(Guid installKey, RegularSyncInfo regularSyncInfo)
        {
            const string statisticsJsonFolderName = "lec_statistics";

            var statisticsFolder =
                FolderManager.SafelyCreateFolder(statisticsJsonFolderName, message => LoggerExtensions.Log(message, logSection: LogSection.Sa), string.Empty);

            // An empty folder path from the helper means it could not provide the folder, so no
            // statistics are written.
            if (string.IsNullOrWhiteSpace(statisticsFolder))
                return;

            var statisticsJsonFilePath = Path.Combine(statisticsFolder, $"{installKey}_LecStats.json");

            if (string.IsNullOrEmpty(statisticsJsonFilePath))
                return;

            LoggerExtensions.Log($"Started storing lec stat JSON for install key:{installKey} inside Program data folder {statisticsFolder}.",
                logSection: LogSection.Sa);

            // CreatedOn is set only for a new file; an existing file's contents replace this
            // object entirely.
            var stats = new LecSynchronizationStats { CreatedOn = _dateTimeService.GetDatabaseDateTime() };
            if (File.Exists(statisticsJsonFilePath))
                stats = JsonConvert.DeserializeObject<LecSynchronizationStats>(File.ReadAllText(statisticsJsonFilePath));

            foreach (var updatedEntity in regularSyncInfo.EntitiesUpdated)
            {
                // Entities are matched by name, so repeated passes add to the same entry instead
                // of adding new ones.
                var entityInfo = stats.EntityInfos.FirstOrDefault(info => info.Name == updatedEntity.EntityName);

                if (entityInfo != null)
                {
                    var entityInfoIndex = stats.EntityInfos.IndexOf(entityInfo);

                    stats.EntityInfos[entityInfoIndex] = AddValueToEntityInfo(entityInfo, updatedEntity);
                }
                else if (updatedEntity.EntityName == null)
                {
                    stats.Acknowledgement++;
                }
                else
                {
                    entityInfo = new LecSynchronizationStats.EntityInfo(){ Name = updatedEntity.EntityName };
                    stats.EntityInfos.Add(AddValueToEntityInfo(entityInfo, updatedEntity));
                }
            }
            stats.LastUpdated = _dateTimeService.GetDatabaseDateTime();

            // The whole file is rewritten with the merged totals.
            File.WriteAllText(statisticsJsonFilePath, JsonConvert.SerializeObject(stats, Formatting.Indented));
        }

        /// <summary>
        /// Adds the record's counts to the entry in place and returns the same instance.
        /// </summary>
        private LecSynchronizationStats.EntityInfo AddValueToEntityInfo(LecSynchronizationStats.EntityInfo entityInfo, RegularSyncRecord regularSyncRecord)
        {
            entityInfo.Insert += regularSyncRecord.Inserted;
            entityInfo.Update += regularSyncRecord.Updated;
            entityInfo.Delete += regularSyncRecord.Deleted;

            return entityInfo;
        }

        private void StatusReporter_NextReached(object sender, RegularReportArgs e)
        {
            HandleServerStatus(e.CloudConfiguration, e.RegularSyncInfo);
        }

        private void HandleServerStatus(CloudConfiguration cloudConfiguration, RegularSyncInfo regularSyncInfo)
        {
            // Null when EntitiesUpdated is null, which counts as no pending data; null names and
            // names ending in "_history" are ignored.
            var hasDataUpdated = regularSyncInfo.EntitiesUpdated?.Any(x => x.EntityName != null && !x.EntityName.EndsWith("_history"));
            var hasPendingData = hasDataUpdated == true;

            if (hasPendingData)
                NotifyStatusChanged?.Invoke(this, ProcessState.Completed);
            else
                NotifyStatusChanged?.Invoke(this, ProcessState.Idle);

            // StatusCode is set to Idle whatever state was reported above, and LastSyncedDateTime
            // is set to the current database time.
            var configValues = new Dictionary<string, object>
            {
                { "NumberOfFailedAttempts", cloudConfiguration.NumberOfFailedAttempts},
                { "LastSyncCompleted", regularSyncInfo.SyncedAt},
                { "StatusDataUpdates", regularSyncInfo.TotalEntitiesUpdated},
                { "StatusPendingChanges", regularSyncInfo.PendingChanges},
                { "FeedbackMessage", Constants.CloudFeedbackMessage},
                { "StatusCode", CloudConfigurationStatus.Idle},
                { "LastSyncedDateTime", _dateTimeService.GetDatabaseDateTime()}
            };

            using IDbContext dbContext = _dbContextFactory.Create();

            _cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfiguration, configValues, dbContext);

            // Runs after the configuration update, on the same context.
            _systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.UpdatePendingChanges);
        }

        private void StatusReporter_ErrorReached(object sender, RegularErrorReportArgs e)
        {
            // The innermost exception decides whether credentials are refreshed, since wrappers
            // around a WebException would otherwise hide its response.
            var innermostException = e.Error.GetInnermostException();

            // The exact-type comparison matches WebException itself but not types derived from it,
            // and only a 403 HTTP response qualifies.
            var isWebExceptionForbidden = innermostException.GetType() == typeof(WebException) && (innermostException as WebException)?.Response is HttpWebResponse httpWebResponse &&
                                          httpWebResponse.StatusCode == HttpStatusCode.Forbidden;

            if (isWebExceptionForbidden)
                _cloudApiManager.RequestNewDynamicCredentials(e.CloudConfiguration);

            LoggerExtensions.Log($"AdpSync completed with errors: {e.Error.GetInnermostExceptionMessage(string.Empty)} Check service logging for more details.",
                e.Error,
                LogLevel.Error,
                LogSection.Sa,
                true);

            // Raised after logging, so any listener reacting to the error state sees the log entry
            // already written.
            NotifyStatusChanged?.Invoke(this, ProcessState.Error);
        }

        /// <summary>
        /// Builds a map from each context to its policies' send intervals and types; ToDictionary
        /// throws if two contexts share a key, and each value is a lazy projection.
        /// </summary>
        private UpdateSyncConfiguration GetUpdateSyncConfiguration()
        {
            return new UpdateSyncConfiguration(policiesDto.ToDictionary(x => x.Context,
                x => x.Policies.Select(y => new PolicyConfig(y.SendEachTimeInMinutes, y.PolicyType))));
        }
    }
}
