/*
 * Periodically reports locally stored auto-update outcomes to the auto-update API. Execute runs
 * only on a server that may fetch auto-updates. It then needs a license token, reachable API URLs
 * and complete license details, and returns early if any of these is missing. Each unsent history
 * record and each unsent error record becomes an AutoUpdatePhoneHome request. The matching
 * SendPhoneHomeRequest overload flags a record as sent only after an OK response, so records that
 * fail stay unsent and are picked up again on the next cycle.
 */
using JetBrains.Annotations;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.AutoUpdater;
using PrineMex.BL.Licenses.LicenseFactories;
using PrineMex.BL.Registry;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PhoneHome;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.Helper;
using PrineMex.IDL.AutoUpdater;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using PrineMex.Utilities.License.LicenseFactories;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Reflection;
using AutoUpdateStatus = PrineMex.Domain.Enums.AutoUpdateStatus;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Scheduled job whose cycle length comes from AutoUpdateSettings. Dependencies are injected
    /// once and shared by every run of Execute.
    /// </summary>
    public class AutoUpdatePhoneHomeJob : JobDefinition
    {
        private readonly IAutoUpdateApiManager _autoUpdateApiManager;
        private readonly IAutoUpdateHistoryRepository _autoUpdateHistoryRepository;
        private readonly IDbContextFactory _contextFactory;
        private readonly IScanConfig _scanConfig;
        private readonly IEncodedLicenseInformationSource _encodedLicenseInformationSource;
        private readonly ILicenseTokenManager _licenseTokenManager;
        private readonly IAutoUpdateErrorRepository _autoUpdateErrorRepository;
        private readonly IInternetAccessHelper _internetAccessHelper;
        /// <summary>
        /// The three API endpoints that must all be reachable before any request is sent. Built
        /// once in the constructor from the API manager's URLs.
        /// </summary>
        private readonly string[] _urlConnectionTest;

        public AutoUpdatePhoneHomeJob(IAutoUpdateApiManager autoUpdateApiManager, IAutoUpdateHistoryRepository autoUpdateHistoryRepository, IDbContextFactory contextFactory, 
            IScanConfig scanConfig, IEncodedLicenseInformationSource encodedLicenseInformationSource, ILicenseTokenManager licenseTokenManager, IAutoUpdateErrorRepository autoUpdateErrorRepository,
            IInternetAccessHelper internetAccessHelper)
            : base(TimeSpan.FromMinutes(AutoUpdateSettings.AutoUpdatePhoneHomeJobCycleInMinutes), nameof(AutoUpdatePhoneHomeJob), true)
        {
            _autoUpdateApiManager = autoUpdateApiManager ?? throw new ArgumentNullException(nameof(autoUpdateApiManager));
            _autoUpdateHistoryRepository = autoUpdateHistoryRepository ?? throw new ArgumentNullException(nameof(autoUpdateHistoryRepository));
            _contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _encodedLicenseInformationSource = encodedLicenseInformationSource ?? throw new ArgumentNullException(nameof(encodedLicenseInformationSource));
            _licenseTokenManager = licenseTokenManager ?? throw new ArgumentNullException(nameof(licenseTokenManager));
            _autoUpdateErrorRepository = autoUpdateErrorRepository ?? throw new ArgumentNullException(nameof(autoUpdateErrorRepository));
            // Unlike the other dependencies, this one is stored without a null check.
            _internetAccessHelper = internetAccessHelper;

            _urlConnectionTest = new[] {
                _autoUpdateApiManager.CheckForUpdateUrl,
                _autoUpdateApiManager.IsAliveUrl,
                _autoUpdateApiManager.PhoneHomeUrl
            };


            // Asks the base job to also run at startup, with a one-minute initial delay.
            TriggerOnStartup = true;
            InitialDelay = TimeSpan.FromMinutes(1);
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Both conditions must allow it. The server needs an auto-update type other than None
            // and must also be flagged as the auto-update fetcher. Otherwise the job ends without
            // logging.
            if (_scanConfig.TsysAsServersCache.ThisServer.AutoUpdateType == AutoUpdateType.None || !_scanConfig.TsysAsServersCache.ThisServer.IsAutoUpdateFetcher)
            {
                return;  //only phone home  if the server is allowed to do auto-updates.
            }

            Logger.LogSection(LogSection.AutoUpdating, LogLevel.Info, $"Phone home job started for server {_scanConfig.ThisServer}", LoggingType.UIandLog);

            try
            {
                // A single context serves the token lookup, both repository queries and the
                // license reads. The using declaration disposes it when the try block ends,
                // including on every early return.
                using var context = _contextFactory.Create(67, GetType().FullName, MethodBase.GetCurrentMethod()?.Name);
                // Execute is synchronous, so the async token lookup is blocked on.
                // ConfigureAwait(false) keeps the continuation off any captured synchronization
                // context.
                var autoUpdateLicenseToken = _licenseTokenManager
                    .GetLicenseTokenAsync(AutoUpdateSettings.AutoUpdateEnvironment, LogSection.AutoUpdating, TokenType.AutoUpdateApiToken, context).ConfigureAwait(false).GetAwaiter()
                    .GetResult();
                // A missing token or an empty token string stops the run, because every request
                // below carries this token.
                if (autoUpdateLicenseToken == null || string.IsNullOrEmpty(autoUpdateLicenseToken.Token))
                {
                    Logger.LogSection(LogSection.AutoUpdating, LogLevel.Info, "AutoUpdate license for AutoUpdatePhoneHome has not been found", LoggingType.UIandLog);
                    return;
                }

                // Key tells whether all URLs were reachable. Value holds the unreachable ones,
                // which are joined into the log message.
                var urlAccessResult = _internetAccessHelper.ServiceHasInternetAccessWithUnreachableUrls(_urlConnectionTest, LogSection.AutoUpdating, LogLevel.Warn, nameof(AutoUpdatePhoneHomeJob));
                if (!urlAccessResult.Key)
                {
                    Logger.LogSection(LogSection.AutoUpdating, LogLevel.Info,
                        $"The server {_scanConfig.ThisServer} can not phone home. There is not internet connection with the following urls: " +
                        $"{string.Join(",", urlAccessResult.Value)}", LoggingType.UIandLog);
                    return;
                }

                var unsentAutoUpdateHistory = _autoUpdateHistoryRepository.FindBy(x => !x.IsSentToApi, context);
                var unsentAutoUpdateErrors = _autoUpdateErrorRepository.FindBy(x => !x.IsSentToApi, context);

                // Execution continues after this message. With nothing pending, both loops below
                // simply run zero times.
                if (unsentAutoUpdateHistory.IsNullOrEmpty() && unsentAutoUpdateErrors.IsNullOrEmpty())
                {
                    Logger.LogSection(LogSection.AutoUpdating, LogLevel.Info, "There is no pending auto-update information to send", LoggingType.UIandLog);
                }

                // The license information is read from the raw connection behind the same context.
                // This needs the context to be an EF Core DbContext. If the cast fails, the outer
                // catch logs the exception.
                var databaseConnection = ((DbContext)context).Database.GetDbConnection();
                var licenceInformationDecoder = new LicenseInformationDecoder(_encodedLicenseInformationSource, new RegistryManager());
                var licenseInformation = licenceInformationDecoder.GetLicenseInformation(databaseConnection);
                var encodedLicenseInformation = _encodedLicenseInformationSource.GetInformation(databaseConnection);
                var orderReference = licenseInformation.OrderReference;
                var emailAddress = encodedLicenseInformation.OrderedByEmail;
                var licenseType = licenseInformation.Type;
                var userDomainName = Environment.UserDomainName;
                // The parse result is ignored. installId keeps whatever value TryParse leaves in
                // it.
                Guid.TryParse(_scanConfig.TsysConfig.Config.AssetState, out var installId);


                // Keys come from nameof, so the warning below lists variable names such as
                // orderReference and emailAddress.
                var parameters = new Dictionary<string, string>
                {
                    { nameof(orderReference), orderReference },
                    { nameof(emailAddress), emailAddress },
                    { nameof(licenseType), licenseType.ToString() },
                    { nameof(userDomainName), userDomainName },
                    { nameof(installId), installId.ToString() }
                };
                // Only null or empty values count as missing. For example, an empty OrderedByEmail
                // yields the warning "...missing: emailAddress" and no request is sent. The
                // dictionary's boolean values are not read; only its keys are used.
                var missingParameters = parameters.Where(x => string.IsNullOrEmpty(x.Value)).ToDictionary(x => x.Key, x => string.IsNullOrEmpty(x.Value));
                if (missingParameters.Any())
                {
                    Logger.Warn($"The auto-update phone home cannot be done because the following information are missing: {string.Join(",", missingParameters.Keys)}");
                    return;
                }

                // A history entry with status Completed is reported as InstallUpdate/Successful.
                // Every other status is reported as InstallUpdateFailed/Failed.
                foreach (var unsentHistoryEntry in unsentAutoUpdateHistory)
                {
                    var phoneHomeRequest = new AutoUpdatePhoneHome
                    {
                        ComponentDomainName = userDomainName,
                        ComponentName = _scanConfig.ThisServer,
                        ComponentType = AutoUpdatePhoneHome.AutoUpdateComponentType.Service,
                        Action = unsentHistoryEntry.Status == AutoUpdateStatus.Completed ?
                            AutoUpdatePhoneHome.AutoUpdateAction.InstallUpdate :
                            AutoUpdatePhoneHome.AutoUpdateAction.InstallUpdateFailed,
                        ActionResult = unsentHistoryEntry.Status == AutoUpdateStatus.Completed ?
                            AutoUpdatePhoneHome.AutoUpdateActionResult.Successful :
                            AutoUpdatePhoneHome.AutoUpdateActionResult.Failed,
                        OrderReference = orderReference,
                        Email = emailAddress,
                        LicenseType = (int)licenseType,
                        InstallId = installId,
                        SourceVersion = unsentHistoryEntry.PreviousVersionInternal,
                        DestinationVersion = unsentHistoryEntry.VersionInternal,
                        OsBuildNumber = unsentHistoryEntry.OsBuildNumber,
                        LastChanged = unsentHistoryEntry.InstallationDate,
                        FeedbackMessage = unsentHistoryEntry.InstallationFeedbackMessage,
                        AutoUpdateLicenseToken = autoUpdateLicenseToken.Token,
                        ConfigurationEnvironment = (int)AutoUpdateSettings.AutoUpdateEnvironment
                    };

                    SendPhoneHomeRequest(phoneHomeRequest, unsentHistoryEntry, null);
                }

                // Groups the unsent errors by target version, so each error's position within its
                // group can serve as an attempt number.
                var errorGroupsToBeSent = unsentAutoUpdateErrors.GroupBy(x => x.TargetVersion).ToList();

                foreach (var error in unsentAutoUpdateErrors)
                {
                    // Finds the error's zero-based position among the unsent errors that share its
                    // target version. For example, with three errors targeting the same version,
                    // the second one gets index 1 and is reported as attempt 2.
                    var errorsIndex =
                        errorGroupsToBeSent.Where(x => x.Key == error.TargetVersion).Select(x => x.ToList()).FirstOrDefault()?
                            .IndexOf(error);

                    // Error records are always reported as a failed install. The remaining fields
                    // are filled in after the initializer.
                    var errorPhoneHomeRequest = new AutoUpdatePhoneHome
                    {
                        ComponentDomainName = userDomainName,
                        ComponentName = _scanConfig.ThisServer,
                        ComponentType = AutoUpdatePhoneHome.AutoUpdateComponentType.Service,
                        Action = AutoUpdatePhoneHome.AutoUpdateAction.InstallUpdateFailed,
                        ActionResult = AutoUpdatePhoneHome.AutoUpdateActionResult.Failed,
                        OrderReference = orderReference,
                        Email = emailAddress,
                        LicenseType = (int)licenseType,
                        InstallId = installId,
                        SourceVersion = error.PreviousVersionInternal,
                        DestinationVersion = error.VersionInternal
                    };
                    // Error records carry no OS build number. The first unsent history entry's
                    // value is used, or the running OS version when there is no such entry.
                    errorPhoneHomeRequest.OsBuildNumber = unsentAutoUpdateHistory.FirstOrDefault()?.OsBuildNumber ?? Environment.OSVersion.Version.ToString();
                    errorPhoneHomeRequest.LastChanged = error.DateOccurred;
                    // Message format is "Failed n of max attempts on this update version. Error:
                    // ...". When no group matched and errorsIndex is null, -1 is printed.
                    // Otherwise errorsIndex + 1 is printed.
                    errorPhoneHomeRequest.FeedbackMessage = $"Failed {(errorsIndex == null ? -1 : errorsIndex + 1)} of {AutoUpdateSettings.AutoUpdateMaxAttempts} attempts on this update version. Error: {error.ErrorMessage}";
                    errorPhoneHomeRequest.AutoUpdateLicenseToken = autoUpdateLicenseToken.Token;
                    errorPhoneHomeRequest.ConfigurationEnvironment = (int)AutoUpdateSettings.AutoUpdateEnvironment;

                    SendPhoneHomeRequest(errorPhoneHomeRequest, error, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"The automatic update phone home job has failed. Error: {ex.GetInnermostExceptionMessage(string.Empty)}", ex);
            }
        }

        /// <summary>
        /// Sends one request for a history record. A null response and a non-OK response are both
        /// only logged, and the record's IsSentToApi flag stays false. Only an OK response sets the
        /// flag and persists it through the history repository. Both calls in Execute pass null as
        /// the context.
        /// </summary>
        private void SendPhoneHomeRequest([NotNull] AutoUpdatePhoneHome autoUpdatePhoneHomeRequest, [NotNull] AutoUpdateHistory autoUpdateHistory, [CanBeNull] IDbContext context)
        {
            var phoneHomeResponse = _autoUpdateApiManager.PhoneHome(autoUpdatePhoneHomeRequest);

            if (phoneHomeResponse == null)
            {
                Logger.LogSection(LogSection.AutoUpdating, LogLevel.Warn, $"The Phone Home task has failed for auto-update for id {autoUpdateHistory.Id}. The current update version is {autoUpdateHistory.PreviousVersion} and target version is {autoUpdateHistory.VersionInternal}.", LoggingType.UIandLog);
                return;
            }

            if (phoneHomeResponse.Ok)
            {
                // The flag is set before saving, so the persisted row no longer matches the
                // !IsSentToApi filter in later runs.
                autoUpdateHistory.IsSentToApi = true;
                _autoUpdateHistoryRepository.UpdateAndSave(autoUpdateHistory, context);

                Logger.LogSection(LogSection.AutoUpdating, LogLevel.Info, $"Phone Home successful for auto-update for id {autoUpdateHistory.Id}. The current update version is {autoUpdateHistory.PreviousVersion} and target version is {autoUpdateHistory.VersionInternal}. The request has been marked as sent.", LoggingType.UIandLog);
            }
            else
            {
                Logger.LogSection(LogSection.AutoUpdating, LogLevel.Warn, $"The request has failed for phone home of auto-update for id {autoUpdateHistory.Id}. The current update version is {autoUpdateHistory.PreviousVersion} and target version is {autoUpdateHistory.VersionInternal}. Message: {phoneHomeResponse.ErrorMessage ?? string.Empty}", LoggingType.UIandLog);
            }
        }

        /// <summary>
        /// Same flow as the history overload, but for an error record, which is flagged and saved
        /// through the error repository instead.
        /// </summary>
        private void SendPhoneHomeRequest(AutoUpdatePhoneHome autoUpdatePhoneHomeRequest, AutoUpdateError autoUpdateError, [CanBeNull] IDbContext context)
        {
            var phoneHomeResponse = _autoUpdateApiManager.PhoneHome(autoUpdatePhoneHomeRequest);

            if (phoneHomeResponse == null)
            {
                Logger.LogSection(LogSection.AutoUpdating, LogLevel.Warn, $"The Phone Home task has failed for auto-update error for id {autoUpdateError.Id}. The current update version is {autoUpdateError.PreviousVersion} and target version is {autoUpdateError.VersionInternal}.", LoggingType.UIandLog);
                return;
            }

            if (phoneHomeResponse.Ok)
            {
                // Marking the error as sent excludes it from later runs. It also drops out of the
                // group used to number attempts, so later errors for the same version start their
                // count from the remaining unsent ones.
                autoUpdateError.IsSentToApi = true;
                _autoUpdateErrorRepository.UpdateAndSave(autoUpdateError, context);
                Logger.LogSection(LogSection.AutoUpdating, LogLevel.Info, $"Phone Home successful for auto-update error for id {autoUpdateError.Id}. The current update version is {autoUpdateError.PreviousVersion} and target version is {autoUpdateError.VersionInternal}. The request has been marked as sent.", LoggingType.UIandLog);
            }
            else
            {
                Logger.LogSection(LogSection.AutoUpdating, LogLevel.Warn, $"The request has failed for phone home of auto-update error for id {autoUpdateError.Id}. The current update version is {autoUpdateError.PreviousVersion} and target version is {autoUpdateError.VersionInternal}. Message: {phoneHomeResponse.ErrorMessage ?? string.Empty}", LoggingType.UIandLog);
            }
        }
    }
}
