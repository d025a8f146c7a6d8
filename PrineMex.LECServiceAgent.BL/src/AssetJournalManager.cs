/*
 * Unlinks this installation from the cloud platform and then clears the local asset-journal setup.
 * A removal request goes through the enterprise service agent with retries. If that request fails
 * while the configuration's token is still valid, the failed result is returned and no local
 * teardown runs. Otherwise the code drops the change-tracking triggers, change tracking and cloud
 * ids. It then removes the stored configuration, the remote configuration, catalog software and
 * job statuses, plus cloud encryption when the toggle is on. It then cleans any backup named in
 * the previous full-sync status and turns off the push, agent and scanning-queue flags. Each
 * status or feedback write is persisted and followed by a refresh of the cloud-config cache item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Recognition;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Extensions;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.Utilities;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Newtonsoft.Json;

namespace PrineMex.LECServiceAgent.BL
{
    /// <summary>
    /// Keeps no per-call state beyond the two flags below; all database, cloud and cache work goes
    /// through the injected dependencies.
    /// </summary>
    public class AssetJournalManager : LecBaseManager, IAssetJournalManager, IJobManager
    {
        /// <summary>
        /// Backing field for IsPushToCloudEnabled; this class only ever sets it to false, at the
        /// end of a completed removal.
        /// </summary>
        private bool _isPushToCloudEnabled;

        /// <summary>
        /// Backing field for IsJobExecuted; nothing in this class reads or writes it apart from the
        /// property.
        /// </summary>
        private bool _isJobExecuted;

        private readonly IDbContextFactory _dbContextFactory;

        private readonly IEnterpriseServiceAgent _enterpriseServiceAgent;

        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;

        private readonly IAsServerRepository _asServerRepository;

        private readonly IDatabaseSqlServerManager _databaseSqlServerManager;

        private readonly IDB _db;

        private readonly IScanConfig _scanConfig;

        private readonly IDateTimeService _dateTimeService;

        private readonly IScanningQueueStatusManager _scanningQueueStatusManager;

        private readonly ILecAuthenticationManager _lecAuthenticationManager;

        private readonly ICloudApiManager _cloudApiManager;

        private readonly ICloudConfigurationManager _cloudConfigurationManager;

        private readonly ICatalogSoftwareRepository _catalogSoftwareRepository;

        private readonly ISystemUpdateRepository _systemUpdateRepository;

        private readonly ICloudJobStatusManager _cloudJobStatusManager;

        private readonly ICloudEncryptionManager _cloudEncryptionManager;
        
        private readonly IMultiregionManager _multiregionManager;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming that
        /// parameter, so a partly wired manager cannot be built.
        /// </summary>
        public AssetJournalManager(
            IDbContextFactory dbContextFactory,
            IEnterpriseServiceAgent enterpriseServiceAgent,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IAsServerRepository asServerRepository,
            IDatabaseSqlServerManager databaseSqlServerManager,
            IDB db,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            IScanningQueueStatusManager scanningQueueStatusManager,
            ILecAuthenticationManager lecAuthenticationManager,
            ICloudApiManager cloudApiManager,
            ISystemUpdateRepository systemUpdateRepository,
            ICloudConfigurationManager cloudConfigurationManager,
            ICatalogSoftwareRepository catalogSoftwareRepository,
            ICloudJobStatusManager cloudJobStatusManager,
            ICloudEncryptionManager cloudEncryptionManager,
            IMultiregionManager multiregionManager)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));

            _enterpriseServiceAgent =
                enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));

            _cloudConfigurationRepository = cloudConfigurationRepository ??
                                            throw new ArgumentNullException(nameof(cloudConfigurationRepository));

            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));

            _databaseSqlServerManager = databaseSqlServerManager ??
                                        throw new ArgumentNullException(nameof(databaseSqlServerManager));

            _db = db ?? throw new ArgumentNullException(nameof(db));

            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));

            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));

            _scanningQueueStatusManager = scanningQueueStatusManager ??
                                          throw new ArgumentNullException(nameof(scanningQueueStatusManager));

            _lecAuthenticationManager = lecAuthenticationManager ??
                                        throw new ArgumentNullException(nameof(lecAuthenticationManager));

            _cloudApiManager = cloudApiManager ?? throw new ArgumentNullException(nameof(cloudApiManager));

            _cloudConfigurationManager = cloudConfigurationManager ??
                                         throw new ArgumentNullException(nameof(cloudConfigurationManager));

            _catalogSoftwareRepository = catalogSoftwareRepository ??
                                         throw new ArgumentNullException(nameof(catalogSoftwareRepository));

            _systemUpdateRepository = systemUpdateRepository ??
                                      throw new ArgumentNullException(nameof(systemUpdateRepository));

            _cloudJobStatusManager = cloudJobStatusManager ??
                                     throw new ArgumentNullException(nameof(cloudJobStatusManager));

            _cloudEncryptionManager = cloudEncryptionManager ??
                                      throw new ArgumentNullException(nameof(cloudEncryptionManager));

            _multiregionManager = multiregionManager ??
                                     throw new ArgumentNullException(nameof(multiregionManager));
        }

        /// <summary>
        /// Outside callers can only read this; the setter is private and is used by the removal
        /// path.
        /// </summary>
        public bool IsPushToCloudEnabled
        {
            get => _isPushToCloudEnabled;
            private set => _isPushToCloudEnabled = value;
        }

        public bool IsJobExecuted
        {
            get => _isJobExecuted;
            set => _isJobExecuted = value;
        }

        /// <summary>
        /// Removes the named backup through the server manager, using the main database connection
        /// string. There is no catch here, so an exception propagates and stops the removal before
        /// the enable flags are cleared.
        /// </summary>
        private void CleanBackup(string s)
        {
            LoggerExtensions.Log($"Cleaning up the backup {s}.");
            _databaseSqlServerManager.CleanBackup(_db.ConnectionString, s);
            LoggerExtensions.Log($"Deployment center database backup {s} cleaned.");
        }

        /// <summary>
        /// Entry point without a track id or db context, and its result is discarded. Cloud data is
        /// removed only for the RemoveCloudConfigurationAndRemoveTheCollectedCloudData action; any
        /// other delete action unlinks and keeps the collected data.
        /// </summary>
        public void UnlinkInstallationAndRemoveCloudConfiguration(CloudConfiguration cloudConfig)
        {
            LoggerExtensions.Log("Processing the removal of cloud configuration.");

            var removeToggle = cloudConfig.CloudConfigurationDeleteAction
                    == CloudConfigurationDeleteAction.RemoveCloudConfigurationAndRemoveTheCollectedCloudData;
            RemoveCloudConfigurationFromCommand(cloudConfig, removeToggle);
        }

        /// <summary>
        /// Command variant: the caller gets the LecRequest back, and dbContext is used for the
        /// scanning-server lookup during the unlink.
        /// </summary>
        public LecRequest UnlinkInstallationAndRemoveCloudConfigurationFromCommand(CloudConfiguration cloudConfig,
            bool removeData, string trackId, IDbContext dbContext)
        {
            LoggerExtensions.Log("Processing the removal of cloud configuration.");
            return RemoveCloudConfigurationFromCommand(cloudConfig, removeData, trackId, dbContext);
        }

        /// <summary>
        /// Core removal: the remote unlink first, then the local teardown, then the flags. The
        /// request from the remote step is returned in every case, so a caller can see a remote
        /// failure even when local data was removed.
        /// </summary>
        private LecRequest RemoveCloudConfigurationFromCommand(CloudConfiguration cloudConfig, bool removeData,
            string trackId = null, IDbContext dbContext = null)
        {
            var requestResult = AttemptSendingRemovalRequest(
                cloudConfig,
                removeData,
                trackId,
                dbContext);

            // Worked cases: RequestResult false with a valid token (checked against database time)
            // returns at once and leaves everything local in place. RequestResult false with an
            // invalid token skips this return, so the teardown still runs and the false result is
            // returned afterwards.
            if (!requestResult.RequestResult && cloudConfig.IsValidToken(_dateTimeService.GetDatabaseDateTime()))
            {
                return requestResult;
            }

            // The database cleanup runs first because it needs the stored configuration that it
            // deletes.
            RemoveCloudConfigurationAndDropTriggersAndClearAssetJournal(cloudConfig);
            _cloudApiManager.RemoveRemoteConfiguration();
            _catalogSoftwareRepository.ClearAndResetCatalogSoftware(_db);
            _cloudJobStatusManager.RemoveAllJobStatus();

            // Encryption data is only removed when the credential-encryption feature toggle is on.
            if (FeatureTogglesProvider.IsCloudScanningCredentialEncryptionEnabled)
            {
                _cloudEncryptionManager.RemoveCloudEncryption();
            }

            // InitialPushPreviousStatus holds JSON for PreviousFullSyncStatus. A null or empty
            // value gives null, while malformed JSON throws from JsonConvert before the flags
            // below are cleared.
            var previousStatus = string.IsNullOrEmpty(cloudConfig.InitialPushPreviousStatus) ? null :
                JsonConvert.DeserializeObject<PreviousFullSyncStatus>(cloudConfig.InitialPushPreviousStatus);

            // The backup is cleaned only when a status was found and it names a non-empty backup
            // database.
            if (!string.IsNullOrEmpty(previousStatus?.BackupDatabase))
            {
                CleanBackup(previousStatus.BackupDatabase);
            }

            // disable agent for pushes
            IsPushToCloudEnabled = false;
            // These flags are cleared last, so if any earlier step throws they keep their previous
            // values.
            IsEnabled = false;
            _scanningQueueStatusManager.IsEnabled = false;

            return requestResult;
        }

        /// <summary>
        /// One connection serves the three database steps and the context. Each step catches its
        /// own exceptions so the next one still runs, but RemoveAndSave is not wrapped, so a
        /// failure there propagates.
        /// </summary>
        public void RemoveCloudConfigurationAndDropTriggersAndClearAssetJournal(CloudConfiguration cloudConfig)
        {
            // The using block disposes the connection after the context, once the configuration
            // row is removed.
            using (var connection = _db.NewDbConnection())
            {
                DropTriggers(connection);
                ClearChangeTracking(connection);
                DeleteCloudIds(connection);
                // The agent is disabled before the configuration row is removed, not only at the
                // end of the command path.
                IsEnabled = false;

                // The context is built on the same connection that the trigger and tracking steps
                // used.
                using (var dbContext = _dbContextFactory.Create(connection))
                {
                    LoggerExtensions.Log("Start removing the configuration for the asset journal on Cloud.");
                    _cloudConfigurationRepository.RemoveAndSave(cloudConfig, dbContext);

                    // Refreshes the cloud-config cache item so that cached readers pick up the
                    // removal.
                    _systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.CloudConfig);
                }
            }
        }

        /// <summary>
        /// Opens the shared connection itself, then drops the change-tracking triggers. A failure
        /// is only logged at Information level and is not rethrown.
        /// </summary>
        private void DropTriggers(IDbConnection connection)
        {
            _db.OpenConn(connection);
            try
            {
                _databaseSqlServerManager.DropChangeTrackingTriggers(connection);
            }
            catch (Exception e)
            {
                LoggerExtensions.Log($"Dropping the change tracking triggers failed: {e.Message}Error during remove, removing locally.", null, LogLevel.Information);
                // catch everything in case of problem, we just want to continue the process
            }
        }

        /// <summary>
        /// Same pattern as DropTriggers, applied to clearing change tracking: open the connection,
        /// call the server manager, and log and swallow any exception.
        /// </summary>
        private void ClearChangeTracking(IDbConnection connection)
        {
            _db.OpenConn(connection);
            try
            {
                _databaseSqlServerManager.ClearChangeTracking(connection);
            }
            catch (Exception e)
            {
                LoggerExtensions.Log($"Clearing the change tracking failed: {e.Message}Error during remove, removing locally.", null, LogLevel.Information);
                // catch everything in case of problem, we just want to continue the process
            }
        }

        /// <summary>
        /// Same pattern as DropTriggers, applied to deleting cloud ids: open the connection, call
        /// the server manager, and log and swallow any exception.
        /// </summary>
        private void DeleteCloudIds(IDbConnection connection)
        {
            _db.OpenConn(connection);
            try
            {
                _databaseSqlServerManager.DeleteCloudIds(connection);
            }
            catch (Exception e)
            {
                LoggerExtensions.Log($"Deleting the cloud ids failed: {e.Message}Error during remove, removing locally.", null, LogLevel.Information);
                // catch everything in case of problem, we just want to continue the process
            }
        }

        /// <summary>
        /// Runs the unlink through RetryHelper using the retry count and pause from LecSettings.
        /// The operation name is passed for use by the helper.
        /// </summary>
        private LecRequest AttemptSendingRemovalRequest(
            CloudConfiguration cloudConfig,
            bool removeData,
            string trackId,
            IDbContext dbContext)
        {
            var lecRequest = RetryHelper.RetryGraphQlOperationCallOnFalseAndError(
                LecSettings.LecNumberOfRetriesWhenAuthenticationFails,
                TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues),
                () => UnlinkInstallationFromCommand(cloudConfig, removeData, trackId, dbContext), nameof(UnlinkInstallationFromCommand));
            return lecRequest;
        }

        /// <summary>
        /// Produces one attempt's result. Missing credentials or an unknown scanning server fail
        /// with no remote call. A remote success, InstallationNotFound or
        /// InstallationLinkedToMultipleAccounts counts as success. Every other outcome, including
        /// an exception, returns ErrorCode.Failed.
        /// </summary>
        private LecRequest UnlinkInstallationFromCommand(CloudConfiguration cloudConfig, bool removeData,
            string trackId, IDbContext dbContext)
        {
            var lecRequest = new LecRequest();
            // A null configuration, a null ClientKey or InstallKey, or a blank ClientId or
            // ClientSecret fails here before any lookup or network call.
            if (cloudConfig?.ClientKey == null || cloudConfig.InstallKey == null ||
                string.IsNullOrWhiteSpace(cloudConfig.ClientId) || string.IsNullOrWhiteSpace(cloudConfig.ClientSecret))
            {
                lecRequest.RequestResult = false;
                lecRequest.ErrorMessages.Add("Cloud unlink failed: No authentication credentials provided.");
                lecRequest.ErrorCode = ErrorCode.Failed;
                return lecRequest;
            }

            try
            {
                // The configured scanning server must exist in the server repository. Both sides
                // are lowercased before comparing, so a case difference still matches.
                var servername = cloudConfig.ScanningServerName?.ToLowerInvariant();
                if (_asServerRepository.FirstOrDefault(s => s.Servername!.ToLower() == servername, dbContext) == null)
                {
                    var errorMessage =
                        $"The Cloud Scanning server is invalid. Please ensure this server is selected as server for the {Constants.CloudPlatform}.";
                    LoggerExtensions.Log(errorMessage);
                    // Status is set before SetTheStatus because that method writes
                    // cloudConfig.Status into the update.
                    cloudConfig.Status = CloudConfigurationStatus.CloudConfigurationFailed;
                    SetTheStatus(cloudConfig, errorMessage, true);

                    lecRequest.RequestResult = false;
                    lecRequest.ErrorMessages.Add(errorMessage);
                    lecRequest.ErrorCode = ErrorCode.Failed;
                    return lecRequest;
                }

                var logMessage = removeData ? "with" : "without";
                LoggerExtensions.Log(
                    $"Linked installation removal started for the {Constants.CloudPlatformSiteAndParticularNoun} {logMessage} removing data on {Constants.CloudPlatform} is started");

                // A GraphQL client is created for each attempt from the multiregion edge URL and
                // disposed when the try block exits.
                using var graphQlClient = _enterpriseServiceAgent.CreateClient(_multiregionManager.GetConfig().EdgeGraphQLUrl!, _scanConfig);
                var unlinkTheInstallationData =
                    _enterpriseServiceAgent.UnlinkInstallation(graphQlClient, cloudConfig,
                        removeData, trackId);

                // On success only the feedback message is updated; Status is left as it was.
                if (unlinkTheInstallationData.RequestResult)
                {
                    SetTheFeedbackMessage(cloudConfig,
                        $"Linked installation removed for the {Constants.CloudPlatformSiteAndParticularNoun}.",
                        true);
                    lecRequest.RequestResult = true;
                    return lecRequest;
                }

                // An expired token triggers an M2M token refresh, then falls through to the
                // generic failure result below.
                if (!unlinkTheInstallationData.RequestResult &&
                    unlinkTheInstallationData.ErrorCode == ErrorCode.TokenNotValidAnyMore)
                {
                    _lecAuthenticationManager.ProcessM2MToken(cloudConfig);
                }

                // No installation to unlink is treated as success, and its error code is kept so
                // the caller can tell it apart from a real unlink.
                if (!unlinkTheInstallationData.RequestResult &&
                    unlinkTheInstallationData.ErrorCode == ErrorCode.InstallationNotFound)
                {
                    SetTheFeedbackMessage(cloudConfig,
                        $"The linked installation was not found for the {Constants.CloudPlatformSiteAndParticularNoun}.",
                        true);
                    lecRequest.RequestResult = true;
                    lecRequest.ErrorCode = unlinkTheInstallationData.ErrorCode;
                    return lecRequest;
                }

                // Multiple linked accounts are also treated as success, and the service's error
                // code is passed through.
                if (!unlinkTheInstallationData.RequestResult &&
                    unlinkTheInstallationData.ErrorCode == ErrorCode.InstallationLinkedToMultipleAccounts)
                {
                    SetTheFeedbackMessage(cloudConfig,
                        $"We could not find this particular account, scanning server configuration we removed for the {Constants.CloudPlatformSiteAndParticularNoun}.",
                        true);
                    lecRequest.RequestResult = true;
                    lecRequest.ErrorCode = unlinkTheInstallationData.ErrorCode;
                    return lecRequest;
                }

                // Service errors are logged joined with "/", e.g. ["a","b"] becomes "a/b".
                if (unlinkTheInstallationData.ErrorMessages.Any())
                {
                    LoggerExtensions.Log("Linked installation removal errors: " + string.Join("/", unlinkTheInstallationData.ErrorMessages));
                }

                // failed to remove the remote installation
                var message = $"Linked installation removal failed of the {Constants.CloudPlatformSiteAndParticularNoun}.";
                // The generic failure marks the configuration failed and replaces the request's
                // message list with the service's own list.
                cloudConfig.Status = CloudConfigurationStatus.CloudConfigurationFailed;
                SetTheStatus(cloudConfig, message, true);
                lecRequest.RequestResult = false;
                lecRequest.ErrorMessages = unlinkTheInstallationData.ErrorMessages;
                lecRequest.ErrorCode = ErrorCode.Failed;
            }
            catch (Exception e)
            {
                // unable to unlink installation
                var message =
                    $"Linked installation removal unexpectedly failed for the {Constants.CloudPlatform}";
                // The exception path writes a status message but does not change
                // cloudConfig.Status first, so the current status is written back unchanged.
                LoggerExtensions.Log($"{message} with exception {e.Message}.", null, LogLevel.Information);
                SetTheStatus(cloudConfig, message, true);
                lecRequest.RequestResult = false;
                lecRequest.ErrorMessages.Add($"{message} with exception {e.Message}.");
                lecRequest.ErrorCode = ErrorCode.Failed;
            }

            return lecRequest;
        }

        /// <summary>
        /// Sets the message in memory, persists it without a context, then refreshes the
        /// cloud-config cache item.
        /// </summary>
        private void SetTheFeedbackMessage(CloudConfiguration cloudConfig, string message, bool doesLog)
        {
            if (doesLog)
            {
                LoggerExtensions.Log(message);
            }

            cloudConfig.FeedbackMessage = message;
            _cloudConfigurationRepository.UpdateFeedbackMessage(cloudConfig, message, null);
            _systemUpdateRepository.UpdateCacheItems(null, SystemUpdate.CloudConfig);
        }

        /// <summary>
        /// Writes Status, UpdateDate, InitialPushEndTime and FeedbackMessage in one update. The two
        /// timestamps come from separate database-time reads. The cache item is refreshed
        /// afterwards.
        /// </summary>
        private void SetTheStatus(CloudConfiguration cloudConfig, string message, bool doesLog)
        {
            if (doesLog)
            {
                LoggerExtensions.Log(message);
            }

            var kvPairsToUpdate = new Dictionary<string, object>
            {
                { "Status", cloudConfig.Status },
                { "UpdateDate", _dateTimeService.GetDatabaseDateTime() },
                { "InitialPushEndTime", _dateTimeService.GetDatabaseDateTime() },
                { "FeedbackMessage", message }
            };

            _cloudConfigurationManager.UpdateMultipleConfigProperties(cloudConfig, kvPairsToUpdate, null);
            _systemUpdateRepository.UpdateCacheItems(null, SystemUpdate.CloudConfig);
        }
    }
}
