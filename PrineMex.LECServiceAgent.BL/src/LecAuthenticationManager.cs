/*
 * Obtains machine-to-machine OAuth access tokens for a cloud configuration and saves the result.
 * CheckValidTokenAndUpdate asks ProcessM2MToken for a new token only when the stored one is no
 * longer valid at database time. ProcessM2MToken builds the request from the configuration's
 * client credentials and from the multiregion manager's authentication URL and audience, then
 * calls the endpoint through a retry wrapper. It then writes either the new token and its expiry,
 * or a deleted and deprecated state, and refreshes the cloud-config cache. Two lock objects
 * serialize these steps and are taken in the order validate, then process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Threading;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.ISA.OAuthToken;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.BL;
using PrineMex.LECServiceAgent.Domain.LecListener;

namespace PrineMex.LECServiceAgent.BL
{
    public class LecAuthenticationManager : ILecAuthenticationManager
    {
        #region Fields

        private readonly IOAuthTokenServiceAgent _oAuthTokenServiceAgent;
        private readonly ISystemUpdateRepository _systemUpdateRepository;

        private readonly ICloudConfigurationManager _cloudConfigurationManager;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        private readonly IMultiregionManager _multiregionManager;

        /// <summary>
        /// Serializes the validity check with any refresh it triggers. A second caller passing the
        /// same configuration object checks it only after the first caller has written the new
        /// expiry onto it.
        /// </summary>
        private readonly object _validateTokenLock = new();
        /// <summary>
        /// Serializes token requests and database writes, including direct calls to ProcessM2MToken
        /// that skip the validity check.
        /// </summary>
        private readonly object _processTokenLock = new();

        #endregion

        #region Constructor

        public LecAuthenticationManager(
            IScanConfig scanConfig,
            ICloudConfigurationManager cloudConfigurationManager,
            IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService,
            IOAuthTokenServiceAgent oAUthTokenServiceAgent,
            ISystemUpdateRepository systemUpdateRepository,
            IMultiregionManager multiregionManager)
            : base()
        {
            _cloudConfigurationManager = cloudConfigurationManager ?? throw new ArgumentNullException("cloudConfigurationManager");
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");

            _oAuthTokenServiceAgent = oAUthTokenServiceAgent ?? throw new ArgumentNullException(nameof(oAUthTokenServiceAgent));
            _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
            _multiregionManager = multiregionManager ?? throw new ArgumentNullException(nameof(multiregionManager));
        }
        #endregion

        #region Methods
        public void CheckValidTokenAndUpdate(CloudConfiguration cloudConfig)
        {
            lock (_validateTokenLock)
            {
                // A null configuration is ignored here without logging, unlike ProcessM2MToken,
                // which warns.
                if (cloudConfig != null && !cloudConfig.IsValidToken(_dateTimeService.GetDatabaseDateTime()))
                {
                    ProcessM2MToken(cloudConfig);
                }
            }
        }

        /// <summary>
        /// Calls the OAuth endpoint, retrying when the installation is not found.
        /// Up to 3 attempts with a configurable pause between retries.
        /// </summary>
        private OAuthTokenInfo GetOAuthTokenFromEndpointWithRetry(OAuthRequestOptions requestOptions)
        {
            // With the default of 15 seconds, two failed attempts add 30 seconds of sleep before
            // the third attempt.
            TimeSpan pauseBetweenRetries = TimeSpan.FromSeconds(LecSettings.LecPauseBetweenAuthenticationIssues);

            // The loop has no exit condition: it ends either by returning a token or by letting an
            // exception escape. InstallationNotFoundException is caught only while attempt is
            // below 3, so the third failure propagates to the caller. Any other exception
            // propagates on the first attempt.
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return _oAuthTokenServiceAgent.GetOAuthTokenFromEndpoint(requestOptions);
                }
                catch (InstallationNotFoundException ex) when (attempt < 3)
                {
                    Logger.AlwaysLogSection(LogSection.LecCloudFeature, LogLevel.info, $"OAuth token retrieval attempt {attempt} of {3} failed with InstallationNotFound. Retrying in {pauseBetweenRetries.TotalSeconds} seconds. Error: {SanitizeExceptionMessage(ex.Message)}");
                    // Sleeps on the calling thread while it still holds the token locks, so other
                    // callers wait through the pause.
                    Thread.Sleep(pauseBetweenRetries);
                }
            }
        }

        /// <summary>
        /// Flattens and truncates exception messages so they stay readable in logs.
        /// </summary>
        private static string SanitizeExceptionMessage(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
            {
                return "Unknown error";
            }

            // Flatten newlines and truncate to keep logs readable and safe
            string sanitized = message.Replace('\r', ' ').Replace('\n', ' ').Trim();
            // Example: a 600-character message becomes its first 512 characters plus "...", 515
            // characters in all. A message of exactly 512 characters is returned as is.
            return sanitized.Length > 512 ? sanitized.Substring(0, 512) + "..." : sanitized;
        }

        public void ProcessM2MToken(CloudConfiguration cloudConfig)
        {
            lock (_processTokenLock)
            {
                if (cloudConfig != null)
                {
                    // Without both credentials no request is made and nothing is written, so the
                    // stored token and status stay as they were.
                    if (String.IsNullOrWhiteSpace(cloudConfig.ClientId) || String.IsNullOrWhiteSpace(cloudConfig.ClientSecret))
                    {
                        Logger.AlwaysLogSection(LogSection.LecCloudFeature, LogLevel.warning, $"Missing ClientId or ClientSecret information for {cloudConfig.InstallationName}.");

                        return;
                    }

                    Logger.LogSection(LogSection.LecCloudFeature, LogLevel.trace, $"ClientId: {Constants.CloudPlatform} {cloudConfig.ClientIdInternal} ********");

                    var cloudConfigProperties = new Dictionary<string, object>();

                    // The endpoint and audience come from the multiregion configuration, not from
                    // the cloud configuration itself.
                    var authenticationEndpoint = _multiregionManager.GetConfig().AuthenticationUrl;
                    var authAudience = _multiregionManager.GetConfig().AuthenticationAudience;
                    bool postUpdateAlert = false;

                    OAuthRequestOptions requestOptions = new OAuthRequestOptions()
                    {
                        Endpoint = authenticationEndpoint,
                        ClientId = cloudConfig.ClientId,
                        ClientSecret = cloudConfig.ClientSecret,
                        Audience = authAudience
                    };

                    try
                    {
                        OAuthTokenInfo tokenInfo = GetOAuthTokenFromEndpointWithRetry(requestOptions);

                        // Expiry is measured on the database clock, the same clock
                        // CheckValidTokenAndUpdate checks against. For example, ExpiresIn 3600 at
                        // 10:00 gives 11:00.
                        cloudConfig.AccessTokenValidUntil = _dateTimeService.GetDatabaseDateTime().AddSeconds(tokenInfo.ExpiresIn);
                        cloudConfig.AccessToken = tokenInfo.Token;

                        Logger.LogSection(LogSection.LecCloudFeature, LogLevel.trace, $"Token will expire on {Helper.DateTimeService.DefaultLogFormat(cloudConfig.AccessTokenValidUntil.Value)}.");

                        // The stored value is AccessTokenInternal, read back after AccessToken was
                        // set.
                        cloudConfigProperties.Add(CloudConfiguration.CloudConfigurationPropertyName.AccessToken, cloudConfig.AccessTokenInternal);
                        cloudConfigProperties.Add(CloudConfiguration.CloudConfigurationPropertyName.AccessTokenValidUntil, cloudConfig.AccessTokenValidUntil);
                    }
                    catch (InstallationNotFoundException installationException)
                    {
                        // Reached only after the retry wrapper has used all 3 attempts, and the
                        // configuration is then marked deleted and deprecated. Other exception
                        // types are not caught here, so they skip the database write below.
                        cloudConfigProperties.Add(CloudConfiguration.CloudConfigurationPropertyName.IsDeleted, true);
                        cloudConfigProperties.Add(CloudConfiguration.CloudConfigurationPropertyName.DeleteAction, CloudConfigurationDeleteAction.DoNothing);
                        cloudConfigProperties.Add(CloudConfiguration.CloudConfigurationPropertyName.Status, CloudConfigurationStatus.Deprecated);
                        postUpdateAlert = true;

                        Logger.AlwaysLogSection(LogSection.LecCloudFeature,
                            LogLevel.warning,
                            $"Status CloudConfiguration (Failed Auth Retries: {3}) - ErrorMessage: [ Authenticate Endpoint: {authenticationEndpoint} " +
                            $"CloudAudience: {authAudience} Region: {cloudConfig.Region} ScanningServerName: {cloudConfig.ScanningServerName} InstallationName: {cloudConfig.InstallationName} ] - {SanitizeExceptionMessage(installationException.Message)}");
                    }

                    // Runs on both outcomes: the dictionary holds either the token and expiry pair
                    // or the three deprecation values. The cache refresh through the system update
                    // repository follows the write.
                    using (var db = _dbContextFactory.Create())
                    {
                        _cloudConfigurationManager.UpdateMultipleConfigProperties(cloudConfig, cloudConfigProperties, db);
                        _systemUpdateRepository.UpdateCacheItems(null, SystemUpdate.CloudConfig);
                    }

                    // postUpdateAlert only selects this trace line and triggers no other action.
                    if (postUpdateAlert == false)
                    {
                        Logger.LogSection(LogSection.LecCloudFeature, LogLevel.trace, $"Validated token was created.");
                    }

                    return;
                }

                // Reached only for a null configuration.
                Logger.Warn(Constants.CloudAbbreviation + " Configuration is missing. Can't get Authentication-token.");
            }
        }

        #endregion
    }
}
