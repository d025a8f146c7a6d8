/*
 * Runs as a job that is handed a ten-second interval, scanning the Intune targets flagged ScanNow.
 * Execute gates each run: it needs cached targets, a basic-auth sunset date that hasn't expired
 * (otherwise enabled targets are disabled), a one-time first-run wait, no interrupt, a server
 * entry, no pending network-discovery migration and a license. ScanTargets then tries each
 * target's credentials until one scans and saves a container, and records an error text otherwise.
 * It stamps and persists every target it reaches and refreshes the cache. _targets is replaced on
 * each Execute and read by both helpers, so they only work after Execute assigns it.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Intune;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Intune;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.Jobs;

public sealed class IntuneScanningJob : JobDefinition
{
    private readonly IFirstRunHelper _firstRunHelper;
    private readonly IScanProgress _scanProgress;
    private readonly IScanConfig _scanConfig;
    /// <summary>
    /// Set by Interrupt and cleared by Continue. While set, Execute returns before scanning, but a
    /// ScanTargets pass already running is not stopped by this flag.
    /// </summary>
    private bool _interrupted;
    /// <summary>
    /// Keeps the missing-license message to one log per unlicensed stretch. It is reset as soon as
    /// the license grants access again.
    /// </summary>
    private bool _licenseWarningLogged;
    /// <summary>
    /// Becomes true only after the first-run wait returns. If the wait throws, the next run waits
    /// again.
    /// </summary>
    private bool _firstRunDone;
    private readonly IDbContextFactory _dbContextFactory;
    private readonly IDateTimeService _dateTimeService;
    private readonly IIntuneManager _intuneManager;
    private readonly IIntuneScanningTargetRepository _intuneScanningTargetRepository;
    private readonly IMsCloudServiceHelper _msCloudServiceHelper;
    private IList<IntuneScanningTarget> _targets;

    public IntuneScanningJob(
        IScanConfig scanConfiguration,
        IIntuneManager intuneManager,
        IIntuneScanningTargetRepository intuneScanningTargetRepository,
        IDbContextFactory dbContextFactory,
        IDateTimeService dateTimeService,
        IMsCloudServiceHelper msCloudServiceHelper,
        IFirstRunHelper firstRunHelper,
        IScanProgress scanProgress)
        : base(TimeSpan.FromSeconds(10))
    {
        _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(StringLookup.bfa(1317109746));
        _scanProgress = scanProgress;
        _scanConfig = scanConfiguration ?? throw new ArgumentNullException(StringLookup.bfa(1317109735));
        _intuneManager = intuneManager ?? throw new ArgumentNullException(StringLookup.bfa(1317109736));
        _intuneScanningTargetRepository = intuneScanningTargetRepository ?? throw new ArgumentNullException(StringLookup.bfa(1317109725));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(StringLookup.bfa(1317109702));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(StringLookup.bfa(1317109707));
        _msCloudServiceHelper = msCloudServiceHelper ?? throw new ArgumentNullException(StringLookup.bfa(1317109692));
    }

    /// <summary>
    /// Besides raising the flag, the manager is told to interrupt for this server, using this job's
    /// repository and context factory.
    /// </summary>
    public void Interrupt()
    {
        _interrupted = true;
        _intuneManager.Interrupt(_scanConfig.ThisServer, _intuneScanningTargetRepository, _dbContextFactory);
    }

    public void Continue()
    {
        _interrupted = false;
    }

    public override void Execute(JobExecutionResultEventArgs e)
    {
        // With an empty cache the run ends here, before the basic-auth check and the first-run
        // wait.
        _targets = _scanConfig.IntuneScanningTargetCache.CachedItems;
        if (!_targets.Any())
        {
            return;
        }

        // Once the sunset date has passed, every later run stops here too. Each of those runs only
        // rewrites targets that are still enabled.
        if (DisableTargetsIfBasicAuthExpired())
        {
            return;
        }

        if (!_firstRunDone)
        {
            // Blocks the job thread. Task.Wait surfaces a failure as an AggregateException.
            _firstRunHelper.WaitForFirstRun().Wait();
            _firstRunDone = true;
        }

        if (_interrupted || _scanConfig.TsysAsServersCache.ThisServer is null)
        {
            return;
        }

        // A configured migration to network discovery suspends scanning only while the
        // cloud-migration toggle is on.
        if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
        {
            if (_scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery is not null)
            {
                Logger.LogSection(LogSection.JobProcessors, LogLevel.Info, string.Format(StringLookup.bfa(1317093603), StringLookup.bfa(1317111720)));
                return;
            }
        }

        if (_scanConfig.LicenseCache.License.HasAccessToFeatures())
        {
            _licenseWarningLogged = false;
            ScanTargets();
        }
        else if (!_licenseWarningLogged)
        {
            Logger.LogSection(LogSection.Licensing, LogLevel.Info, StringLookup.bfa(1317109665));
            _licenseWarningLogged = true;
        }
    }

    private void ScanTargets()
    {
        try
        {
            // This short-lived connection is only used to ask whether asset creation should stop.
            // It is disposed before any scanning starts.
            using (IDbConnection dbConnection = DB.Instance.NewDbConnection(100, StringLookup.bfa(1317094315), StringLookup.bfa(1317105769)))
            {
                DB.Instance.OpenConn(dbConnection);
                if (_scanConfig.ShouldStopAssetCreation(dbConnection))
                {
                    return;
                }
            }

            List<IntuneScanningTarget> list = _targets.Where(x => x.ScanNow).ToList();
            if (!list.Any())
            {
                return;
            }

            Logger.LogSection(LogSection.Service_IntuneScanner, LogLevel.Info, StringLookup.bfa(1317105689));
            // One scan id is shared by every target in this pass, so all progress rows belong to
            // the same scan.
            string scan_id = Guid.NewGuid().ToString();
            foreach (IntuneScanningTarget scanTarget in list)
            {
                try
                {
                    // The insert here is paired with the update in the finally block, so each
                    // target's progress entry is closed even when an exception leaves the loop.
                    _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.Cloud, ScannedBy.MsgGraph, null, scan_id, DbAction.Insert);
                    List<ICredential> list2 = _scanConfig.CredentialManager.GetCredentialsForIntuneTarget(scanTarget.Id).ToList();
                    // Cleared first so that an error from an earlier scan doesn't survive a
                    // successful one.
                    scanTarget.ErrorText = string.Empty;
                    if (list2.IsNullOrEmpty())
                    {
                        scanTarget.ErrorText = StringLookup.bfa(1317105890);
                        Logger.LogSection(LogSection.Service_IntuneScanner, LogLevel.Error, $"{StringLookup.bfa(1317105869)}{scanTarget.Id}{StringLookup.bfa(1317050798)}");
                    }
                    else
                    {
                        Logger.LogSection(LogSection.Service_IntuneScanner, LogLevel.Info, $"{list2.Count}{StringLookup.bfa(1317105796)}{scanTarget.Id}{StringLookup.bfa(1317050798)}");
                        bool flag = false;
                        var summary = new CredentialCheckSummary();
                        // Credentials are tried in order, and the first one that both scans and
                        // saves wins. For example, if A lacks Intune data, B fails its check and C
                        // scans and saves, then A and B go into the summary, flag becomes true and
                        // ErrorText stays empty.
                        foreach (ICredential item in list2)
                        {
                            string text = CredentialCompleteness.DescribeMissingIntuneData(item);
                            if (text != null)
                            {
                                summary.AddEmptyResult(item.DisplayName, text);
                                Logger.LogSection(LogSection.Service_IntuneScanner, LogLevel.Info, $"{StringLookup.bfa(1317094769)}{item.DisplayName}{StringLookup.bfa(1317106015)}{scanTarget.Id}{StringLookup.bfa(1317046339)}{text}");
                                continue;
                            }

                            // A null display name or password becomes an empty string here.
                            SystemCredential cred = new SystemCredential(item.DisplayName ?? string.Empty, item.Username, item.Password.SecureStringToString() ?? string.Empty)
                            {
                                IntuneApplicationId = item.IntuneApplicationId
                            };
                            CredentialCheckResult credentialCheckResult = _intuneManager.IsValidCredential(cred);
                            // Invalid permissions end the search for this target at once. Because
                            // ErrorText is now non-empty, the summary won't overwrite it below.
                            if (credentialCheckResult == CredentialCheckResult.InvalidPermissions)
                            {
                                scanTarget.ErrorText = StringLookup.bfa(1317105957);
                                break;
                            }

                            if (credentialCheckResult != CredentialCheckResult.Pass)
                            {
                                summary.AddFailure(item.DisplayName, credentialCheckResult);
                                continue;
                            }

                            try
                            {
                                // A missing application id is passed on as Guid.Empty.
                                IntuneContainer intuneContainer = _intuneManager.ScanIntuneContainer(cred.Username, cred.IntuneApplicationId ?? Guid.Empty, cred.Password);
                                if (intuneContainer == null)
                                {
                                    summary.AddEmptyResult(item.DisplayName, StringLookup.bfa(1317094676));
                                    continue;
                                }

                                using (IDbContext dbContext = _dbContextFactory.Create(183, StringLookup.bfa(1317094315), StringLookup.bfa(1317105769)))
                                {
                                    if (!_intuneManager.SaveIntuneContainer(intuneContainer, dbContext))
                                    {
                                        // A failed save is thrown into the catch below. It is then
                                        // recorded like a scan error, and the next credential is
                                        // tried.
                                        throw new Exception(StringLookup.bfa(1317105923));
                                    }
                                }

                                flag = true;
                                break;
                            }
                            catch (Exception ex)
                            {
                                summary.AddEmptyResult(item.DisplayName, ex.Message);
                                Logger.LogSection(LogSection.Service_IntuneScanner, LogLevel.Error, ex);
                            }
                        }

                        // The summary is used only when no credential succeeded and nothing set an
                        // error already, such as missing credentials or invalid permissions.
                        if (!flag && string.IsNullOrWhiteSpace(scanTarget.ErrorText))
                        {
                            scanTarget.ErrorText = summary.ToErrorText();
                            Logger.LogSection(LogSection.Service_IntuneScanner, LogLevel.Error, $"{StringLookup.bfa(1317106153)}{scanTarget.Id}{StringLookup.bfa(1317046339)}{summary.ToLogText()}");
                        }
                    }

                    using ContextManager contextManager = new ContextManager(_dbContextFactory, null, null, 208, StringLookup.bfa(1317094315), StringLookup.bfa(1317105769));
                    // Reached for every target whose loop didn't throw, including those with no
                    // credentials or only failures. Clearing ScanNow keeps the target from being
                    // rescanned until it is flagged again.
                    scanTarget.LastScanned = _dateTimeService.GetDatabaseDateTime();
                    scanTarget.ScanNow = false;
                    // Limits the stored error text, which may concatenate many credential
                    // failures.
                    scanTarget.ErrorText = CredentialCheckSummary.Truncate(scanTarget.ErrorText);
                    _intuneScanningTargetRepository.UpdateAndSave(scanTarget, contextManager.Context);
                }
                finally
                {
                    _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.Cloud, ScannedBy.MsgGraph, null, scan_id, DbAction.Update);
                }
            }

            // Refreshes the cache so the next Execute sees the cleared ScanNow flags and new error
            // texts.
            _scanConfig.IntuneScanningTargetCache.ForceUpdate(null);
        }
        catch (Exception ex2)
        {
            // Any exception escaping a target ends the whole pass. Remaining targets keep ScanNow,
            // the cache is not refreshed, and the closing message below is still logged.
            Logger.LogSection(LogSection.Service_IntuneScanner, LogLevel.Error, ex2);
        }

        Logger.LogSection(LogSection.Service_IntuneScanner, LogLevel.Info, StringLookup.bfa(1317106064));
    }

    private bool DisableTargetsIfBasicAuthExpired()
    {
        if (!_msCloudServiceHelper.CheckMsBasicAuthSunsetDateExpired())
        {
            return false;
        }

        DisableEnabledTargets();
        return true;
    }

    private void DisableEnabledTargets()
    {
        // If no target is enabled, no context is opened and the cache is left as is.
        List<IntuneScanningTarget> enabledTargets = _targets.Where(x => x.Enabled).ToList();
        if (!enabledTargets.Any())
        {
            return;
        }

        // A single context serves all the updates, and each target is saved as it is disabled.
        using (IDbContext dbContext = _dbContextFactory.Create(244, StringLookup.bfa(1317106299), StringLookup.bfa(1317105769)))
        {
            foreach (IntuneScanningTarget item in enabledTargets)
            {
                item.Enabled = false;
                _intuneScanningTargetRepository.UpdateAndSave(item, dbContext);
            }
        }

        // Without this refresh the cache would still report the disabled targets as enabled.
        _scanConfig.IntuneScanningTargetCache.ForceUpdate(null);
    }
}
