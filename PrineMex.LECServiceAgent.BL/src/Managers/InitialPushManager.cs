using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Ralvorix.FeatureToggles;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.Domain.LocalInstallationNotifications;
using PrineMex.IBL;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Extensions;
using PrineMex.Logging;
using PrineMex.Utilities.Data;

using Microsoft.Data.SqlClient;

using PrineMex.LECServiceAgent.BL.Factories;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Utilities;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.FullSync;
using PrineMex.Syncer.Resync;

using DateTimeUtilityService = PrineMex.Utilities.IDateTimeService;

namespace PrineMex.LECServiceAgent.BL.Managers;

using Domain = PrineMex.Domain;

/// <summary>
/// Deals with the Initial Push of an installation
/// </summary>
[CLSCompliant(false)]
public class InitialPushManager : IInitialPushManager
{
    private readonly IFullSyncService fullSyncService;
    private readonly IResyncService resyncService;
    private readonly ISyncConfigurationFactory syncConfigurationFactory;
    private readonly IInstallationDataManager installationDataManager;
    private readonly ICloudApiManager cloudApiManager;
    private readonly ICloudEncryptionManager cloudEncryptionManager;
    private readonly IDB db;
    private readonly IDatabaseSqlServerManager databaseSqlServerManager;
    private readonly ICloudConfigurationRepository cloudConfigurationRepository;
    private readonly ISystemUpdateRepository systemUpdateRepository;
    private readonly DateTimeUtilityService dateTimeService;
    private readonly ILocalInstallationNotificationManager localInstallationNotificationManager;
    private readonly IGrpcChannelFactory grpcChannelFactory;
    private readonly ICloudSiteInstallationsManager cloudSiteInstallationsManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="InitialPushManager"/> class.
    /// </summary>
    /// <param name="fullSyncService"> Used to communicate with the cloud. </param>
    /// <param name="syncConfigurationFactory"> Used to request the data for initial push. </param>
    /// <param name="installationDataManager"> Used for sending the data to the cloud. </param>
    /// <param name="cloudApiManager"> Used for communication with the cloud. </param>
    /// <param name="cloudEncryptionManager"> Used for storing the encryption keys. </param>
    /// <param name="cloudConfigurationRepository"> Used to store the cloud configuration. </param>
    /// <param name="systemUpdateRepository"> Used to store system updates in cache. </param>
    /// <param name="db"> Used to open connections to the database. </param>
    /// <param name="databaseSqlServerManager"> Used for interaction with the users DB. </param>
    /// <param name="dateTimeService"> Used for getting datetime. </param>
    /// <param name="localInstallationNotificationManager"> Used for storing messages into the inbox </param>
    /// <param name="grpcChannelFactory">Generates a grpc channel that is used for communication with Slave</param>
    /// <param name="resyncService"> Used to resync all tenants. </param>
    /// <param name="cloudSiteInstallationsManager"> Used to update the site installations. </param>
    [CLSCompliant(false)]
    public InitialPushManager(IFullSyncService fullSyncService, ISyncConfigurationFactory syncConfigurationFactory, IInstallationDataManager installationDataManager, ICloudApiManager cloudApiManager, ICloudEncryptionManager cloudEncryptionManager, ICloudConfigurationRepository cloudConfigurationRepository, ISystemUpdateRepository systemUpdateRepository, IDB db, IDatabaseSqlServerManager databaseSqlServerManager, DateTimeUtilityService dateTimeService, ILocalInstallationNotificationManager localInstallationNotificationManager, IGrpcChannelFactory grpcChannelFactory, IResyncService resyncService, ICloudSiteInstallationsManager cloudSiteInstallationsManager)
    {
        this.fullSyncService = fullSyncService ?? throw new ArgumentNullException(nameof(fullSyncService));
        this.syncConfigurationFactory = syncConfigurationFactory ?? throw new ArgumentNullException(nameof(syncConfigurationFactory));
        this.installationDataManager = installationDataManager ?? throw new ArgumentNullException(nameof(installationDataManager));
        this.cloudApiManager = cloudApiManager ?? throw new ArgumentNullException(nameof(cloudApiManager));
        this.cloudEncryptionManager = cloudEncryptionManager ?? throw new ArgumentNullException(nameof(cloudEncryptionManager));
        this.cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
        this.systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
        this.db = db ?? throw new ArgumentNullException(nameof(db));
        this.databaseSqlServerManager = databaseSqlServerManager ?? throw new ArgumentNullException(nameof(databaseSqlServerManager));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.localInstallationNotificationManager = localInstallationNotificationManager ?? throw new ArgumentNullException(nameof(localInstallationNotificationManager));
        this.grpcChannelFactory = grpcChannelFactory ?? throw new ArgumentNullException(nameof(grpcChannelFactory));
        this.resyncService = resyncService ?? throw new ArgumentNullException(nameof(resyncService));
        this.cloudSiteInstallationsManager = cloudSiteInstallationsManager ?? throw new ArgumentNullException(nameof(cloudSiteInstallationsManager));
    }

    /// <summary>
    /// Initiates the initial push for the given cloud configuration.
    /// </summary>
    /// <param name="cloudConfiguration">The cloud configuration to for the initial push.</param>
    public void DoInitialPush(Domain.Lec.CloudConfiguration cloudConfiguration)
    {
        Logger.LogSection(LogSection.ScanData, LogLevel.Debug, "Start Initial Push");

        // Requests cloud access token and performs the full sync. //
        // Sets cloud configuration status to ReadyForPush upon success. //
        bool isValidLec = RequestCloudAccessTokenAndStripErrorMessages(cloudConfiguration);
        if (isValidLec)
        {
            SetSuccessStatus(cloudConfiguration);
        }
        else // if RequestCloudAccessTokenAndStripErrorMessages fails
        {
            SetFailedStatus(cloudConfiguration);
        }
    }

    /// <summary>
    /// Requests new dynamic credentials for the cloud configuration and performs the push when pushing to the cloud is enabled. Sets the status of the cloud configuration to SyncFailed on failure.
    /// </summary>
    /// <param name="cloudConfiguration">The cloud configuration.</param>
    /// <returns>
    /// <see langword="true"/> if the push succeeded; <see langword="false"/> otherwise.
    /// </returns>
    private bool RequestCloudAccessTokenAndStripErrorMessages(Domain.Lec.CloudConfiguration cloudConfiguration)
    {
        bool returnValue;
        try
        {
            LecDynamicCredentials lecDynamicCredentials = this.cloudApiManager.RequestNewDynamicCredentials(cloudConfiguration);
            // A failed credential request is logged here, and the push below is then skipped.
            bool credentialRequestFailed = !lecDynamicCredentials.RequestResult && lecDynamicCredentials.ErrorMessages.Any();
            if (credentialRequestFailed)
            {
                Logger.LogSection(LogSection.ScanData, LogLevel.Error, $"Error while requesting dynamic token from {Constants.CloudPlatform}. Cause: {ErrorMessageHelper.GenerateUserErrorMessagePart(lecDynamicCredentials)}");
            }

            // EnablePushToCloud is nullable, so null counts as disabled. Both keys must be
            // non-null before any data is cleared or sent.
            if (!credentialRequestFailed && (cloudConfiguration.EnablePushToCloud == true) && cloudConfiguration.InstallKey != null && cloudConfiguration.ClientKey != null)
            {
                // Exceptions thrown during the push, including the full sync, reach the catch
                // below and mark the configuration SyncFailed.
                returnValue = RequestCloudAccessTokenAndStripErrorMessages(cloudConfiguration, this.db.ConnectionString);
                return returnValue;
            }

            // The status is set on the object here but saved later by SetFailedStatus. Only the
            // feedback message is written now.
            cloudConfiguration.Status = Domain.Lec.CloudConfigurationStatus.SyncFailed;
            UpdateFeedbackMessage(
                cloudConfiguration: cloudConfiguration,
                feedbackMessage: $"The access token request to {Constants.CloudPlatform} failed. Check the log for more information.",
                printLog: true);

            returnValue = false;
        }
        catch (Exception e)
        {
            // Same handling as above; the caller then calls SetFailedStatus, which replaces this
            // feedback message with its own.
            cloudConfiguration.Status = Domain.Lec.CloudConfigurationStatus.SyncFailed;
            string feedbackMessage = $"Error while requesting the access token from {Constants.CloudPlatform}. Check the log for more information.";
            UpdateFeedbackMessage(cloudConfiguration, feedbackMessage);
            LoggerExtensions.Log(feedbackMessage, e, LogLevel.Debug, LogSection.ScanData);
            returnValue = false;
        }

        return returnValue;
    }

    /// <summary>
    /// The keys are saved locally before the public key is sent, so a failed send still leaves keys
    /// that match what may reach the cloud later.
    /// </summary>
    private void GetCloudEncryption(Domain.Lec.CloudConfiguration config)
    {
        Domain.Lec.CloudEncryption cloudEncryption = this.cloudEncryptionManager.GenerateCloudEncryption();
        this.cloudEncryptionManager.SaveInitialPushCurrentKeys(cloudEncryption);
        this.cloudEncryptionManager.SendPublicKeyToCloud(config, cloudEncryption.PublicKey);
    }

    /// <summary>
    /// Cleans the cloud data in the database, sends the installation data and performs the full sync for the given configuration.
    /// </summary>
    /// <param name="cloudConfiguration"> Cloud Configuration to push. </param>
    /// <param name="connectionString"> Connection string of the database to sync. </param>
    /// <returns>
    /// <see langword="true"/> once the full sync has completed.
    /// </returns>
    private bool RequestCloudAccessTokenAndStripErrorMessages(Domain.Lec.CloudConfiguration cloudConfiguration, string connectionString)
    {
        // Cloud IDs and change tracking are reset first so the full sync starts from a clean
        // state. A failure here is logged and the push continues.
        CleanDatabaseDataForPushToCloud();
        // The builder parses the connection string, so a malformed one throws before anything is
        // sent to the cloud.
        var sqlConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
        SyncConfiguration syncConfiguration = this.syncConfigurationFactory.GetSyncConfiguration(cloudConfiguration, sqlConnectionStringBuilder.ConnectionString);

        // Installation data is sent before the encryption key and the full sync.
        this.installationDataManager.SendInstallationDataToLec(cloudConfiguration, true);

        if (FeatureTogglesProvider.IsCloudScanningCredentialEncryptionEnabled)
        {
            this.GetCloudEncryption(cloudConfiguration);
        }

        // The async sync is waited on synchronously, so this thread blocks until it ends and its
        // exceptions are rethrown here.
        this.fullSyncService.StartFullSyncV2(syncConfiguration, this.grpcChannelFactory.GetChannel(), true).GetAwaiter().GetResult();

        // Triggers are created only if missing, so running the push again does not create them
        // twice.
        if (!this.databaseSqlServerManager.AreTriggersCreated())
        {
            this.databaseSqlServerManager.CreateChangeTrackingTriggers(connectionString);
        }

        // The method returns only true; every failure arrives as an exception.
        return true;
    }

    /// <summary>
    /// Failures are logged at Debug level and swallowed, so the push may go on with stale cloud IDs
    /// or change tracking.
    /// </summary>
    private void CleanDatabaseDataForPushToCloud()
    {
        try
        {
            using (IDbConnection dbConnection = this.db.NewDbConnection())
            {
                this.db.OpenConn(dbConnection);

                this.databaseSqlServerManager.DeleteCloudIds(dbConnection);
                this.databaseSqlServerManager.ClearChangeTracking(dbConnection);
            }
        }
        catch (Exception e)
        {
            LoggerExtensions.Log($"Could not clean up the database data for the push to {Constants.CloudPlatform}. Check the log for more information.", e, LogLevel.Debug, LogSection.ScanData);
        }
    }

    /// <summary>
    /// Sets the status of the cloud configuration to ReadyForPush and sets the Feedback Message to indicate success. It also updates the cache.
    /// </summary>
    /// <param name="cloudConfiguration">.</param>
    private void SetSuccessStatus(Domain.Lec.CloudConfiguration cloudConfiguration)
    {
        cloudConfiguration.Status = Domain.Lec.CloudConfigurationStatus.ReadyForPush;
        cloudConfiguration.StatusLastChanged = this.dateTimeService.GetDatabaseDateTime();
        cloudConfiguration.IsPushToCloudEnabled = true;
        cloudConfiguration.LastSyncedDateTime = this.dateTimeService.GetDatabaseDateTime();
        cloudConfiguration.FeedbackMessage = Constants.CloudFeedbackMessage;
        // Clearing the previous status and setting the success flag mark the initial push as done.
        cloudConfiguration.InitialPushPreviousStatus = null;
        cloudConfiguration.IsInitialPushSuccessful = true;

        // Only these columns are written. Status is stored as its int value, and
        // PushIdentifierInternal is saved unchanged.
        var propertiesToUpdate = new Dictionary<string, object?>()
        {
            { nameof(cloudConfiguration.Status), (int)cloudConfiguration.Status },
            { nameof(cloudConfiguration.StatusLastChanged), cloudConfiguration.StatusLastChanged },
            { nameof(cloudConfiguration.PushIdentifierInternal), cloudConfiguration.PushIdentifierInternal },
            { nameof(cloudConfiguration.IsPushToCloudEnabled), cloudConfiguration.IsPushToCloudEnabled },
            { nameof(cloudConfiguration.LastSyncedDateTime), cloudConfiguration.LastSyncedDateTime },
            { nameof(cloudConfiguration.FeedbackMessage), cloudConfiguration.FeedbackMessage },
            { nameof(cloudConfiguration.InitialPushPreviousStatus), cloudConfiguration.InitialPushPreviousStatus },
            { nameof(cloudConfiguration.IsInitialPushSuccessful), cloudConfiguration.IsInitialPushSuccessful }
        };

        this.cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfiguration, propertiesToUpdate, null);
        // The cache is refreshed after the database write, so readers do not see the new status
        // before it is stored.
        this.systemUpdateRepository.UpdateCacheItems(null, [SystemUpdate.CloudConfiguration]);
        LocalInstallationNotifications localInstallationNotifications = new LocalInstallationNotifications(this.dateTimeService);
        this.localInstallationNotificationManager.AddAndSave(localInstallationNotifications.AdpInitialPushComplete, null);

        // Site installation sync is best effort. Its failure is logged and does not undo the
        // success status already saved.
        try
        {
            this.cloudSiteInstallationsManager.UpdateSiteInstallations(cloudConfiguration);
        }
        catch (Exception e)
        {
            LoggerExtensions.Log("Could not request site installations", e, LogLevel.Debug, LogSection.ScanData);
        }
    }

    /// <summary>
    /// Sets the status of the cloud configuration to SyncFailed and sets the Feedback Message to indicate failure.
    /// </summary>
    /// <param name="cloudConfiguration">The cloud configuration.</param>
    private void SetFailedStatus(Domain.Lec.CloudConfiguration cloudConfiguration)
    {
        // FeedbackMessage, Status and StatusLastChanged are saved, overwriting any more specific
        // message set earlier.
        cloudConfiguration.FeedbackMessage = "Connection with account was lost. Please re-request credentials for pushing.";
        cloudConfiguration.Status = Domain.Lec.CloudConfigurationStatus.SyncFailed;
        cloudConfiguration.StatusLastChanged = this.dateTimeService.GetDatabaseDateTime();

        var propertiesToUpdate = new Dictionary<string, object?>()
        {
            { nameof(cloudConfiguration.FeedbackMessage), cloudConfiguration.FeedbackMessage },
            { nameof(cloudConfiguration.Status), (int)cloudConfiguration.Status },
            { nameof(cloudConfiguration.StatusLastChanged), cloudConfiguration.StatusLastChanged }
        };

        this.cloudConfigurationRepository.UpdateMultipleConfigProperties(cloudConfiguration, propertiesToUpdate, null);
        this.systemUpdateRepository.UpdateCacheItems(null, [SystemUpdate.CloudConfiguration]);
    }

    /// <summary>
    /// Updates the feedback message for the given CloudConfiguration.
    /// </summary>
    /// <param name="cloudConfiguration">The cloud configuration to update.</param>
    /// <param name="feedbackMessage">The new feedback message.</param>
    /// <param name="printLog">If <see langword="true"/> prints a log; else nothing is logged.</param>
    private void UpdateFeedbackMessage(Domain.Lec.CloudConfiguration cloudConfiguration, string feedbackMessage, bool? printLog = false)
    {
        if (printLog == true)
        {
            LoggerExtensions.Log(feedbackMessage, null, LogLevel.Debug, LogSection.ScanData);
        }

        cloudConfiguration.FeedbackMessage = feedbackMessage;
        this.cloudConfigurationRepository.UpdateFeedbackMessage(cloudConfiguration, feedbackMessage, null);
        this.systemUpdateRepository.UpdateCacheItems(null, [SystemUpdate.CloudConfiguration]);
    }

    /// <summary>
    /// Start a resync for all tenants on the slave to the enterprise
    /// </summary>
    public void PrepareChangeTracking(string connectionString, DateTimeInfo dateTimeInfo)
    {
        this.databaseSqlServerManager.CreateChangeTrackingTriggers(connectionString);

        // Triggers are created before the resync so changes made during the resync are tracked.
        // The call blocks until the resync ends.
        this.resyncService.ResyncAll(connectionString, false, true).GetAwaiter().GetResult();
    }
}
