/*
 * Keeps locally stored cloud configuration rows in step with the cloud platform over a GraphQL
 * client, and fetches the site cleanup-rules configuration.
 * CheckIfNewCredentialsAreAvailableAndSaveOrUpdate first compares the cloud's last-changed times
 * for the settings and public settings keys with the local rows. Only when a key is missing
 * locally or lags more than a minute behind does it request the credentials. It then upserts them
 * in one save, flags the cloud configuration cache item and reloads the scan configuration's
 * remote configuration cache. Each call builds its client from the multiregion configuration's
 * edge URL, and exceptions are caught, logged and returned as error messages.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.IpLocation;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.Utilities;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using System;
using System.Threading;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IDL;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.BL;
using PrineMex.BL.Helper;
using System.Linq;

namespace PrineMex.LECServiceAgent.BL
{
    public class CloudApiManager : ICloudApiManager
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly ICloudConfigurationRepository cloudConfigurationRepository;
        private readonly IRemoteConfigurationRepository remoteConfigurationRepository;
        private readonly ISystemUpdateRepository systemUpdateRepository;
        private readonly ILecAuthenticationManager lecAuthenticationManager;
        private readonly IEnterpriseServiceAgent enterpriseServiceAgent;
        private readonly IScanConfig scanConfig;
        private readonly IDB db;
        private readonly IMultiregionManager multiregionManager;

        public CloudApiManager(IDbContextFactory dbContextFactory, ICloudConfigurationRepository cloudConfigurationRepository, IEnterpriseServiceAgent enterpriseServiceAgent,
            IRemoteConfigurationRepository remoteConfigurationRepository, ISystemUpdateRepository systemUpdateRepository, ILecAuthenticationManager lecAuthenticationManager,
            IScanConfig scanConfig, IDB db, IMultiregionManager multiregionManager)
        {
            // Every dependency except multiregionManager is required, and a null argument throws
            // ArgumentNullException naming that parameter.
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.cloudConfigurationRepository = cloudConfigurationRepository ?? throw new ArgumentNullException(nameof(cloudConfigurationRepository));
            this.enterpriseServiceAgent = enterpriseServiceAgent ?? throw new ArgumentNullException(nameof(enterpriseServiceAgent));
            this.remoteConfigurationRepository = remoteConfigurationRepository ?? throw new ArgumentNullException(nameof(remoteConfigurationRepository));
            this.systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
            this.lecAuthenticationManager = lecAuthenticationManager ?? throw new ArgumentNullException(nameof(lecAuthenticationManager));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.multiregionManager = multiregionManager;
        }

        public IpLocation GetIpLocationByCloudId(string id)
        {
            return new IpLocation();
        }

        public AssetGroup GetAssetGroupByCloudId(string id)
        {
            return new AssetGroup();
        }

        public CloudConfiguration GetCloudConfiguration(string serverName)
        {
            return cloudConfigurationRepository.GetCloudConfiguration(null, serverName);
        }

        /// <summary>
        /// Deletes the current environment's Cloud-category rows for the settings and public
        /// settings keys. The next availability check then finds both keys missing and asks for
        /// fresh credentials.
        /// </summary>
        public void RemoveRemoteConfiguration()
        {
            var environment = EnvironmentHelper.GetCurrentEnvironmentForComponent(RalvorixComponent.RalvoRix);
            var remoteConfigurations = remoteConfigurationRepository.FindBy(remoteConfig =>
                (remoteConfig.Category == ConfigurationCategory.Cloud && remoteConfig.Environment == environment.ToString() && remoteConfig.ConfigurationKey == Constants.CloudConfigurationSettings) ||
                (remoteConfig.Category == ConfigurationCategory.Cloud && remoteConfig.Environment == environment.ToString() && remoteConfig.ConfigurationKey == Constants.CloudConfigurationPublicSettings));
            // Rows are removed and the cloud configuration cache item is flagged only when at
            // least one row matched; with nothing to delete, no cache update is triggered.
            if(remoteConfigurations.Any())
            {
                remoteConfigurationRepository.RemoveAndSaveMultiple(remoteConfigurations, null);
                systemUpdateRepository.UpdateCacheItems(null, SystemUpdate.CloudConfiguration);
            }
        }

        /// <summary>
        /// An availability check that returns any error message is logged and stops the flow, so no
        /// credential request follows. A successful check with RequestResult true triggers
        /// RequestNewDynamicCredentials, which stores the values itself.
        /// </summary>
        public void CheckIfNewCredentialsAreAvailableAndSaveOrUpdate(CloudConfiguration cloudConfig)
        {
            var dynamicCredentialsAvailable = AreNewDynamicCredentialsAvailable(cloudConfig);

            if (dynamicCredentialsAvailable.ErrorMessages.Any())
            {
                Logger.LogSection(LogSection.LecApiHandlerSA, LogLevel.Error, "There was a error retrieving dynamic credentials from the " +
                    Constants.CloudPlatform + ": " + ErrorMessageHelper.GenerateUserErrorMessagePart(dynamicCredentialsAvailable));
                return;
            }

            if (dynamicCredentialsAvailable.RequestResult)
            {
                var newDynamicCredentials = RequestNewDynamicCredentials(cloudConfig);
                // Only a failed request that carries error messages is logged; a false result
                // without messages passes silently, and the returned credentials are not needed
                // here because storing happens inside the request.
                if (!newDynamicCredentials.RequestResult && newDynamicCredentials.ErrorMessages.Any())
                {
                    Logger.LogSection(LogSection.LecApiHandlerSA, LogLevel.Error, "Not able to retrieve dynamic credentials from the " +
                        Constants.CloudPlatform + ": " + ErrorMessageHelper.GenerateUserErrorMessagePart(newDynamicCredentials));
                }
            }
        }
        /// <summary>
        /// Retries the call in case of a bad response to the graph QL operation
        /// </summary>
        /// <param name="cloudConfig"></param>
        /// <returns></returns>
        public LecLastChanged AreNewDynamicCredentialsAvailable(CloudConfiguration cloudConfig)
        {
            // The lambda is handed to RetryHelper together with the retry count, the pause in
            // seconds from LecSettings and a message text. Each attempt builds a fresh
            // LecLastChanged, so errors from one attempt are not carried into the next.
            return RetryHelper.RetryGraphQlOperationCallOnFalseAndError(LecSettings.LecNumberOfRetriesWhenAuthenticationFails,
                TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues), () =>
            {
                LecLastChanged lecLastChanged = new LecLastChanged();
                try
                {
                    var environment = EnvironmentHelper.GetCurrentEnvironmentForComponent(RalvorixComponent.RalvoRix);
                    // Local rows and the stored last-changed date are read before the cloud call.
                    // The date is sent to NewDynamicCredentialsAvailable, while the per-key checks
                    // below use each row's own LastChanged.
                    var remoteConfigs = remoteConfigurationRepository.GetAllForCategoryAndEnvironment(ConfigurationCategory.Cloud, environment, null);
                    var cloudConfigLastChanged = remoteConfigurationRepository.GetLastChangedDateByUniqueKey(null,
                        ConfigurationCategory.Cloud,
                        environment,
                        Constants.CloudConfigurationSettings);
                    // A new client is created for each attempt from the current multiregion edge
                    // URL and disposed when the using block ends.
                    using (IGraphQLClient graphQlClient = enterpriseServiceAgent.CreateClient(multiregionManager.GetConfig().EdgeGraphQLUrl, scanConfig))
                    {   
                        lecLastChanged = enterpriseServiceAgent.NewDynamicCredentialsAvailable(graphQlClient, cloudConfig, cloudConfigLastChanged);
                        bool requestResult = false;
                        var settingsRemoteConfig = remoteConfigs.FirstOrDefault(rc => rc.ConfigurationKey == Constants.CloudConfigurationSettings);
                        // Only the cloud timestamp's lead over the local row counts: a subtraction
                        // result over one minute means a download is needed, so a local copy that
                        // is newer or equal never triggers one. Example: local 10:00, cloud 10:02
                        // gives two minutes, so new credentials are requested; local 10:05,
                        // cloud 10:02 gives minus three minutes and none are.
                        if (settingsRemoteConfig == null || (lecLastChanged.SettingsLastChanged - settingsRemoteConfig.LastChanged) > TimeSpan.FromMinutes(1))
                        {
                            requestResult = true;
                        }
                        // The same one-minute rule applies to the public settings key, and either
                        // key alone is enough to set the flag.
                        var publicSettingsRemoteConfig = remoteConfigs.FirstOrDefault(rc => rc.ConfigurationKey == Constants.CloudConfigurationPublicSettings);
                        if (publicSettingsRemoteConfig == null || (lecLastChanged.PublicSettingsLastChanged - publicSettingsRemoteConfig.LastChanged) > TimeSpan.FromMinutes(1))
                        {
                            requestResult = true;
                        }
                        // This replaces the RequestResult set by the service agent, so from here
                        // on true means a download is needed rather than that the call succeeded.
                        lecLastChanged.RequestResult = requestResult;
                        // Token processing happens only when no download is needed and the service
                        // reported an expired access token; lecLastChanged keeps that error code.
                        if (!lecLastChanged.RequestResult && lecLastChanged.ErrorCode == ErrorCode.ExpiredAccessToken)
                        {
                            lecAuthenticationManager.ProcessM2MToken(cloudConfig);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one thrown by the repositories before the cloud
                    // call, yields ErrorCode.Other plus the innermost message.
                    // CheckIfNewCredentialsAreAvailableAndSaveOrUpdate treats that non-empty
                    // ErrorMessages list as a failure.
                    lecLastChanged.ErrorCode = ErrorCode.Other;
                    lecLastChanged.ErrorMessages.Add(ex.GetInnermostExceptionMessage());
                    Logger.Error("Something fundamentally went wrong while checking if there are new dynamic credentials and calling the LEC in the lec API handler SA." +
                        " Resulting Exception: ", ex.GetInnermostException());
                }
                return lecLastChanged;
            }, "No new dynamic credentials or other data requested from " + Constants.CloudPlatform + ". ");
        }



        /// <summary>
        /// Retries the call in case of a bad response to the graph QL operation
        /// </summary>
        /// <param name="cloudConfig"></param>
        /// <returns></returns>
        public LecDynamicCredentials RequestNewDynamicCredentials(CloudConfiguration cloudConfig)
        {
            return RetryHelper.RetryGraphQlOperationCallOnFalseAndError(LecSettings.LecNumberOfRetriesWhenAuthenticationFails,
                TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues), () =>
            {
                var lsmDynamicCredentials = new LecDynamicCredentials();
                try
                {
                    using (IGraphQLClient graphQlClient = enterpriseServiceAgent.CreateClient(multiregionManager.GetConfig().EdgeGraphQLUrl, scanConfig))
                    {
                        lsmDynamicCredentials = enterpriseServiceAgent.RetrieveDynamicCredentials(graphQlClient, cloudConfig);

                        // Storage runs only for a successful response with at least one
                        // credential; an empty list leaves the database and caches untouched.
                        if (lsmDynamicCredentials.RequestResult && lsmDynamicCredentials.DynamicCredentials.Any())
                        {
                            var environment = EnvironmentHelper.GetCurrentEnvironmentForComponent(RalvorixComponent.RalvoRix);
                            // All inserts and updates go through this one context, so the single
                            // SaveChanges below writes them together.
                            using (var dbContext = dbContextFactory.Create())
                            {
                                var remoteConfigurations = remoteConfigurationRepository.GetAllForCategoryAndEnvironment(ConfigurationCategory.Cloud, environment, dbContext);
                                foreach (var dynamicCredential in lsmDynamicCredentials.DynamicCredentials)
                                {
                                    // Matches on ConfigurationKey; SingleOrDefault throws if two
                                    // local rows share a key, and the catch below turns that into
                                    // a failed result.
                                    var localConfiguration = remoteConfigurations.SingleOrDefault(remoteConfig => remoteConfig.ConfigurationKey == dynamicCredential.ConfigurationKey);
                                    // Example: the cloud sends both keys but only settings exists
                                    // locally. Settings is updated in place, and public settings
                                    // is added as a new row with the cloud's LastChanged.
                                    if (localConfiguration == null)
                                    {
                                        var newDynamicCredential = new RemoteConfiguration()
                                        {
                                            Category = ConfigurationCategory.Cloud,
                                            Environment = environment.ToString(),
                                            ConfigurationKey = dynamicCredential.ConfigurationKey,
                                            ConfigurationValue = dynamicCredential.ConfigurationValue,
                                            LastChanged = dynamicCredential.LastChanged
                                        };
                                        remoteConfigurationRepository.AddNoSave(newDynamicCredential, dbContext);
                                    }
                                    else
                                    {
                                        // Copying the cloud's LastChanged rather than the current
                                        // time lets the one-minute comparison in
                                        // AreNewDynamicCredentialsAvailable see these values as
                                        // current and not request them again.
                                        localConfiguration.ConfigurationValue = dynamicCredential.ConfigurationValue;
                                        localConfiguration.LastChanged = dynamicCredential.LastChanged;
                                        remoteConfigurationRepository.UpdateNoSave(localConfiguration, dbContext);
                                    }
                                }
                                // The save comes before the cache steps, so they see the new rows.
                                dbContext.SaveChanges();

                                //NullOut the remote configuration that has been set in the scanconfig.
                                systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.CloudConfiguration);
                                // Reloads the scan configuration's remote configuration cache
                                // through a separate connection after the save, so the in-memory
                                // values match the stored ones.
                                UpdateAndReloadDynamicCredentialsPartial();

                            }
                        }
                        // Checked whether or not credentials were stored; an expired access token
                        // triggers ProcessM2MToken for this cloud configuration.
                        if(!lsmDynamicCredentials.RequestResult && lsmDynamicCredentials.ErrorCode == ErrorCode.ExpiredAccessToken)
                        {
                            lecAuthenticationManager.ProcessM2MToken(cloudConfig);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Forces a failed result even when the exception came after a successful
                    // response, for instance while saving, so the caller logs the innermost
                    // message.
                    lsmDynamicCredentials.RequestResult = false;
                    lsmDynamicCredentials.ErrorMessages.Add(ex.GetInnermostExceptionMessage());
                    Logger.Error("Something fundamentally went wrong while requesting new dynamic credentials at the lec in the lec API handler SA." +
                        " Resulting Exception: ", ex.GetInnermostException());
                }
                return lsmDynamicCredentials;
            }, "No dynamic credentials requested from " + Constants.CloudPlatform + ". ");
        }
        /// <summary>
        /// Opens a new connection from db and passes it to the remote configuration cache's Update;
        /// the connection is disposed when the block ends.
        /// </summary>
        private void UpdateAndReloadDynamicCredentialsPartial()
        {
            using (var con = db.NewDbConnection())
            {
                con.Open();
                scanConfig.RemoteConfigurationCache.Update(con);
            }
        }

        public SystemCredential GetScanningCredentialByCloudId(string id)
        {
            return new SystemCredential();
        }

        /// <summary>
        /// Handles the siteconfig query.
        /// </summary>
        /// <param name="cloudConfig"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
       public CleanUpRulesConfig SiteConfig(CloudConfiguration cloudConfig, CancellationToken cancellationToken)
        {
            return GetSiteConfig(cloudConfig, cancellationToken);
        }

        /// <summary>
        /// Unlike the credential paths, this one has no retry wrapper and runs ProcessM2MToken
        /// before every query. The client key is passed as a string together with the access token
        /// and the cancellation token.
        /// </summary>
        private CleanUpRulesConfig GetSiteConfig(CloudConfiguration cloudConfig, CancellationToken token)
        {
            CleanUpRulesConfig cleanUpRulesConfig = new CleanUpRulesConfig();

            try
            {
                using (var gqlClient = enterpriseServiceAgent.CreateClient(multiregionManager.GetConfig().EdgeGraphQLUrl, scanConfig))
                {
                    // Runs before the query, so cloudConfig.AccessToken is read only after token
                    // processing.
                    lecAuthenticationManager.ProcessM2MToken(cloudConfig);

                    cleanUpRulesConfig = enterpriseServiceAgent.SiteConfig(gqlClient, cloudConfig.ClientKey.ToString(), cloudConfig.AccessToken, token);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("LCA GetCleanUpRulesConfig exception", ex.GetInnermostException());
                // On an exception the result is the freshly created CleanUpRulesConfig, carrying
                // only the innermost exception message.
                cleanUpRulesConfig.ErrorMessages.Add(ex.GetInnermostExceptionMessage());
            }

            return cleanUpRulesConfig;
        }


    }

}
