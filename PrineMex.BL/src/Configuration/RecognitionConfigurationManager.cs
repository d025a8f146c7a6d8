/*
 * Keeps one recognition configuration record per environment, holding a license token and the last
 * known internet-access state. Reads go through the private GetRecognitionConfiguration: a stored
 * record with an unexpired JWT is returned as is. A record with no token, or with an expired one,
 * leads to a re-read or a new record, a fresh token when the license cache reports a license, and
 * a save that marks it online. The save methods stamp LastInternetAccessCheck with the database
 * clock, and IsInternetCheckDue compares that stamp with the configured retry interval. Public
 * entry points wrap the caller's context in a ContextManager built from the context factory.
 */
using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Tokens.Jwt;
using System.Security.AccessControl;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;

using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Configuration;
using PrineMex.IDL.Configuration;
using PrineMex.ISA.CreateLicenseToken;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.License;

namespace PrineMex.BL.Configuration
{
    [CLSCompliant(false)]
    public class RecognitionConfigurationManager : IRecognitionConfigurationManager
    {
        private readonly IRecognitionConfigurationRepository _recognitionConfigurationRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        private readonly ICreateLicenseTokenManager _createLicenseTokenManager;
        private readonly IScanConfig _scanConfig;

        public RecognitionConfigurationManager(
            IRecognitionConfigurationRepository recognitionConfigurationRepository,
            IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService,
            ICreateLicenseTokenManager createLicenseTokenManager,
            IScanConfig scanConfig)
        {
            // Each dependency is null-checked here, so every later method uses the fields without
            // further checks.
            _recognitionConfigurationRepository = recognitionConfigurationRepository ?? throw new ArgumentNullException(nameof(recognitionConfigurationRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _createLicenseTokenManager = createLicenseTokenManager ?? throw new ArgumentNullException(nameof(createLicenseTokenManager));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        public bool IsAssetRecognitionEnabledForThisServer()
        {
            // Reads the per-server flag from the scan configuration's server cache; nothing is
            // stored in the database or in this class.
            return _scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition;
        }

        public bool IsInOfflineCooldown(IDbContext context)
        {
            // The using declaration disposes the manager when the method returns, after the
            // repository read below has completed.
            using var contextManager = new ContextManager(_dbContextFactory, context, null);

            var recognitionConfiguration = _recognitionConfigurationRepository.GetConfiguration(GetCurrentEnvironment(), contextManager.Context);
            return IsInternetCheckDue(recognitionConfiguration);
        }

        internal bool IsInternetCheckDue(RecognitionConfiguration recognitionConfiguration)
        {
            // With no record, or with a record that says the server is online, there is no
            // cooldown, so the result is false.
            if (recognitionConfiguration == null || recognitionConfiguration.HasInternetAccess)
                return false;

            // Both sides use the database clock, matching the save methods below. Example: last
            // check 10:00:00, interval 1 minute, database time 10:00:30 gives 30s < 1m, so true
            // (still in cooldown). At 10:01:00 the difference equals the interval, so false.
            return _dateTimeService.GetDatabaseDateTime() - recognitionConfiguration.LastInternetAccessCheck < GetOfflineRetryInterval();
        }

        private static ConfigurationEnvironment GetCurrentEnvironment()
        {
            var value = ConfigurationManager.AppSettings[ConfigurationKeys.Environment];
            // A missing setting falls back to Production. A present value must be an integer:
            // int.Parse throws on anything else, and the cast accepts numbers that match no
            // defined enum member.
            return value is null ? ConfigurationEnvironment.Production : (ConfigurationEnvironment)int.Parse(value);
        }

        /// <summary>
        /// Offline retry interval is 1 minute as default or app.config value.
        /// </summary>
        private static TimeSpan GetOfflineRetryInterval()
        {
            //Default timeout of 1 minute
            string configTimeout = ConfigurationManager.AppSettings[ConfigurationKeys.OfflineRetryInterval];

            // Examples: "5" gives 5 minutes; a missing value, "abc" or "-3" gives 1 minute; "0"
            // gives a zero interval, so the cooldown ends as soon as the database clock reaches
            // the stored check time.
            if (configTimeout is null || !int.TryParse(configTimeout, out int minutes) || minutes < 0)
            {
                minutes = 1; // Set to default is value is negative or cannot be parsed
            }

            return TimeSpan.FromMinutes(minutes);
        }

        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        [CLSCompliant(false)]
        public async Task<RecognitionConfiguration> GetRecognitionConfigurationIfEnabled(ConfigurationEnvironment environment, IDbContext context)
        {
            // Behaves exactly like GetRecognitionConfiguration below. Because of the using
            // declaration in an async method, the context manager is disposed only after the
            // awaited lookup, including any token fetch and save, has finished.
            using var contextManager = new ContextManager(_dbContextFactory, context, null);
            return await GetRecognitionConfiguration(environment, contextManager);
        }

        [CLSCompliant(false)]
        public async Task<RecognitionConfiguration> GetRecognitionConfiguration(ConfigurationEnvironment environment, IDbContext context)
        {
            using var contextManager = new ContextManager(_dbContextFactory, context, null);
            return await GetRecognitionConfiguration(environment, contextManager);
        }

        public void RemoveRecognitionConfiguration(RecognitionConfiguration config, IDbContext context)
        {
            using var contextManager = new ContextManager(_dbContextFactory, context, null);
            // The record is removed and saved in one repository call, so the deletion is persisted
            // before this method returns.
            _recognitionConfigurationRepository.RemoveAndSave(config, contextManager.Context);
        }

        private async Task<RecognitionConfiguration> GetRecognitionConfiguration(ConfigurationEnvironment environment, ContextManager contextManager)
        {
            // A non-null result here is a record whose token is present and not yet expired;
            // anything else has already been turned into null.
            var recognitionConfiguration = GetExistingRecognitionConfiguration(environment, contextManager.Context);

            if (recognitionConfiguration != null)
            {
                return recognitionConfiguration;
            }

            // Reached when there is no record, the token is empty, or the token had expired and
            // its record was deleted.
            return await GetAndSaveRecognitionConfiguration(environment, contextManager.Context);
        }

        private RecognitionConfiguration GetExistingRecognitionConfiguration(ConfigurationEnvironment environment, IDbContext context)
        {
            var recognitionConfiguration = _recognitionConfigurationRepository.GetConfiguration(environment, context);

            if (recognitionConfiguration == null)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Verbose,
                              @"No recognition configuration record found.", LoggingType.SingleLogging);
            }
            else if (string.IsNullOrEmpty(recognitionConfiguration.Token))
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Verbose, $@"Token not set in record.", LoggingType.SingleLogging);

                // A record with an empty token is discarded only for this lookup, not deleted.
                // GetAndSaveRecognitionConfiguration re-reads it and fills in that same row.
                recognitionConfiguration = null;
            }
            else if (!string.IsNullOrEmpty(recognitionConfiguration.Token))
            {
                // The JwtSecurityToken constructor only decodes the compact token; it checks no
                // signature, and it throws on a malformed string. If the token has no exp claim,
                // ValidTo is DateTime.MinValue, so the token counts as expired.
                var securityToken = new JwtSecurityToken(recognitionConfiguration.Token);
                if (securityToken.ValidTo <= _dateTimeService.GetUtcDateTime())
                {
                    Logger.LogSection(LogSection.Recognition, LogLevel.Verbose, $@"Previously retrieved token expired. Refetching token.", LoggingType.SingleLogging);
                    // The expired record is deleted before returning null, so the following
                    // re-read finds nothing and a new record is created.
                    DeleteRecognitionConfiguration(recognitionConfiguration, context);
                    recognitionConfiguration = null;
                }
            }

            return recognitionConfiguration;
        }

        private void DeleteRecognitionConfiguration(RecognitionConfiguration recognitionConfiguration, IDbContext context)
        {
            _recognitionConfigurationRepository.RemoveAndSave(recognitionConfiguration, context);
            Logger.LogSection(LogSection.Recognition, LogLevel.Verbose, "Deleted outdated 'Recognition configuration' record.", LoggingType.SingleLogging);
        }

        private async Task<RecognitionConfiguration> GetAndSaveRecognitionConfiguration(ConfigurationEnvironment environment, IDbContext context)
        {
            // The record is read again rather than passed in. After an expiry delete this lookup
            // returns null and a new record is built; an empty-token record is updated in place.
            var recognitionConfiguration = _recognitionConfigurationRepository.GetConfiguration(environment, context) ?? new RecognitionConfiguration();

            // Without a license, or when the fetch returns no token, the token stays as it was,
            // often empty. The record is still saved as online, and the next lookup will try
            // again.
            if (_scanConfig.LicenseCache.HasLicense)
            {
                var response = await _createLicenseTokenManager.FetchNewToken(environment, context, TokenType.Recognition);
                if (response != null && !string.IsNullOrEmpty(response.Token))
                {
                    recognitionConfiguration.Token = response.Token;
                }
            }

            recognitionConfiguration.Environment = environment;
            recognitionConfiguration.LastChanged = _dateTimeService.GetUtcDateTime();
            recognitionConfiguration.HasInternetAccess = true;
            // Marking the record online with a fresh database time clears any offline cooldown
            // that IsInternetCheckDue would report.
            recognitionConfiguration.LastInternetAccessCheck = _dateTimeService.GetDatabaseDateTime();
            // The entity returned by the repository replaces the local one, so callers get the
            // saved instance.
            recognitionConfiguration = _recognitionConfigurationRepository.AddOrUpdateAndSave(recognitionConfiguration, context);
            Logger.LogSection(LogSection.Recognition, LogLevel.Verbose, "Saved 'Recognition configuration' record.", LoggingType.SingleLogging);

            return recognitionConfiguration;
        }

        public void SaveHasInternetAccess(RecognitionConfiguration recognitionConfiguration, IDbContext context)
        {
            recognitionConfiguration.HasInternetAccess = true;
            recognitionConfiguration.LastInternetAccessCheck = _dateTimeService.GetDatabaseDateTime();
            // UpdateAndSave is used, so the record passed in is expected to be one that was
            // already stored.
            _recognitionConfigurationRepository.UpdateAndSave(recognitionConfiguration, context);
        }

        public void SaveHasNoInternetAccess(ConfigurationEnvironment environment, IDbContext context)
        {
            // When no record exists, one is created with an empty token so the offline state can
            // still be persisted. That empty token makes later lookups fetch a token.
            var recognitionConfiguration = _recognitionConfigurationRepository.GetConfiguration(environment, context) ?? new RecognitionConfiguration { Token = string.Empty, Environment = environment, LastChanged = _dateTimeService.GetUtcDateTime() };

            SaveHasNoInternetAccess(recognitionConfiguration, context);
        }

        public void SaveHasNoInternetAccess(RecognitionConfiguration recognitionConfiguration, IDbContext context)
        {
            recognitionConfiguration.HasInternetAccess = false;
            recognitionConfiguration.LastInternetAccessCheck = _dateTimeService.GetDatabaseDateTime();
            // AddOrUpdateAndSave covers both a new record from the overload above and an existing
            // one passed in directly.
            _recognitionConfigurationRepository.AddOrUpdateAndSave(recognitionConfiguration, context);
        }

        public DateTime GetLastCatalogBrandModelOsUpdate(ConfigurationEnvironment environment)
        {
            // Passes straight to the repository; unlike the methods above, no context is supplied
            // by the caller or wrapped here.
            return _recognitionConfigurationRepository.GetLastCatalogBrandModelOsUpdate(environment);
        }

        public DateTime GetLastCatalogSoftwareUpdate(ConfigurationEnvironment environment)
        {
            return _recognitionConfigurationRepository.GetLastCatalogSoftwareUpdate(environment);
        }

        public void UpdateRecognitionConfiguration(RecognitionConfiguration recognitionConfig)
        {
            // Passes null as the context, whereas the other save paths use a context supplied by
            // the caller.
            _recognitionConfigurationRepository.UpdateAndSave(recognitionConfig, null);
        }
    }
}
