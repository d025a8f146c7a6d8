/*
 * Serves a license JWT for an environment and token type, reusing a stored one while it is
 * unexpired and otherwise requesting a new one and saving it. GetLicenseTokenAsync is the entry
 * point: it maps the combined staging environment to Staging, wraps the caller's context in a
 * ContextManager and delegates to GetLicenseToken. That method first asks InternalGetLicenseToken
 * for a usable stored token, which also deletes an expired row, and only on null calls
 * FetchCurrentToken. FetchCurrentToken writes the new token into the existing row or a new entity,
 * saves it, then forces a privacy metrics run.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.Privacy;
using PrineMex.IDL.Base;
using PrineMex.IDL.Configuration;
using PrineMex.ISA.CreateLicenseToken;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.BL.Configuration
{
    [System.CLSCompliant(false)]
    public class LicenseTokenManager : ILicenseTokenManager
    {
        private readonly ILicenseTokenRepository licenseTokenRepository;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IDateTimeService dateTimeService;
        private readonly ICreateLicenseTokenManager createLicenseTokenManager;
        private readonly IPrivacyManager privacyManager;

        public LicenseTokenManager(ILicenseTokenRepository licenseTokenRepository,
            IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, ICreateLicenseTokenManager createLicenseTokenManager, IScanConfig scanConfig, IPrivacyManager privacyManager)
        {
            this.licenseTokenRepository = licenseTokenRepository ?? throw new ArgumentNullException(nameof(licenseTokenRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.createLicenseTokenManager = createLicenseTokenManager ?? throw new ArgumentNullException(nameof(createLicenseTokenManager));
            this.privacyManager = privacyManager ?? throw new ArgumentNullException(nameof(privacyManager));
        }

        public async Task<LicenseToken> GetLicenseTokenAsync(
            ConfigurationEnvironment environment,
            LogSection logSection,
            TokenType tokenType,
            IDbContext context)
        {
            // Staging and its integration tests share one token, so a
            // StagingAndStagingIntegrationtests request reads and stores the row under Staging.
            environment = environment == ConfigurationEnvironment.StagingAndStagingIntegrationtests
                ? ConfigurationEnvironment.Staging
                : environment;

            try
            {
                // Because the call is awaited inside the using scope, the ContextManager is
                // disposed only after the whole lookup or fetch has finished.
                using var dbCm = new ContextManager(this.dbContextFactory, context);
                return await GetLicenseToken(environment, logSection, tokenType, dbCm);
            }
            catch (Exception exception)
            {
                Logger.Error($"{nameof(LicenseTokenManager)}.{nameof(GetLicenseTokenAsync)}:Failed to get licensetoken from database for {tokenType}", exception);
                // Failures, including a malformed stored JWT that cannot be parsed, are logged
                // here and then rethrown with their original stack.
                throw;
            }
        }

        private async Task<LicenseToken> GetLicenseToken(
            ConfigurationEnvironment environment,
            LogSection logSection,
            TokenType tokenType,
            ContextManager dbContext)
        {
            // Null here covers three cases: no row, a row with an empty token, or a row whose
            // token has expired.
            var currentToken = InternalGetLicenseToken(environment, logSection, tokenType, dbContext.Context);
            if (currentToken != null)
            {
                return currentToken;
            }
            Logger.LogSection(logSection, LogLevel.Trace, $"No license token found for {tokenType} in database. Fetching a new one.");
            return await FetchCurrentToken(environment, tokenType, dbContext.Context);
        }

        private LicenseToken InternalGetLicenseToken(
            ConfigurationEnvironment environment,
            LogSection logSection,
            TokenType tokenType,
            IDbContext context)
        {
            Logger.LogSection(logSection, LogLevel.Trace, $"Getting licensetoken for {tokenType} from repository");
            var currentToken = licenseTokenRepository
                .GetLicenseTokenByEnvironmentAndTokenType(environment, tokenType, context);

            if (currentToken == null)
            {
                Logger.LogSection(logSection, LogLevel.Trace, $"No licensetoken found for {tokenType} in database. Fetching a new one.");
                return null;
            }
            // An empty token is not deleted, only treated as missing; FetchCurrentToken later
            // reloads that same row and overwrites its token.
            if (string.IsNullOrEmpty(currentToken.Token))
            {
                Logger.LogSection(logSection, LogLevel.Trace, $"Found an empty stored {tokenType}. Fetching a new one.");
                currentToken = null;
            }
            else if (new JwtSecurityToken(currentToken.Token).ValidTo <= dateTimeService.GetUtcDateTime())
            {
                // The JWT is only parsed, not validated; its ValidTo, from the exp claim, at or
                // before the current UTC time counts as expired, so a token expiring exactly now
                // is dropped.
                Logger.LogSection(logSection, LogLevel.Trace, $"{tokenType} found in the database, but it has expired");
                // The delete is saved at once, so the following fetch finds no row and stores the
                // new token as a new entity.
                RemoveLicenseToken(currentToken, context);
                currentToken = null;
            }
            else
            {
                Logger.LogSection(logSection, LogLevel.Trace, $"Found a valid stored {tokenType}.");
            }
            return currentToken;
        }

        private void RemoveLicenseToken(LicenseToken token, IDbContext context)
        {
            licenseTokenRepository.RemoveAndSave(token, context);
            Logger.LogSection(LogSection.LicenseToken, LogLevel.Trace, $"Success deleting expired {token.TokenType} from database.");
        }

        private async Task<LicenseToken> FetchCurrentToken(
            ConfigurationEnvironment environment,
            TokenType tokenType,
            IDbContext context)
        {
            // A null result yields null. A message without a token yields an unsaved LicenseToken
            // that carries only ErrorMessage. No token and no message also yields null.
            var cmResult = await createLicenseTokenManager.FetchNewToken(environment, context, tokenType);
            if (cmResult == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(cmResult.Token) && !string.IsNullOrEmpty(cmResult.Message))
            {
                return new LicenseToken
                {
                    ErrorMessage = cmResult.Message,
                };
            }

            if (string.IsNullOrEmpty(cmResult.Token))
            {
                return null;
            }

            // The row is looked up again so an existing entry, such as one holding an empty token,
            // is updated instead of being added as a duplicate.
            var currentToken = licenseTokenRepository.GetLicenseTokenByEnvironmentAndTokenType(environment, tokenType, context)
                ?? new LicenseToken();

            currentToken.Token = cmResult.Token;
            currentToken.Environment = environment;
            currentToken.LastChanged = dateTimeService.GetUtcDateTime();
            currentToken.TokenType = tokenType;
            // The cast selects the AddOrUpdateAndSave of IRepositoryBase, and the entity it
            // returns replaces the local one and is what callers receive.
            currentToken = ((IRepositoryBase<LicenseToken>)this.licenseTokenRepository).AddOrUpdateAndSave(currentToken, context);

            // Metrics run with ForceMetrics.True only after a new token has been stored, never
            // when a valid stored token is reused.
            await privacyManager.RunMetricsAsync(ForceMetrics.True);
            Logger.LogSection(LogSection.LicenseToken, LogLevel.Trace, "Success fetching new token from license server and storing the token in the database");

            return currentToken;
        }
    }
}
