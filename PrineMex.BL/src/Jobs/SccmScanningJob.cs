/*
 * Scans SCCM scanning targets every 10 seconds. The first run blocks until first-run processing
 * finishes. Later runs skip when interrupted, when this server has no entry, or when the
 * migrate-to-cloud toggle is on and a MigrateToNetworkDiscovery value exists. With feature access
 * the job scans; otherwise it logs the expired license once until access returns. A scan takes the
 * cached targets marked ScanNow. For each one it registers a progress entry, tries target-specific
 * and then global credentials until one scan succeeds, saves the outcome and clears ScanNow,
 * removes the entry, and finally refreshes the target cache.
 */
using System.Data;
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Sccm;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Jobs;

public sealed class SccmScanningJob : JobDefinition
{
    #region Fields

    private readonly IFirstRunHelper _firstRunHelper;
    private readonly IScanProgress _scanProgress;
    private readonly IScanConfig _scanConfiguration;
    /// <summary>
    /// Set by Interrupt and cleared by Continue. It is only checked at the start of Execute, so a
    /// scan already running finishes all its targets.
    /// </summary>
    private bool _toStop;
    /// <summary>
    /// Keeps the expired-license message to one per period without access. It is reset whenever the
    /// license grants access again.
    /// </summary>
    private bool _loggedLicenseExpired;
    /// <summary>
    /// Makes the first-run wait happen only once for the lifetime of the job.
    /// </summary>
    private bool _firstRunHelperCompleted;
    private readonly ISccmScanningManager _sccmScanningManager;
    private readonly ISccmScanningTargetRepository _sccmScanningTargetRepository;
    private readonly IDbContextFactory _dbContextFactory;
    private readonly IDateTimeService _dateTimeService;

    #endregion

    #region Constructors

    public SccmScanningJob(IScanConfig scanConfiguration,
        ISccmScanningManager sccmScanningManager,
        ISccmScanningTargetRepository sccmScanningTargetRepository,
        IDbContextFactory dbContextFactory,
        IDateTimeService dateTimeService,
        IFirstRunHelper firstRunHelper,
        IScanProgress scanProgress)
        : base(TimeSpan.FromSeconds(10))
    {
        _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
        _scanProgress = scanProgress;
        _scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
        _sccmScanningManager = sccmScanningManager ?? throw new ArgumentNullException(nameof(sccmScanningManager));
        _sccmScanningTargetRepository = sccmScanningTargetRepository ?? throw new ArgumentNullException(nameof(sccmScanningTargetRepository));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    #endregion

    public void Interrupt()
    {
        _toStop = true;
    }

    public void Continue()
    {
        _toStop = false;
    }

    public override void Execute(JobExecutionResultEventArgs args)
    {
        // During FirstRun both the sccm scan processor and the scan processor get called (because first run doesn't respect
        // the Enabled setting).  Wait here so that the scan processor threads can start first.
        if (!_firstRunHelperCompleted)
        {
            // Blocks the job thread synchronously until the first-run task completes.
            _firstRunHelper.WaitForFirstRun().Wait();
            _firstRunHelperCompleted = true;
        }

        // A null ThisServer skips the run silently.
        if (_toStop || _scanConfiguration.TsysAsServersCache.ThisServer == null) return;

        // When the toggle is on and the setting has a value, the run returns before the license
        // check, so no SCCM scan happens and this message is logged on every 10-second run.
        if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
        {
            if (_scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery.HasValue)
            {
                Logger.LogSection(LogSection.MigrateToCloud, LogLevel.Information, string.Format("{0} enabled - ConfigurationReader: config already detected", nameof(FeatureTogglesProvider.IsMigrateToCloudEnabled)), LoggingType.File);
                return;
            }
        }
        
        // Success resets the license flag, so a later loss of access is logged again.
        if (_scanConfiguration.LicenseCache.License.HasAccessToFeatures())
        {
            _loggedLicenseExpired = false;
            Scan();
            return;
        }

        if (!_loggedLicenseExpired)
        {
            Logger.LogSection(LogSection.Sccm, LogLevel.Information, "Can't scan for SCCM, License Expired", LoggingType.File);
            _loggedLicenseExpired = true;
        }
    }

    private void Scan()
    {
        try
        {
            //open a connection from the pool and close it immediately
            //this will tell the pool to open more connections if there are less then the minimum.
            using (IDbConnection con = DB.Instance.NewDbConnection(90))
            {
                DB.Instance.OpenConn(con);
                // Returning here, or at either empty-target check below, also skips the "Ending
                // SCCM Scan" log at the end.
                if (_scanConfiguration.ShouldStopAssetCreation(con))
                {
                    return;
                }
            }

            var sccmScanningTargets = _scanConfiguration.SccmScanningTargetCache.CachedItems;
            // Only targets whose ScanNow flag is set are processed; each one has that flag cleared
            // when it is saved below.
            if (sccmScanningTargets.IsNullOrEmpty() || sccmScanningTargets.Count == 0) return;

            sccmScanningTargets = sccmScanningTargets.Where(target => target.ScanNow).ToList();
            if (sccmScanningTargets.Count == 0) return;

            Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Information, "Starting SCCM scan", LoggingType.File);

            // Global SCCM credentials that pass ValidateForCredentialTest are gathered once and
            // reused for every target.
            var globalCreds = _scanConfiguration.CredentialManager.GetCredentialsForType(CredentialType.SCCM).Where(cred => cred.ValidateForCredentialTest()).ToList();

            foreach (SccmScanningTarget sccmScanningTarget in sccmScanningTargets)
            {
                // A fresh GUID identifies this target's progress entry. It is added here and
                // removed in the finally block even if processing throws.
                var fakeScanId = Guid.NewGuid().ToString();
                _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.SccmScanStatus, ScannedBy.ScanningTarget, null, fakeScanId, DbAction.Add);

                try
                {
                    Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Information, $"Attempting to scan '{sccmScanningTarget.Name}'", LoggingType.File);
                    // Union keeps order and drops duplicates, so target-specific credentials are
                    // tried first and global ones follow unless already present.
                    var applicableCreds = _scanConfiguration.CredentialManager
                        .GetCredentialsForSccmTarget(sccmScanningTarget.Id)
                        .Where(c => c.ValidateForCredentialTest())
                        .Union(globalCreds)
                        .ToList();

                    // Cleared so that an error from a previous scan does not survive a successful
                    // one.
                    sccmScanningTarget.ErrorText = string.Empty;

                    if (applicableCreds.IsNullOrEmpty())
                    {
                        sccmScanningTarget.ErrorText = "No SCCM credentials found";
                        Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Error, $"There are no credentials for target '{sccmScanningTarget.Name}'", LoggingType.File);
                    }
                    else
                    {
                        Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Information, $"Credentials found ({applicableCreds.Count}) for target '{sccmScanningTarget.Name}'", LoggingType.File);

                        var scannedWithSuccess = false;
                        var credentialErrors = new CredentialCheckSummary();

                        // Per credential: incomplete data is recorded and skipped; an OtherFailure
                        // probe result is recorded and ends the loop for all remaining
                        // credentials; any other non-Ok result moves on; Ok proceeds to a scan
                        // with that credential alone.
                        foreach (ICredential cred in applicableCreds)
                        {
                            var missingField = CredentialCompleteness.DescribeMissingSccmData(cred);
                            if (missingField != null)
                            {
                                credentialErrors.AddEmptyResult(cred.DisplayName, missingField);
                                Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Information,
                                    $"Skipping SCCM credential '{cred.DisplayName}' for target '{sccmScanningTarget.Name}': {missingField}", LoggingType.File);
                                continue;
                            }

                            // Null name, username or password become empty strings before the
                            // probe.
                            var systemCredential = new SystemCredential(cred.DisplayName ?? string.Empty, cred.Username ?? string.Empty, cred.Password.SecureStringToString() ?? string.Empty);

                            CredentialCheckOutcome connOutcome = _sccmScanningManager.IsValidCredential(sccmScanningTarget.Name, systemCredential);
                            if (connOutcome.Result == CredentialCheckResult.OtherFailure)
                            {
                                credentialErrors.AddFailure(cred.DisplayName, connOutcome);
                                Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Information,
                                    $"Pre-flight WMI/NetApi probe to '{sccmScanningTarget.Name}' failed ({connOutcome.Describe()}). Skipping remaining SCCM credentials. Check that the SCCM SMS Provider host is reachable, RPC port 135 is open, and that Windows RPC Service (RpcSs) is running.", LoggingType.File);
                                break;
                            }

                            if (connOutcome.Result != CredentialCheckResult.Ok)
                            {
                                credentialErrors.AddFailure(cred.DisplayName, connOutcome);
                                continue;
                            }

                            try
                            {
                                SccmScanResult? scanResult = _sccmScanningManager.Scan(sccmScanningTarget.Name, new List<SystemCredential>() { systemCredential });

                                if (scanResult == null)
                                {
                                    credentialErrors.AddEmptyResult(cred.DisplayName, "Failed to scan, check logging for errors");
                                    continue;
                                }

                                if (!scanResult.ValidCredentialFound)
                                {
                                    credentialErrors.AddEmptyResult(cred.DisplayName, scanResult.ScanningTargetErrors.IsNullOrEmpty() 
                                        ? "No valid credential found, if these are correct, check logging for errors" 
                                        : string.Join(" | ", scanResult.ScanningTargetErrors));
                                    continue;
                                }

                                // Success is counted even when the result carries target errors.
                                // In that case those errors become ErrorText and the result is not
                                // saved.
                                scannedWithSuccess = true;

                                if (!scanResult.ScanningTargetErrors.IsNullOrEmpty())
                                {
                                    sccmScanningTarget.ErrorText = string.Join(" | ", scanResult.ScanningTargetErrors);
                                }
                                else
                                {
                                    var siteCount = scanResult.SccmServer?.SccmSites?.Count ?? 0;
                                    var deviceCount = scanResult.SccmServer?.SccmSites?.Sum(s => s.SccmDevices.Count) ?? 0;
                                    Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Information, $"Found {siteCount} SCCM sites and {deviceCount} SCCM devices", LoggingType.File);
                                    _sccmScanningManager.SaveScanResult(scanResult);
                                }
                            }
                            catch (Exception exInner)
                            {
                                // If SaveScanResult throws after the flag was set, the loop still
                                // ends below and the summary is not written.
                                credentialErrors.AddEmptyResult(cred.DisplayName, exInner.GetInnermostExceptionMessage(string.Empty));
                                Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Error, exInner);
                            }

                            // The first successful scan ends the credential loop.
                            if (scannedWithSuccess) break;
                        }

                        // The summary is written only when no credential succeeded and no target
                        // error text was set. For example, credential A missing data and
                        // credential B rejected both appear in it.
                        if (!scannedWithSuccess && string.IsNullOrWhiteSpace(sccmScanningTarget.ErrorText))
                        {
                            sccmScanningTarget.ErrorText = credentialErrors.ToErrorText();
                            Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Error,
                                $"SCCM scan of '{sccmScanningTarget.Name}' failed after trying all credentials: {credentialErrors.ToLogText()}", LoggingType.File);
                        }
                    }

                    // The target is saved whatever the outcome: with no credentials, after
                    // failures, or after success. An exception here escapes to the outer catch
                    // after the finally block, which stops the remaining targets and skips the
                    // cache refresh.
                    using (IDbContext dbContext = _dbContextFactory.Create(224))
                    {
                        sccmScanningTarget.LastScanned = _dateTimeService.GetDatabaseDateTime();
                        sccmScanningTarget.ScanNow = false;
                        // ErrorText is truncated before saving.
                        sccmScanningTarget.ErrorText = CredentialCheckSummary.Truncate(sccmScanningTarget.ErrorText);
                        _sccmScanningTargetRepository.UpdateAndSave(sccmScanningTarget, dbContext);
                    }
                }
                finally
                {
                    _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.SccmScanStatus, ScannedBy.ScanningTarget, null, fakeScanId, DbAction.Remove);
                }
            }
            // Runs once, after every selected target has been processed without an escaping
            // exception.
            _scanConfiguration.SccmScanningTargetCache.ForceUpdate(null);
        }
        catch (Exception ex)
        {
            // Any escaping exception ends processing of the remaining targets; it is logged here,
            // and the ending message still follows.
            Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Error, ex);
        }

        Logger.LogSection(LogSection.SccmScanningJob, LogLevel.Information, "Ending SCCM Scan", LoggingType.File);
    }
}
