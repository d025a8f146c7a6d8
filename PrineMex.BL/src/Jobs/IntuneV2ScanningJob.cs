/*
 * Runs as a job that is handed a ten-second interval and scans the version-2 Intune targets
 * flagged ScanNow. Execute waits once for the first run, skips while a network-discovery migration
 * is pending under the cloud toggle, and requires a license. ScanTargets checks whether asset
 * creation should stop, then hands each flagged target and its credentials to the V2 manager,
 * which scans and saves. The pass ends with a cache refresh. There is no interrupt flag or
 * basic-auth check here, and ScanTargets catches nothing, so an exception from the manager leaves
 * Execute.
 */
using Ralvorix.FeatureToggles;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Intune;
using PrineMex.Logging;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Strings;
using System;
using System.Linq;

namespace PrineMex.BL.Jobs;

public class IntuneV2ScanningJob : JobDefinition
{
    private readonly IScanConfig _scanConfig;
    private readonly IIntuneV2Manager _intuneV2Manager;
    private readonly IFirstRunHelper _firstRunHelper;
    private readonly IScanProgress _scanProgress;
    private bool _licenseWarningLogged;
    private bool _firstRunDone;

    public IntuneV2ScanningJob(
        IScanConfig scanConfiguration,
        IIntuneV2Manager intuneV2Manager,
        IFirstRunHelper firstRunHelper,
        IScanProgress scanProgress)
        : base(TimeSpan.FromSeconds(10))
    {
        _scanConfig = scanConfiguration ?? throw new ArgumentNullException(StringLookup.bfa(1317106262));
        _intuneV2Manager = intuneV2Manager ?? throw new ArgumentNullException(StringLookup.bfa(1317106267));
        _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(StringLookup.bfa(1317106252));
        _scanProgress = scanProgress;
    }

    public override void Execute(JobExecutionResultEventArgs e)
    {
        if (!_firstRunDone)
        {
            // The first-run wait comes before any target check, unlike the other Intune job.
            // GetResult rethrows the task's own exception rather than an AggregateException.
            _firstRunHelper.WaitForFirstRun().GetAwaiter().GetResult();
            _firstRunDone = true;
        }

        if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
        {
            if (_scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery is not null)
            {
                Logger.LogSection(LogSection.JobProcessors, LogLevel.Info, string.Format(StringLookup.bfa(1317093603), StringLookup.bfa(1317111720)));
                return;
            }
        }

        // The warning flag logs the missing-license message once per unlicensed stretch and resets
        // when access returns.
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
        // The connection only serves the stop check and is closed before targets are read.
        using (System.Data.IDbConnection dbConnection = DB.Instance.NewDbConnection(64, StringLookup.bfa(1317094315), StringLookup.bfa(1317106225)))
        {
            DB.Instance.OpenConn(dbConnection);
            if (_scanConfig.ShouldStopAssetCreation(dbConnection))
            {
                return;
            }
        }

        var targets = _scanConfig.IntuneV2ScanningTargetCache.CachedItems;
        // IsNullOrEmpty already covers null, and the Count test guards the empty case too.
        if (targets.IsNullOrEmpty() || targets.Count == 0)
        {
            return;
        }

        // The cached list is replaced by its ScanNow subset, so the cache itself is not modified.
        targets = targets.Where(x => x.ScanNow).ToList();
        if (targets.Count == 0)
        {
            return;
        }

        Logger.LogSection(LogSection.Service_IntuneV2Scanner, LogLevel.Info, StringLookup.bfa(1317106403));
        // One id ties together the progress rows of every target in this pass.
        string scanId = System.Guid.NewGuid().ToString();
        foreach (var target in targets)
        {
            try
            {
                // The insert is always matched by the update in finally, even when the manager
                // throws.
                _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.Cloud, ScannedBy.MsgGraph, null, scanId, DbAction.Insert);
                // Credentials are converted without any completeness check, with their application id (the manager's
                // Graph credential is made from it). An empty list is still passed to the manager.
                var credentials = _scanConfig.CredentialManager.GetCredentialsForIntuneV2Target(target.Id).Select(x => new SystemCredential(x)).ToList();
                // The manager receives the target itself, so any per-target state it updates comes
                // from there.
                _intuneV2Manager.ScanAndSaveIntuneTenants(credentials, target);
            }
            finally
            {
                _scanProgress.ProcessScanQueueDbOnly(ScanProgressType.Cloud, ScannedBy.MsgGraph, null, scanId, DbAction.Update);
            }
        }

        // Only reached when every target went through without throwing.
        _scanConfig.IntuneV2ScanningTargetCache.ForceUpdate(null);
        Logger.LogSection(LogSection.Service_IntuneV2Scanner, LogLevel.Info, StringLookup.bfa(1317106064));
    }
}
