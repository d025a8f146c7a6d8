/*
 * Scans Office 365 targets whose scan-now flag is set, every ten seconds. Execute blocks once on
 * the first-run helper. It then returns early when the migrate-to-cloud toggle is on and a
 * migration date is set, or when the license lacks feature access. Otherwise ExecuteScan runs: it
 * asks the scan configuration whether asset creation should stop, selects flagged targets from the
 * cache, and for each target adds a scan-queue row, passes the target's credentials to the Office
 * 365 manager and deletes the row again. After the loop it forces the target cache to refresh.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Office365;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using System;
using System.Linq;
using Ralvorix.FeatureToggles;

namespace PrineMex.BL.Jobs
{
    public class Office365V2ScanningJob : JobDefinition
    {
        private readonly IScanConfig scanConfiguration;
        private readonly IOffice365V2Manager office365V2Manager;
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanProgress scanProgress;
        /// <summary>
        /// Remembers that the license check already failed, so the "not a hub server" message is
        /// logged once per run of failures; a passing check resets it to false.
        /// </summary>
        private bool featureCheckFailed;
        /// <summary>
        /// Set only after the first-run wait returns, so later runs skip that blocking wait.
        /// </summary>
        private bool isFirstRunExecuted;

        public Office365V2ScanningJob(IScanConfig scanConfiguration, IOffice365V2Manager office365V2Manager, IFirstRunHelper firstRunHelper, IScanProgress scanProgress)
            : base(TimeSpan.FromSeconds(10))
        {
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            this.office365V2Manager = office365V2Manager ?? throw new ArgumentNullException(nameof(office365V2Manager));
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanProgress = scanProgress;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!isFirstRunExecuted)
            {
                // Blocks the job thread synchronously; if the wait throws, the flag stays false
                // and the next run waits again.
                firstRunHelper.WaitForFirstRun().GetAwaiter().GetResult();
                isFirstRunExecuted = true;
            }

            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                var migrateToNetworkDiscoveryDateTime = scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery;
                // Any migration date, past or future, skips the scan; the scan proceeds under the
                // toggle only when the date is null.
                if (migrateToNetworkDiscoveryDateTime != null)
                {
                    Logger.LogSection(LogSection.MigrateToCloud, LogLevel.Info,
                        $"Office 365 Scanning job is skipped since {MigrationToCloudStringConstants.FeatureToggleDisplayName} is enabled",
                        LoggingType.NoDuplicates);

                    return;
                }
            }

            if (scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                featureCheckFailed = false;

                ExecuteScan();
            }
            else
            {
                if (!featureCheckFailed)
                {
                    Logger.LogSection(LogSection.Office365Scanning, LogLevel.Info, "Office 365 Scanning job is not executed since scan server is not a hub server", LoggingType.NoDuplicates);
                    featureCheckFailed = true;
                }
            }
        }

        private void ExecuteScan()
        {
            // The connection serves only the asset-creation check and is disposed before any
            // target is scanned.
            using (var conn = DB.Instance.NewDbConnection(61, "O365ScanningJob.cs", "canExecute"))
            {
                DB.Instance.OpenConn(conn);

                if (scanConfiguration.ShouldStopAssetCreation(conn))
                {
                    return;
                }
            }

            var targets = scanConfiguration.Office365V2ScanningTargetCache?.CachedItems;
            // A null cache and an empty cache both end the run silently, with no start or
            // completion log.
            if (targets == null || targets.Count == 0)
            {
                return;
            }

            // A target is due when its scan-now flag is set (the console's scan now or its schedule); the manager resets it.
            var uncroppedTargets = targets.Where(x => x.ScanNow).ToList();
            if (uncroppedTargets.Count == 0)
            {
                return;
            }

            Logger.LogSection(LogSection.O365ScanningJob, LogLevel.Info, "Starting Office365 scanning job", LoggingType.NoDuplicates);

            // One scan id is shared by every target in this run, so each queue row that is added
            // and deleted in the loop carries the same id.
            string iScanId = Guid.NewGuid().ToString();

            foreach (var target in uncroppedTargets)
            {
                // The finally block deletes the queue row even when credential lookup or
                // processing throws; the exception still propagates, which stops the remaining
                // targets and skips ForceUpdate and the completion log.
                try
                {
                    scanProgress.ProcessScanQueueDbOnly(ScanProgressType.Office365, ScannedBy.Office365V2ScanningJob, null, iScanId);

                    var systemCredentials = scanConfiguration.CredentialManager
                        .GetCredentialsForOffice365V2Target(target.Id)
                        .Select(c => new SystemCredential(c))
                        .ToList();

                    office365V2Manager.ProcessOffice365(systemCredentials, target);
                }
                finally
                {
                    scanProgress.ProcessScanQueueDbOnly(ScanProgressType.Office365, ScannedBy.Office365V2ScanningJob, null, iScanId, DbAction.Delete);
                }
            }

            // Refreshing after processing makes the next run read current target state instead of
            // the flags captured in this run.
            scanConfiguration.Office365V2ScanningTargetCache?.ForceUpdate();
            Logger.LogSection(LogSection.O365ScanningJob, LogLevel.Info, "Completed Office365 scanning job", LoggingType.NoDuplicates);
        }
    }
}
