/*
 * Scans AirWatch scanning targets that are flagged for a scan now, pulling organization groups and
 * their devices through the AirWatch manager and writing one scan-history entry per device.
 * Execute gates each run: it waits once for the first-run helper, then requires a license, no
 * pause, a server entry for this machine and feature access before calling ScanAirWatchTargets.
 * For each due target the credentials are tried in order until one yields groups. Whatever the
 * outcome, the target's LastScanned, ScanNow and ErrorText are then saved. The target cache is
 * forced to refresh after the loop so later runs see the saved values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Text;
using Ralvorix.EF.Toolkit;
using Ralvorix.Scanning;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.AirWatch;
using PrineMex.IBL.Helper;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;
using ScanMethod = PrineMex.Utilities.BaseClasses.ScanMethod;

namespace PrineMex.Jobs {
    public class AirWatchScanningJob : JobDefinition {
        private readonly IFirstRunHelper _firstRunHelper;
        private readonly IScanConfig _scanConfig;
        /// <summary>
        /// While true, Execute returns without scanning; Continue clears it.
        /// </summary>
        private bool _paused;
        /// <summary>
        /// Makes the outdated-license message appear only once per stretch of runs without feature
        /// access; it is reset as soon as access returns.
        /// </summary>
        private bool _licenseWarningLogged;
        /// <summary>
        /// Stays false if WaitForFirstRun throws, so the next run waits again; once set, later runs
        /// skip the wait.
        /// </summary>
        private bool _firstRunCompleted;
        private readonly IAirWatchManager _airWatchManager;
        private readonly IAirWatchScanningTargetRepository _airWatchScanningTargetRepository;
        private readonly IScanHistory _scanHistory;
        private readonly IDateTimeService _dateTimeService;
        private readonly IAssetFactory _assetFactory;
        private readonly IDbContextFactory _dbContextFactory;

        public AirWatchScanningJob(IScanConfig scanConfiguration, IDbContextFactory dbContextFactory, IAirWatchManager airWatchManager, IAirWatchScanningTargetRepository airWatchScanningTargetRepository, IScanHistory scanHistory, IDateTimeService dateTimeService, IAssetFactory assetFactory, IFirstRunHelper firstRunHelper)
            : base(TimeSpan.FromSeconds(10), null, true) {
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException("firstRunHelper");
            _scanConfig = scanConfiguration ?? throw new ArgumentNullException("scanConfiguration");
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            _airWatchManager = airWatchManager ?? throw new ArgumentNullException("airWatchManager");
            _airWatchScanningTargetRepository = airWatchScanningTargetRepository ?? throw new ArgumentNullException("airWatchScanningTargetRepository");
            _scanHistory = scanHistory ?? throw new ArgumentNullException("scanHistory");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            _assetFactory = assetFactory ?? throw new ArgumentNullException("assetFactory");
        }

        public void Continue() {
            _paused = false;
        }

        public override void Execute(JobExecutionResultEventArgs e) {
            if (!_firstRunCompleted) {
                // Blocks the job thread synchronously until the first-run task completes.
                _firstRunHelper.WaitForFirstRun().Wait();
                _firstRunCompleted = true;
            }

            // The checks run in this order: any license, then not paused with a server entry for
            // this machine, then feature access; only the last one logs anything when it fails.
            if (!_scanConfig.LicenseCache.HasLicense)
                return;
            if (_paused || _scanConfig.TsysAsServersCache.ThisServer == null)
                return;
            if (_scanConfig.LicenseCache.License.HasAccessToFeatures()) {
                _licenseWarningLogged = false;
                ScanAirWatchTargets();
            }
            else {
                if (!_licenseWarningLogged) {
                    Logger.LogSection(LogSection.SSTeamCityTrigger, LogLevel.Info, "Skipping AirWatch Scanning due to outdated unlimited asset license.");
                    _licenseWarningLogged = true;
                }
            }
        }

        /// <summary>
        /// An exception outside the per-credential try ends the whole pass: the remaining targets
        /// are skipped, the cache is not refreshed and only the error and the end message are
        /// logged.
        /// </summary>
        private void ScanAirWatchTargets() {
            try {
                var allTargets = _scanConfig.AirWatchScanningTargetCache.CachedItems;

                if (allTargets.IsNullOrEmpty() || allTargets.Count == 0)
                    return;

                // Only targets whose IsScanNow is true are kept; if none remain the method returns
                // before either the trigger or the end message is logged.
                allTargets = allTargets.Where(e => e.IsScanNow()).ToList();
                if (allTargets.Count == 0)
                    return;

                Logger.LogSection(LogSection.SSTeamCityTarget, LogLevel.Info, "ScanningJob: Trigger AirWatch scanning");
                foreach (AirWatchScanningTarget airWatchScanningTarget in allTargets) {
                    // Cleared first so a message from an earlier pass does not carry over, and so
                    // the check after the credential loop can tell whether this pass set one.
                    airWatchScanningTarget.ErrorText = string.Empty;

                    List<AirWatchOrganizationGroup> allTenants;

                    // Secure strings become plain text here, and a null display name, user name or
                    // password becomes an empty string.
                    List<SystemCredential> source1 = _scanConfig.CredentialManager.GetCredentialsForAirWatchTarget(airWatchScanningTarget.Id).Select(e => new SystemCredential(e.DisplayName ?? string.Empty, e.Username ?? string.Empty, e.Password == null ? string.Empty : MyStrings.SecureStringToString(e.Password)) {
                        ApiURL = e.ApiURL,
                        ApiKey = MyStrings.SecureStringToString(e.ApiKey),
                    }).ToList();

                    if (source1.IsNullOrEmpty()) {
                        airWatchScanningTarget.ErrorText = "No credentials found";
                        Logger.LogSection(LogSection.SSTeamCityTarget, LogLevel.Error, string.Format("No credentials found for scanning target '{0}'", airWatchScanningTarget.Id));
                    }
                    else {
                        Logger.LogSection(LogSection.SSTeamCityTarget, LogLevel.Info, string.Format("{0} credential(s) found for scanning target '{1}'", source1.Count, airWatchScanningTarget.Id));
                        var flag = false;
                        foreach (SystemCredential credential in source1) {
                            CredentialCheckResult credentialCheckResult = _airWatchManager.IsValidCredential(credential);
                            // An unreachable API stops trying further credentials for this target;
                            // results other than Valid, ConfigurationIssue and ServerUnavailable
                            // simply move on to the next credential.
                            if (credentialCheckResult == CredentialCheckResult.ServerUnavailable) {
                                airWatchScanningTarget.ErrorText = "Could not connect to the AirWatch API.";
                                break;
                            }
                            if (credentialCheckResult is CredentialCheckResult.Valid or CredentialCheckResult.ConfigurationIssue) {
                                try {
                                    // Basic-style token built from "user:password" in UTF-8 and
                                    // then Base64, e.g. user "u" and password "p" give "u:p",
                                    // which encodes to "dTpw".
                                    string tokenForAirWatchExport = Convert.ToBase64String(Encoding.UTF8.GetBytes(credential.Username + ":" + credential.Password));
                                    allTenants = _airWatchManager.ScanTarget(tokenForAirWatchExport, credential.ApiURL, credential.ApiKey);
                                    // An empty or null result leaves flag false and moves on to
                                    // the next credential.
                                    if (allTenants.IsNullOrEmpty())
                                        continue;

                                    using (var context = _dbContextFactory.Create(144, "Scan", "Service/Jobs/AirWatchScanningJob.cs")) {
                                        // The returned saved groups replace the fetched list, and
                                        // their devices' Asset links feed the history entries
                                        // written in the same context.
                                        allTenants = _airWatchManager.SaveAirWatchOrganizationGroups(allTenants, context);

                                        foreach (AirWatchOrganizationGroup awOG in allTenants) {
                                            foreach (AirWatchDevice awDevice in awOG.AirWatchDevices) {
                                                Asset myAsset = awDevice.Asset;
                                                LogAirWatchScan(myAsset, ScanMethod.AirWatch, context);
                                            }
                                        }
                                    }
                                    // The first credential that gets through saving and logging
                                    // wins, and no further credentials are tried.
                                    flag = true;
                                    break;
                                }
                                catch (AirWatchException) {
                                }
                                catch (Exception ex) {
                                    // Any other exception records its message on the target and is
                                    // logged, and then the next credential is tried; an
                                    // AirWatchException is dropped without any message.
                                    airWatchScanningTarget.ErrorText = ex.Message;
                                    Logger.LogSection(LogSection.SSTeamCityTarget, LogLevel.Error, ex);
                                }
                            }
                        }
                        // The fallback text is used only when nothing else set an error, e.g.
                        // every credential was rejected or returned no groups.
                        if (!flag && string.IsNullOrWhiteSpace(airWatchScanningTarget.ErrorText)) {
                            airWatchScanningTarget.ErrorText = "No valid credentials found";
                            Logger.LogSection(LogSection.SSTeamCityTarget, LogLevel.Error, string.Format("No valid or working credentials found for scanning target '{0}'", airWatchScanningTarget.Id));
                        }
                    }
                    using (var context = new ContextManager(_dbContextFactory, null, null, 177, "Scan", "Service/Jobs/AirWatchScanningJob.cs")) {
                        // Runs for every due target, whether it succeeded or not, so this pass
                        // always clears its ScanNow flag and stamps the database time.
                        airWatchScanningTarget.LastScanned = _dateTimeService.GetDatabaseDateTime();
                        airWatchScanningTarget.ScanNow = false;
                        // Truncates to 500 characters before saving, e.g. a 620-character
                        // exception message keeps its first 500; a null ErrorText compares as
                        // false and is left alone.
                        if (airWatchScanningTarget.ErrorText?.Length > 500)
                            airWatchScanningTarget.ErrorText = airWatchScanningTarget.ErrorText.Substring(0, 500);
                        _airWatchScanningTargetRepository.UpdateAndSave(airWatchScanningTarget, context.Context);
                    }
                }

                // Refreshes the cached targets so the next Execute filters on the saved ScanNow
                // and LastScanned values rather than stale ones.
                _scanConfig.AirWatchScanningTargetCache.ForceUpdate();
                Logger.LogSection(LogSection.SSTeamCityTarget, LogLevel.Info, "AirWatch scan completed.");
            }
            catch (Exception ex) {
                Logger.LogSection(LogSection.SSTeamCityTarget, LogLevel.Error, ex);
            }
            Logger.LogSection(LogSection.SSTeamCityTarget, LogLevel.Info, "ScanningJob: Ended AirWatch scanning");
        }

        /// <summary>
        /// Writes one scan-history entry for a device asset over the given context's underlying
        /// connection, so it shares the connection used to save the groups.
        /// </summary>
        private void LogAirWatchScan(Asset asset, ScanMethod scanMethod, IDbContext context) {
            var scanningAsset = _assetFactory.Create();
            scanningAsset.AssetID = asset.Id.ToString();
            scanningAsset.ScanMethod = scanMethod;
            scanningAsset.ScanMethodDescription = "AirWatch";
            // Uses the asset's Lasttried time when it has one, otherwise the current database
            // time.
            scanningAsset.LoggedOn = asset.Lasttried ?? _dateTimeService.GetDatabaseDateTime();
            _scanHistory.LogScan(scanningAsset, context.Database.GetDbConnection());
        }
    }
}
