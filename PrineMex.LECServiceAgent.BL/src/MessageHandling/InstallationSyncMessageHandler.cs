/*
 * Handles cloud-configuration messages for an installation: renaming it, deleting or unlinking it,
 * starting or retrying a migration of network discovery data, and a set of system actions.
 * HandleAction routes each action string to a policy reset, a resync, an unlink, or to
 * HandleUpgrade or HandleRetry, and the last two only run while the migrate-to-cloud toggle is on.
 * Most handlers open a database context over the connection they are given, read the current cloud
 * configuration or the migration records, save their changes and return a one-element list of
 * acknowledgements. Exceptions are caught and turned into failed acknowledgements instead of being
 * thrown. Delete and unlink both use UpdateLocalCloudConfigBasedOnMessage to mark the
 * configuration as deleting before it is removed. Retry falls back to HandleUpgrade when there is
 * no migration that has not failed.
 */
namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Domain;
    using Domain.Dto;
    using Interfaces.IBL.Factories;
    using Ralvorix.EF.Toolkit;
    using Ralvorix.FeatureToggles;
    using PrineMex.BL;
    using PrineMex.Domain.Enums;
    using PrineMex.Domain.Lec;
    using PrineMex.Domain.Lec.Enums;
    using PrineMex.IBL;
    using PrineMex.IDL;
    using PrineMex.IDL.Lec;
    using PrineMex.LECServiceAgent.Interfaces.IBL;
    using PrineMex.Logging;
    using PrineMex.LECServiceAgent.Utilities;

    using PrineMex.Utilities;
    using PrineMex.Utilities.Data;
    using PrineMex.Utilities.Jobs;
    using Utilities;


    using IAssetJournalManager = PrineMex.LECServiceAgent.Interfaces.IBL.IAssetJournalManager;
    using INetworkDiscoveryMigrationRepository = PrineMex.IDL.Lec.INetworkDiscoveryMigrationRepository;
    using INetworkDiscoveryMigrationHistoryRepository = PrineMex.IDL.Lec.INetworkDiscoveryMigrationHistoryRepository;
    using ErrorCode = PrineMex.LECServiceAgent.Domain.Enums.ErrorCode;
    using PrineMex.Syncer.Resync;
    using BL.Jobs;

    /// <summary>
    /// Opting out of CLS compliance means the compiler does not check this type's public members
    /// against CLS rules.
    /// </summary>
    [CLSCompliant(false)]
    public class InstallationSyncMessageHandler : MessageHandler<CloudConfiguration, CloudConfigDto>
    {
        private readonly IAssetJournalManager _assetJournalManager;
        private readonly ILecAuthenticationManager _lecAuthenticationManager;
        private readonly ICloudConfigurationManager _cloudConfigurationManager;
        private readonly IRegularSyncManager _regularSyncManager;
        private readonly IResyncService _resyncService;
        /// <summary>
        /// Migration rows are read by HandleUpgrade and HandleRetry, and this repository is also
        /// handed to the progress job that HandleUpgrade registers.
        /// </summary>
        private readonly INetworkDiscoveryMigrationRepository _networkDiscoveryMigrationRepository;
        private readonly INetworkDiscoveryMigrationHistoryRepository _networkDiscoveryMigrationHistoryRepository;
        /// <summary>
        /// Receives the migration progress job that HandleUpgrade builds and triggers while the
        /// migrate-to-cloud toggle is on.
        /// </summary>
        private readonly IJobRunner _jobRunner;
        private readonly ICloudJobStatusManager _cloudJobStatusManager;
        /// <summary>
        /// Used only for its connection string in HandleResync, so the resync runs on that
        /// connection string and not on the connection passed with the message.
        /// </summary>
        private readonly IDB _db;

        /// <summary>
        /// Shared services go to the base class, which exposes them as the DbContextFactory,
        /// SystemUpdateRepository, ScanConfig and similar properties used below. Every
        /// handler-specific dependency is null-checked here and throws ArgumentNullException, so a
        /// missing service fails when the handler is built rather than partway through a message.
        /// </summary>
        public InstallationSyncMessageHandler(
            ICloudConfigurationRepository cloudConfigurationRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IDateTimeService dateTimeService,
            IAssetJournalManager assetJournalManager,
            ILecAuthenticationManager lecAuthenticationManager,
            IRoundTripJobExecutorFactory jobExecutorFactory,
            ICloudConfigurationManager cloudConfigurationManager,
            IScanConfig scanConfig,
            ILogging logging,
            IRegularSyncManager regularSyncManager,
            IResyncService resyncService,
            INetworkDiscoveryMigrationRepository networkDiscoveryMigrationRepository,
            INetworkDiscoveryMigrationHistoryRepository networkDiscoveryMigrationHistoryRepository,
            IJobRunner jobRunner,
            ICloudJobStatusManager cloudJobStatusManager,
            IDB db)
            : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
            this._assetJournalManager = assetJournalManager ?? throw new ArgumentNullException(nameof(assetJournalManager));
            this._lecAuthenticationManager = lecAuthenticationManager ?? throw new ArgumentNullException(nameof(lecAuthenticationManager));
            this._cloudConfigurationManager = cloudConfigurationManager ?? throw new ArgumentNullException(nameof(cloudConfigurationManager));
            this._regularSyncManager = regularSyncManager ?? throw new ArgumentNullException(nameof(regularSyncManager));
            this._resyncService = resyncService ?? throw new ArgumentNullException(nameof(resyncService));
            this._networkDiscoveryMigrationRepository = networkDiscoveryMigrationRepository ?? throw new ArgumentNullException(nameof(networkDiscoveryMigrationRepository));
            this._networkDiscoveryMigrationHistoryRepository = networkDiscoveryMigrationHistoryRepository ?? throw new ArgumentNullException(nameof(networkDiscoveryMigrationHistoryRepository));
            this._jobRunner = jobRunner ?? throw new ArgumentNullException(nameof(jobRunner));
            this._cloudJobStatusManager = cloudJobStatusManager ?? throw new ArgumentNullException(nameof(cloudJobStatusManager));
            this._db = db ?? throw new ArgumentNullException(nameof(db));
        }

        /// <summary>
        /// Applies a new installation name and description. Every path returns one acknowledgement
        /// tagged InstallationRenamed, and success is false only when an exception reaches the
        /// catch.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleUpdate(CloudConfigDto param, IDbConnection dbConnection)
        {
            try
            {
                // The exception thrown here is caught below and becomes a failed acknowledgement.
                // Interpolating a null name yields an empty string, so null and "" produce the
                // same text.
                if (string.IsNullOrEmpty(param.InstallationName))
                {
                    throw new ArgumentException($"The installation name cannot be {param.InstallationName}.");
                }

                using (var dbContext = this.DbContextFactory.Create(dbConnection, memberName: nameof(this.HandleUpdate), sourceFilePath: typeof(InstallationSyncMessageHandler).FullName))
                {
                    // The configuration comes from the base class rather than from the context
                    // opened above, and that context is used only to save and to refresh the
                    // cache.
                    var existingLecConfig = this.GetCurrentCloudConfiguration();
                    // string.Equals(string) is ordinal and case-sensitive, so "Plant A" to "plant
                    // a" counts as a rename.
                    bool cloudInstallationNameChanged = !existingLecConfig.InstallationName.Equals(param.InstallationName);
                    // Both sides are coalesced to empty, so a description going from null to "" is
                    // not counted as a change.
                    bool cloudInstallationDescriptionChanged = !(existingLecConfig.InstallationDescription ?? string.Empty)
                        .Equals(param.InstallationDescription ?? string.Empty);
                    // Nothing changed, so a successful acknowledgement is returned without writing
                    // to the database or touching the cache.
                    if (!cloudInstallationNameChanged && !cloudInstallationDescriptionChanged)
                    {
                        return new List<LecMessageResult>
                               {
                                   this.CreateAcknowledgement(
                                       OnPremToLecMessageAction.InstallationRenamed,
                                       param,
                                       resultMessage: "The installation name and description did not change.")
                               };
                    }

                    // Both fields are overwritten even when only one of them differs. That is
                    // harmless because the unchanged one gets its current value back.
                    existingLecConfig.InstallationName = param.InstallationName;
                    existingLecConfig.InstallationDescription = param.InstallationDescription;
                    this.CloudConfigurationRepository.UpdateAndSave(existingLecConfig, dbContext);
                    // After the save, the cloud configuration cache item is updated through the
                    // same context, so readers of cached configuration see the new name.
                    this.SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.CloudConfiguration);
                    return new List<LecMessageResult> { this.CreateAcknowledgement(OnPremToLecMessageAction.InstallationRenamed, param, resultMessage: "The installation name and/or description has been updated.") };
                }
            }
            catch (Exception ex)
            {
                // The same failed acknowledgement shape covers both the empty-name validation and
                // any database error.
                return new List<LecMessageResult> { this.CreateAcknowledgement(OnPremToLecMessageAction.InstallationRenamed, param, success: false, exception: ex) };
            }
        }

        /// <summary>
        /// Marks the current configuration as deleting and then passes it to the asset journal
        /// manager's removal call. The result is successful only when a configuration exists; when
        /// none exists, a failed acknowledgement is returned whose text still reports the unlink.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleDelete(CloudConfigDto param, IDbConnection dbConnection)
        {
            try
            {
                using (var dbContext = this.DbContextFactory.Create(dbConnection, memberName: nameof(this.HandleDelete), sourceFilePath: typeof(InstallationSyncMessageHandler).FullName))
                {
                    var cloudConfiguration = this.GetCurrentCloudConfiguration();
                    if (cloudConfiguration != null)
                    {
                        // The local update runs first, so the saved record carries the delete
                        // action taken from RemoveData, the Deleting status and IsDeleted before
                        // the removal call receives the same object.
                        this.UpdateLocalCloudConfigBasedOnMessage(param, cloudConfiguration, dbContext);
                    }
                    if (cloudConfiguration != null)
                    {
                        this._assetJournalManager.RemoveCloudConfigurationAndDropTriggersAndClearAssetJournal(cloudConfiguration);

                        return new List<LecMessageResult>
                        {
                            this.CreateAcknowledgement(OnPremToLecMessageAction.InstallationDeleted,
                                param,
                                resultMessage: $"The installation has been unlinked from {Constants.CloudAbbreviation} and the configuration has been removed successfully.")
                        };
                    }
                    else
                    {
                        // detailError stays empty, so the message ends right after the
                        // abbreviation and its period.
                        var detailError = string.Empty;
                        return new List<LecMessageResult>
                        {
                            this.CreateAcknowledgement(OnPremToLecMessageAction.InstallationDeleted,
                                param,
                                success: false, resultMessage: $"The installation has been unlinked from {Constants.CloudAbbreviation}.{detailError}")
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                return new List<LecMessageResult> { this.CreateAcknowledgement(OnPremToLecMessageAction.InstallationDeleted, param, success: false, exception: ex) };
            }
        }

        /// <summary>
        /// Starts a network discovery migration. A linking token is required. When the toggle is
        /// on, the progress job is registered and triggered before the migration records are
        /// checked, so it runs even when a migration is already under way.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleUpgrade(CloudConfigDto param, IDbConnection dbConnection)
        {
            try
            {
                // A null or empty token throws before any job is added or record is written, and
                // the catch turns it into a failed acknowledgement.
                if (string.IsNullOrEmpty(param.LinkingToken))
                {
                    throw new ArgumentException("The linking token cannot be empty when migrating to cloud.");
                }

                if(FeatureTogglesProvider.IsMigrateToCloudEnabled)
                {
                    // A new job instance is built on each call from the base-class services and
                    // this handler's dependencies.
                    this._jobRunner.AddJob(new NetworkDiscoveryMigrationProgressJob(
                          this._networkDiscoveryMigrationRepository,
                          this._networkDiscoveryMigrationHistoryRepository,
                          this.DbContextFactory, this.DateTimeService,
                          this.ScanConfig, this._lecAuthenticationManager, this._cloudJobStatusManager,
                          this.JobExecutorFactory));
                    // The trigger is keyed by the job's type name, through nameof, rather than by
                    // the instance added above.
                    this._jobRunner.TriggerJob(nameof(NetworkDiscoveryMigrationProgressJob));
                }

                // This using declaration disposes the context when the method exits, including on
                // the early return and through the catch.
                using var dbContext = this.DbContextFactory.Create(dbConnection, memberName: nameof(this.HandleUpgrade), sourceFilePath: typeof(InstallationSyncMessageHandler).FullName);
                
                // Every migration row is loaded. A new migration may start only when there are
                // none, or when all of them are Completed or Failed. For example, statuses
                // [Completed, Failed] allow a start, and [Completed, PreparingMigration] do not.
                var existingNetworkDiscoveryMigrations = this._networkDiscoveryMigrationRepository.FindBy(_ => true, dbContext);
                var shouldStartMigration = !existingNetworkDiscoveryMigrations.Any() ||
                                            existingNetworkDiscoveryMigrations.All(_ => _.Status is Constants.Completed or Constants.Failed);
                // The same notification, HasStarted with PreparingMigration, is sent whether a new
                // migration is created or an existing one is reported.
                var notification = new LecMigrationNotification(Constants.HasStarted, Constants.PreparingMigration, default);
                if (!shouldStartMigration)
                {
                    // shouldStartMigration being false guarantees at least one unfinished row, so
                    // Last cannot throw. The last such row in repository order is reported and no
                    // new record is created.
                    var networkMigration = existingNetworkDiscoveryMigrations.Last(_ => _.Status is not (Constants.Completed or Constants.Failed));

                    return new List<LecMessageResult>
                           {
                               this.CreateAcknowledgement(
                                   OnPremToLecMessageAction.InstallationRenamed,
                                   param.CloudId,
                                   networkMigration.NetworkDiscoveryMigrationId.ToString(),
                                   resultMessage: notification.ToJson())
                           };
                }

                // The new migration starts with a fresh Guid, the linking token, this service's
                // version, the PreparingMigration status and a progress of 0.
                var networkDiscoveryMigration = new NetworkDiscoveryMigration
                                                {
                                                    NetworkDiscoveryMigrationId = Guid.NewGuid(),
                                                    CloudLinkingToken = param.LinkingToken,
                                                    OnPremVersion = this.ScanConfig.ServiceVersion,
                                                    Status = Constants.PreparingMigration,
                                                    Progress = 0
                                                };

                // The migration is saved before its first history entry (Started,
                // PreparingMigration, this server, progress 0), and both are written on the same
                // context.
                this._networkDiscoveryMigrationRepository.AddAndSave(networkDiscoveryMigration, dbContext);
                this._networkDiscoveryMigrationHistoryRepository.AddMigrationHistory(networkDiscoveryMigration.NetworkDiscoveryMigrationId, Constants.Started,
                    Constants.PreparingMigration, this.ScanConfig.ThisServer, networkDiscoveryMigration.Progress, dbContext);
                // The acknowledgement carries the new migration id as a string, alongside the
                // cloud id taken from the message.
                return new List<LecMessageResult>
                       {
                           this.CreateAcknowledgement(
                                   OnPremToLecMessageAction.InitiateMigrateNetworkDiscoveryData,
                                   param.CloudId,
                                   networkDiscoveryMigration.NetworkDiscoveryMigrationId.ToString(),
                                   resultMessage: notification.ToJson())
                       };
            }
            catch (Exception ex)
            {
                return new List<LecMessageResult> { this.CreateAcknowledgement(OnPremToLecMessageAction.InstallationRenamed, param, success: false, exception: ex) };
            }
        }

        /// <summary>
        /// Continues the latest migration that has not failed, or starts a new one through
        /// HandleUpgrade when there is none. If every history row for that migration was sent and
        /// is under the retry limit, the retry counts of the newest three rows are reset before a
        /// ContinueMigrateNetworkDiscoveryData acknowledgement is returned.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleRetry(CloudConfigDto param, IDbConnection dbConnection)
        {
            try
            {
                using var dbContext = this.DbContextFactory.Create(dbConnection,
                    memberName: nameof(this.HandleRetry), sourceFilePath: typeof(InstallationSyncMessageHandler).FullName);
                // Only Failed is excluded, so a Completed row can also be chosen. "Latest" means
                // the last row in the order the repository returns.
                var latestNetworkDiscoveryMigration = this._networkDiscoveryMigrationRepository.FindBy(_ => true, dbContext).LastOrDefault(_ => _.Status is not Constants.Failed);
                if (latestNetworkDiscoveryMigration == null)
                {
                    // HandleUpgrade opens its own context on the same connection and applies its
                    // own token check and start rules.
                    return this.HandleUpgrade(param, dbConnection);
                }

                // The retry limit is read from configuration and defaults to 3 when the setting is
                // absent.
                var counter = PrineMex.Utilities.ConfigurationReader.GetIntSetting("NetworkDiscoveryMigration.MaxRetryTimes", 3);
                // This matches history rows of the chosen migration that are either unsent or have
                // reached the limit. With a limit of 3, a sent row with count 3 matches, and a
                // sent row with count 2 does not.
                var histories = this._networkDiscoveryMigrationHistoryRepository.FindBy(
                    _ => _.NetworkDiscoveryMigrationId == latestNetworkDiscoveryMigration.NetworkDiscoveryMigrationId &&
                         (!_.SentToCloud || _.SentRetryCount >= counter), dbContext).ToList();
                // An empty result means every row for this migration is marked sent and each has a
                // retry count below the limit.
                if (histories.Count == 0)
                {
                    // Takes at most the three newest rows by Timestamp; fewer rows are returned if
                    // fewer exist.
                    var notSentHistories = this._networkDiscoveryMigrationHistoryRepository.FindBy(
                            _ => _.NetworkDiscoveryMigrationId == latestNetworkDiscoveryMigration.NetworkDiscoveryMigrationId, dbContext)
                        .OrderByDescending(h => h.Timestamp).Take(3).ToList();
                    // Setting the count to its default, zero for a numeric count, puts these rows
                    // back below the limit. They are then saved together in one call.
                    notSentHistories.ForEach(_ => { _.SentRetryCount = default; });
                    this._networkDiscoveryMigrationHistoryRepository.UpdateAndSaveMultiple(notSentHistories, dbContext);
                }
                // The notification always says Yes with PreparingMigration, whatever the chosen
                // migration's actual status is.
                var notification = new LecMigrationNotification(Constants.Yes, Constants.PreparingMigration, default);
                return new List<LecMessageResult>
                       {
                           this.CreateAcknowledgement(
                                   OnPremToLecMessageAction.ContinueMigrateNetworkDiscoveryData,
                                   param.CloudId,
                                   latestNetworkDiscoveryMigration.NetworkDiscoveryMigrationId.ToString(),
                                   resultMessage: notification.ToJson())
                       };


            }
            catch (Exception ex)
            {
                return new List<LecMessageResult> { this.CreateAcknowledgement(OnPremToLecMessageAction.InstallationDeleted, param, success: false, exception: ex) };
            }
        }

        /// <summary>
        /// Dispatches on the action string using ordinal string matching. An unknown action, or a
        /// migration action while the toggle is off, falls through to an empty list, so no
        /// acknowledgement is produced. The reset-policy branch has no try/catch, so an exception
        /// from ResetPolicies propagates instead of becoming a failed acknowledgement.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleAction(CloudConfigDto param, IDbConnection dbConnection, string action, string operationId)
        {
            switch (action)
            {
                case Constants.ResetPolicyAction:
                    this._regularSyncManager.ResetPolicies();
                    // The positional arguments are the result message, success true, no exception,
                    // and a label made from TypeName plus the action name.
                    return new List<LecMessageResult> { this.CreateAcknowledgement(OnPremToLecMessageAction.HandleSystemAction, param, "Reset Policy handled", true, null, $"{this.TypeName} HandleResetPolicyAction") };
                case Constants.AssetDeletedAction:
                    return this.HandleResync(param, dbConnection);
                case Constants.UnlinkInstallationAction:
                    return this.HandleUnlinkInstallation(param, dbConnection);
                case Constants.MigrateToCloudAction:
                    // With the toggle off, break leads to the empty result below, so a disabled
                    // migration request produces no reply.
                    if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
                    {
                        return this.HandleUpgrade(param, dbConnection);
                    }
                    break;
                case Constants.RetryMigrateToCloudAction:
                    if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
                    {
                        return this.HandleRetry(param, dbConnection);
                    }
                    break;
            }
            return new List<LecMessageResult>();
        }

        /// <summary>
        /// Blocks on the asynchronous ResyncAll through GetAwaiter().GetResult(), so the handler
        /// waits for the whole resync. A failure is rethrown as the original exception rather than
        /// an AggregateException and becomes a failed acknowledgement. The second argument is fixed
        /// to false and the third comes from the message's UpdateInResync. The dbConnection
        /// parameter is not used.
        /// </summary>
        private IEnumerable<LecMessageResult> HandleResync(CloudConfigDto param, IDbConnection dbConnection)
        {
            try
            {
                this._resyncService.ResyncAll(this._db.ConnectionString, false, param.UpdateInResync).GetAwaiter().GetResult();

                return new List<LecMessageResult> { this.CreateAcknowledgement(OnPremToLecMessageAction.HandleSystemAction, param, "Publish all assets handled", true, null, $"{this.TypeName} HandleUpdateAllAction") };
            }
            catch (Exception ex)
            {
                return new List<LecMessageResult> { this.CreateAcknowledgement(OnPremToLecMessageAction.HandleSystemAction, param, null, false, ex, $"{this.TypeName} HandleUpdateAllAction") };
            }
        }

        /// <summary>
        /// Marks the local configuration as deleting and then asks the asset journal manager to
        /// unlink the installation. On a token error it processes the M2M token and tries exactly
        /// once more. It succeeds when either attempt succeeds.
        /// </summary>
        private IEnumerable<LecMessageResult> HandleUnlinkInstallation(CloudConfigDto param, IDbConnection dbConnection)
        {
            try
            {
                using var dbContext = this.DbContextFactory.Create(
                    dbConnection,
                    memberName: nameof(this.HandleUnlinkInstallation),
                    sourceFilePath: typeof(InstallationSyncMessageHandler).FullName);

                // The configuration is passed straight to the update below with no null check, so
                // a missing configuration ends in the catch.
                var localCloudConfig = this.GetCurrentCloudConfiguration();

                this.UpdateLocalCloudConfigBasedOnMessage(param, localCloudConfig, dbContext);

                // The first attempt receives the open context; RemoveData decides whether data is
                // removed and TrackId is sent as a string.
                var lecRequest = this._assetJournalManager.UnlinkInstallationAndRemoveCloudConfigurationFromCommand(
                    localCloudConfig,
                    param.RemoveData,
                    param.TrackId.ToString(),
                    dbContext);
                // Only TokenError earns a second attempt. Any other error code returns a failed
                // acknowledgement at once, with text built by ErrorMessageHelper from the request
                // result.
                if (!lecRequest.RequestResult)
                {
                    if (lecRequest.ErrorCode == ErrorCode.TokenError)
                    {
                        // The token is processed for the same configuration object, and the call
                        // is then repeated with the same arguments but without the context.
                        this._lecAuthenticationManager.ProcessM2MToken(localCloudConfig);
                        lecRequest = this._assetJournalManager.UnlinkInstallationAndRemoveCloudConfigurationFromCommand(
                            localCloudConfig,
                            param.RemoveData,
                            param.TrackId.ToString());
                        if (!lecRequest.RequestResult)
                        {
                            return new List<LecMessageResult>
                            {
                                this.CreateAcknowledgement(
                                    OnPremToLecMessageAction.HandleSystemAction,
                                    param,
                                    $"Unlink installation failed and {Constants.CloudAbbreviation} configuration not removed. " +
                                    $"{ErrorMessageHelper.GenerateUserErrorMessagePart(lecRequest)}",
                                    false,
                                    null,
                                    $"{this.TypeName} HandleUnlinkInstallation")
                            };
                        }
                    }
                    else
                    {
                        return new List<LecMessageResult>
                        {
                            this.CreateAcknowledgement(
                                OnPremToLecMessageAction.HandleSystemAction,
                                param,
                                $"Unlink installation failed and {Constants.CloudAbbreviation} configuration not removed. " +
                                $"{ErrorMessageHelper.GenerateUserErrorMessagePart(lecRequest)}",
                                false,
                                null,
                                $"{this.TypeName} HandleUnlinkInstallation")
                        };
                    }
                }

                // Reached when the first attempt succeeded, or when the first failed with a token
                // error and the second succeeded.
                return new List<LecMessageResult>
                {
                    this.CreateAcknowledgement(
                        OnPremToLecMessageAction.HandleSystemAction,
                        param,
                        "UnlinkInstallationFromCommand handled",
                        true,
                        null,
                        $"{this.TypeName} HandleUnlinkInstallation")
                };
            }
            catch (Exception exc)
            {
                // Unlike the request-failure paths, this acknowledgement carries the exception and
                // no message text.
                return new List<LecMessageResult>
                {
                    this.CreateAcknowledgement(
                        OnPremToLecMessageAction.HandleSystemAction,
                        param,
                        null,
                        false,
                        exc,
                        $"{this.TypeName} HandleUnlinkInstallation")
                };
            }
        }

        /// <summary>
        /// Changes three properties on the caller's object in place, so whatever the caller does
        /// next sees the new values. RemoveData true maps to Delete and false to Keep. The status
        /// becomes Deleting and IsDeleted becomes true. Only these three properties are sent for
        /// update, and the cloud configuration cache item is then updated.
        /// </summary>
        private void UpdateLocalCloudConfigBasedOnMessage(CloudConfigDto message, CloudConfiguration localCloudConfig, IDbContext dbContext)
        {
            localCloudConfig.CloudConfigurationDeleteAction = message.RemoveData ? CloudConfigurationDeleteAction.Delete : CloudConfigurationDeleteAction.Keep;
            localCloudConfig.Status = CloudConfigurationStatus.Deleting;
            localCloudConfig.IsDeleted = true;
            // Keys use nameof, so renaming a property keeps the keys in step. Values are read back
            // from the object after assignment, so the stored values match the in-memory object.
            var updateConfigPropertyValues = new Dictionary<string, object>
                                             {
                                                 { nameof(CloudConfiguration.CloudConfigurationDeleteAction), localCloudConfig.CloudConfigurationDeleteAction },
                                                 { nameof(CloudConfiguration.Status), localCloudConfig.Status },
                                                 { nameof(CloudConfiguration.IsDeleted), localCloudConfig.IsDeleted }
                                             };
            this._cloudConfigurationManager.UpdateMultipleConfigProperties(localCloudConfig, updateConfigPropertyValues, dbContext);

            this.SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.CloudConfiguration);
        }
    }
}
