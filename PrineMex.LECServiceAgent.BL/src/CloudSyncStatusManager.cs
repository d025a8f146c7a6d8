/*
 * Keeps this server's cloud configuration in step with local settings and with the cloud service.
 * Journal sync batch size and interval are compared with LecSettings values, and any that differ
 * are written through the configuration manager, followed by a cache-update broadcast.
 * Installation details are read from the cloud through a GraphQL client built from the multiregion
 * edge URL. They are then saved into the configuration and used to refresh the local licence, and
 * privacy metrics runs report each outcome. Other entry points record whether the cloud link is
 * active and push the sync server's FQDN to the cloud when it differs from the stored
 * installation's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.BL;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.DL;
using PrineMex.IBL.Privacy;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.Utilities;
using PrineMex.Logging;
using PrineMex.Utilities.License.LicenseFactories;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.LECServiceAgent.BL
{
    [CLSCompliant(false)]
    public class CloudSyncStatusManager : ICloudSyncStatusManager
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly ICloudConfigurationRepository _cloudConfigurationRepository;
        private readonly IEnterpriseServiceAgent _enterpriseServiceAgent;
        private readonly IScanConfig _scanConfig;
        private readonly ILecAuthenticationManager _lecAuthenticationManager;
        private readonly ISystemUpdateRepository _systemUpdateRepository;
        private readonly ICloudConfigurationManager _cloudConfigurationManager;
        private readonly ILicenseManager _licenseManager;
        private readonly IPrivacyManager _privacyManager;
        private readonly IMultiregionManager _multiregionManager;
        private readonly IAssetRepository _assetRepository;
        private readonly ICloudSiteInstallationRepository _cloudSiteInstallationRepository;

        public CloudSyncStatusManager(IScanConfig scanConfig,
            IDbContextFactory dbContextFactory,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IEnterpriseServiceAgent enterpriseServiceAgent,
            ILecAuthenticationManager lecAuthenticationManager,
            ISystemUpdateRepository systemUpdateRepository,
            ICloudConfigurationManager cloudConfigurationManager,
            ILicenseManager licenseManager,
            IPrivacyManager privacyManager,
            IMultiregionManager multiregionManager,
            IAssetRepository assetRepository,
            ICloudSiteInstallationRepository cloudSiteInstallationRepository)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            _enterpriseServiceAgent = enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));
            _scanConfig = scanConfig;
            _lecAuthenticationManager = lecAuthenticationManager ?? throw new ArgumentNullException(nameof(lecAuthenticationManager));
            _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
            _cloudConfigurationManager = cloudConfigurationManager ?? throw new ArgumentNullException(nameof(cloudConfigurationManager));
            _licenseManager = licenseManager ?? throw new ArgumentNullException(nameof(licenseManager));
            _privacyManager = privacyManager ?? throw new ArgumentNullException(nameof(privacyManager));
            _multiregionManager = multiregionManager ?? throw new ArgumentNullException(nameof(multiregionManager));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _cloudSiteInstallationRepository = cloudSiteInstallationRepository ?? throw new ArgumentNullException(nameof(cloudSiteInstallationRepository));
        }

        /// <summary>
        /// Loads the configuration for the server named by _scanConfig.ThisServer, using the
        /// caller's context or one from the factory, and hands it to the overload below.
        /// </summary>
        public void AlignJournalSyncSettings(IDbContext context = null)
        {
            using (var manager = new ContextManager(_dbContextFactory, context))
            {
                var cloudConfig = _cloudConfigurationRepository.GetCloudConfiguration(manager.Context, _scanConfig.ThisServer);
                AlignJournalSyncSettings(cloudConfig);
            }
        }

        public void AlignJournalSyncSettings(CloudConfiguration cloudConfig, IDbContext context = null)
        {
            // A missing configuration is not an error here; nothing is compared or written.
            if (cloudConfig == null)
            {
                return;
            }
            using (var manager = new ContextManager(_dbContextFactory, context))
            {
                var journalSettingsToSync = GetJournalSettingsToSync(cloudConfig);

                // Writing and broadcasting happen only when at least one setting differs, so an
                // already aligned configuration causes no database update and no cache refresh.
                if (journalSettingsToSync.Any())
                {
                    _cloudConfigurationManager.UpdateMultipleConfigProperties(cloudConfig, journalSettingsToSync, manager.Context);

                    // Sync broadcast for agent
                    _systemUpdateRepository.UpdateCacheItems(manager.Context, SystemUpdate.CloudConfigurations);
                }
            }
        }

        public void AlignInstallationDetails(CloudConfiguration cloudConfig, IDbContext context = null)
        {
            // Runs the async alignment synchronously inside RetryHelper, with the retry count and
            // the pause in seconds taken from LecSettings.
            RetryHelper.RetryGraphQlOperationCallOnFalseAndError(
                LecSettings.LecNumberOfRetriesWhenAuthenticationFails,
                TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues),
                () => AlignInstallationDetailsAsync(cloudConfig).GetAwaiter().GetResult(),
                nameof(AlignInstallationDetails)
            );
        }

        private async Task<LecReadInstallation> AlignInstallationDetailsAsync(CloudConfiguration cloudConfig, IDbContext context = null)
        {
            // Starts as a failed result with ErrorCode.Ok, so a null configuration returns a
            // failure without contacting the cloud or running metrics.
            var result = new LecReadInstallation { RequestResult = false, ErrorCode = ErrorCode.Ok };

            if (cloudConfig == null)
            {
                return result;
            }

            try
            {
                // Communicate with Cloud
                result = ReadInstallation(cloudConfig);

                // Request through M2M token in case authentication failed earlier
                if (!result.RequestResult && result.ErrorCode == ErrorCode.NotAuthorized)
                {
                    // The read is not repeated in this call after the M2M token is processed; the
                    // failure below is still logged, reported and returned.
                    _lecAuthenticationManager.ProcessM2MToken(cloudConfig);
                }

                // On failure, metrics run once with the failure message and once more, without it,
                // at the end of the method.
                if (!result.RequestResult)
                {
                    const string failureMessage = "Installation details refresh ended with no success.";
                    Log(failureMessage, null, LogLevel.Warning);
                    await _privacyManager.RunMetricsAsync(ForceMetrics.CloudConfiguration, licenseFailureMessage: failureMessage);
                }
                else
                {
                    // Stays empty unless the licence update returns a message, which decides
                    // whether a licence metrics run happens below.
                    var updatedLicense = string.Empty;

                    using (var manager = new ContextManager(_dbContextFactory, context))
                    {
                        // Update cloudConfig with configuration received from Cloud
                        cloudConfig.InstallationName = result.DisplayName;
                        // An empty description from the cloud is stored as null rather than as an
                        // empty string.
                        cloudConfig.InstallationDescription = string.IsNullOrEmpty(result.Description) ? null : result.Description;
                        // The save comes before the broadcast so that the agent and Web reload the
                        // updated values.
                        _cloudConfigurationRepository.UpdateAndSave(cloudConfig, manager.Context);

                        // Sync broadcast for agent and Web with updated cloudConfig
                        _systemUpdateRepository.UpdateCacheItems(manager.Context, SystemUpdate.CloudConfigurations);

                        // Update outdated local license with the new one from Cloud
                        updatedLicense = _licenseManager.UpdateRalvorixLicense(result.License, ((DbContext)manager.Context).Database.GetDbConnection(), LogSection.LEC);
                    }

                    Log($"Installation details refresh ended successfully.");

                    // UpdateRalvorixLicense returns a non-empty message only when the licence was
                    // changed; that message is reported as its own metrics run.
                    if (!string.IsNullOrEmpty(updatedLicense))
                    {
                        await _privacyManager.RunMetricsAsync(ForceMetrics.CloudConfiguration, licenseFailureMessage: updatedLicense);
                    }

                    // The success path returns here, so the final metrics run at the end is
                    // reached only after a failed read or an exception.
                    await _privacyManager.RunMetricsAsync(ForceMetrics.CloudConfiguration);

                    return result;
                }
            }
            catch (Exception ex)
            {
                // Catches failures from the read (including a missing multiregion config), token
                // processing, saving and the licence update. If the read succeeded but a later
                // step threw, the returned result still has RequestResult true.
                const string errorMessage = "Installation details refresh failed.";
                Log(errorMessage, ex, LogLevel.Error);
                await _privacyManager.RunMetricsAsync(ForceMetrics.CloudConfiguration, licenseFailureMessage: errorMessage);
            }

            await _privacyManager.RunMetricsAsync(ForceMetrics.CloudConfiguration);

            return result;
        }

        /// <summary>
        /// Unlike the other entry points, this has no null check and no catch, so read failures
        /// reach the caller and no status is written.
        /// </summary>
        public bool IsCloudLinkActive(CloudConfiguration cloudConfig, IDbConnection connection)
        {
            var result = ReadInstallation(cloudConfig);

            // Compares the status text with the enum name ignoring case, so "active" or "ACTIVE"
            // both count as active.
            var isCloudLinkActive = result.Status.Equals(CloudInstallationStatus.Active.ToString(), StringComparison.InvariantCultureIgnoreCase);
            // Produces either "Cloud link active." or "Cloud link not active. Cloud link status is
            // X.", with X being the reported status.
            Log($"Cloud link {(isCloudLinkActive ? string.Empty : "not ")}active{(isCloudLinkActive ? "." : ". Cloud link status is " + result.Status + ".")}");

            UpdateCloudLinkStatusInDatabase(isCloudLinkActive, connection);

            return isCloudLinkActive;
        }

        /// <summary>
        /// Returns silently for a null configuration and on every server except the cloud sync
        /// server.
        /// </summary>
        public void SyncFqdnToCloudIfChangedForSyncServer(CloudConfiguration cloudConfig)
        {
            if (cloudConfig == null)
            {
                return;
            }

            if (!_scanConfig.IsCurrentServerTheCloudSyncServer())
            {
                return;
            }

            try
            {
                // Uses its own context from the factory rather than one supplied by a caller.
                using (var manager = new ContextManager(_dbContextFactory))
                {
                    var currentAsset = _assetRepository.GetAssetByName(_scanConfig.ThisServer, manager.Context);
                    // The installation record is found by the configuration's installation name
                    // and description, so both must match the stored row.
                    var currentInstallation = _cloudSiteInstallationRepository.GetCloudSiteInstallationByNameAndDescription(
                        cloudConfig.InstallationName,
                        cloudConfig.InstallationDescription,
                        manager.Context);

                    if (currentInstallation == null || currentAsset == null)
                    {
                        Log($"Cannot sync FQDN: missing installation or asset.", null, LogLevel.Warning);
                        return;
                    }

                    // No change, nothing to do
                    if (string.Equals(currentInstallation.Fqdn, currentAsset.FQDN, StringComparison.OrdinalIgnoreCase))
                    {
                        Log($"Fqdn not changed. Skipping Cloud update.");
                        return;
                    }

                    var multiregionConfig = _multiregionManager.GetConfig();
                    var client = _enterpriseServiceAgent.CreateClient(multiregionConfig.EdgeGraphQLUrl, _scanConfig);
                    var result = _enterpriseServiceAgent.UpdateInstallation(client, currentAsset.FQDN, cloudConfig);

                    if (result.RequestResult)
                    {
                        Log($"Fqdn successfully changed in Cloud.");
                    }
                    else
                    {
                        // Joins all returned error messages with ", ", or uses "Unknown error"
                        // when the list is null or empty.
                        var errorMessage = result.ErrorMessages != null && result.ErrorMessages.Count > 0 ? string.Join(", ", result.ErrorMessages) : "Unknown error";
                        Log($"Fqdn sync failed: {errorMessage}", null, LogLevel.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so callers get no signal that the sync
                // failed.
                Log($"Exception during Fqdn sync.", ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Throws MultiregionConfigUnavailableException when no multiregion config exists; the
        /// client is disposed once the read returns.
        /// </summary>
        private LecReadInstallation ReadInstallation(CloudConfiguration cloudConfig)
        {
            var multiregionConfig = _multiregionManager.GetConfig();

            if (multiregionConfig == null)
            {
                throw new MultiregionConfigUnavailableException("Multiregion config is not available.");
            }

            using (var client = _enterpriseServiceAgent.CreateClient(multiregionConfig.EdgeGraphQLUrl, _scanConfig))
            {
                return _enterpriseServiceAgent.ReadInstallation(client, cloudConfig);
            }
        }

        /// <summary>
        /// Wraps the caller's connection in a new DatabaseContext that lives only for this single
        /// update.
        /// </summary>
        private void UpdateCloudLinkStatusInDatabase(bool isCloudLinkActive, IDbConnection connection)
        {
            using (var context = new DatabaseContext(connection))
            {
                // Monitor CloudLink status
                _cloudConfigurationRepository.UpdateCloudLinkStatusInDatabase(isCloudLinkActive, context);
            }
        }

        /// <summary>
        /// Builds a map from CloudConfiguration property names to the LecSettings values that
        /// should replace them. A setting is added when the stored value is null or different. For
        /// example, a stored batch of 100 against a setting of 200 adds JournalSyncBatch→200, and a
        /// null interval adds JournalSyncInterval.
        /// </summary>
        private static Dictionary<string, object> GetJournalSettingsToSync(CloudConfiguration cloudConfig)
        {
            var result = new Dictionary<string, object>();

            var jsb = LecSettings.LecJournalBatchSize;

            if (!(cloudConfig.JournalSyncBatch.HasValue && cloudConfig.JournalSyncBatch == jsb))
            {
                result.Add(nameof(CloudConfiguration.JournalSyncBatch), jsb);
            }
            var jsi = LecSettings.LecJournalSyncIntervalInSeconds;

            if (!(cloudConfig.JournalSyncInterval.HasValue && cloudConfig.JournalSyncInterval == jsi))
            {
                result.Add(nameof(CloudConfiguration.JournalSyncInterval), jsi);
            }

            return result;
        }

        /// <summary>
        /// Every message goes to the LEC log section at Debug level unless a level is given.
        /// </summary>
        private static void Log(string message, Exception exception = null, LogLevel logLevel = LogLevel.Debug)
        {
            Logger.LogSection(LogSection.LEC, logLevel, exception, message);
        }
    }
}
