/*
 * Scans Azure Active Directory targets each time the job framework calls Execute. The first call
 * blocks until the first-run helper's task has finished. After that, the job stops early when
 * cloud migration is switched on and configured, and it scans only while the license grants
 * feature access. ScanAds first checks the database stop condition. It then takes the cached
 * targets flagged ScanNow and hands each one, with its credentials, to the Azure AD manager. A
 * scan-queue row exists only while each target is being processed.
 */
using System;
using System.Linq;
using Ralvorix.FeatureToggles;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using PrineMex.IBL;
using PrineMex.IBL.AzureAd;
using PrineMex.IBL.Helper;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// This job will perform Azure Active Directory scanning with provided configuration.
    /// </summary>
    public class AzureAdScanningJob : JobDefinition
    {
        private readonly IFirstRunHelper _firstRunHelper;
        private readonly IScanProgress _scanProgress;
        private readonly IScanConfig _scanConfiguration;
        private readonly IAzureAdManager _azureAdManager;
        /// <summary>
        /// Set after the unlicensed message has been logged and cleared whenever the license allows
        /// scanning, so the message is written once per unlicensed stretch rather than on every
        /// run.
        /// </summary>
        private bool _outputOnceFeaturesNotLicensed;
        /// <summary>
        /// Set only after the first-run wait succeeds, so later runs skip that wait.
        /// </summary>
        private bool _firstRunDone;

        /// <summary>
        /// Initializes a new instance of the <see cref="AzureAdScanningJob"/> class.
        /// </summary>
        public AzureAdScanningJob(IScanConfig scanConfiguration, IAzureAdManager azureAdManager, IFirstRunHelper firstRunHelper, IScanProgress scanProgress)
            : base(TimeSpan.FromSeconds(10), null, true)
        {
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(StringLookup.GetString(23978));
            _scanProgress = scanProgress;
            _scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(StringLookup.GetString(23979));
            _azureAdManager = azureAdManager ?? throw new ArgumentNullException(StringLookup.GetString(23980));
        }

        /// <summary>
        /// Runs the job.
        /// </summary>
        /// <param name="e"></param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!_firstRunDone)
            {
                // Blocks the job thread until the task completes. If the wait throws, the flag
                // below stays false and the next run waits again.
                _firstRunHelper.WaitForFirstRun().Wait();
                _firstRunDone = true;
            }

            // When migration is configured, the run logs under the scheduler section and returns
            // before the license check, so no scanning happens.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (_scanConfiguration.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(LogSection.JOB_SCHEDULER, LogLevel.INFO, string.Format(StringLookup.GetString(9125), StringLookup.GetString(31836)), LoggingType.File);

                    return;
                }
            }

            if (_scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                _outputOnceFeaturesNotLicensed = false;

                ScanAds();
            }
            else
            {
                // Repeated unlicensed runs stay silent until a licensed run resets the flag.
                if (!_outputOnceFeaturesNotLicensed)
                {
                    Logger.LogSection(LogSection.JOB_AZUREAD_SCANNING, LogLevel.INFO, StringLookup.GetString(31837), LoggingType.File);
                    _outputOnceFeaturesNotLicensed = true;
                }
            }
        }

        /// <summary>
        /// Scans all ADs
        /// </summary>
        private void ScanAds()
        {
            //Check DB connection
            using (var conn = DB.Instance.NewDbConnection())
            {
                DB.Instance.OpenConn(conn);

                // stop if scan time is over or if stop requested
                if (_scanConfiguration.ShouldStopAssetCreation(conn))
                    return;
            }

            // A missing cache gives null here, which is handled the same as an empty target list.
            var targets = _scanConfiguration.AzureAdScanningTargetCache?.CachedItems;

            if (targets == null || targets.Count == 0)
                return;

            // Only targets whose ScanNow equals true are scanned on this run.
            targets = targets.Where(sType => sType.ScanNow == true).ToList();

            if (targets.Count == 0)
                return;

            // If the cleanup cache is null, the comparison is false and scanning goes ahead. Only
            // an ENABLED cleanup status for Azure AD on this server skips the run.
            if (_scanConfiguration.CleanupConfigurationCache?.ThisServerCachedConfiguration.AzureActiveDirectory == Domain.Enums.CleanupStatus.ENABLED)
            {
                Logger.LogSection(LogSection.JOB_AZUREAD_SCANNING, LogLevel.INFO, StringLookup.GetString(31838), LoggingType.File);

                return;
            }

            Logger.LogSection(LogSection.JOB_AZUREAD_SCANNING, LogLevel.INFO, StringLookup.GetString(31839), LoggingType.File);

            // No exception is caught inside this loop. If ProcessAzureAd throws, later targets in
            // this run are skipped and the cache is not force-updated, although the finally block
            // still removes the current queue row.
            foreach (var target in targets)
            {
                var credentials = _scanConfiguration.CredentialManager.GetCredentialsForAzureAdTarget(target.Id).Select(c => new SystemCredential(c)).ToList();

                var guid = Guid.NewGuid().ToString();

                try
                {
                    // The fresh GUID pairs this insert with the delete in the finally block, so
                    // each target's queue row can be removed individually.
                    _scanProgress.ProcessScanQueueDbOnly(Domain.Enums.ScanProgressType.AD_SCANNING, Domain.Enums.ScannedBy.AZURE_AD_SCAN, null, guid, Domain.Enums.DbAction.insert);

                    // Stamped before scanning, so the trigger time is recorded even when
                    // ProcessAzureAd throws.
                    target.ScanTriggered(DateTimeServiceHelper.GetDatabaseDateTime());

                    //Scan AD
                    _azureAdManager.ProcessAzureAd(credentials, target);
                }
                finally
                {
                    _scanProgress.ProcessScanQueueDbOnly(Domain.Enums.ScanProgressType.AD_SCANNING, Domain.Enums.ScannedBy.AZURE_AD_SCAN, null, guid, Domain.Enums.DbAction.delete);
                }
            }

            // Reached only when every target was processed without an exception.
            _scanConfiguration.AzureAdScanningTargetCache?.ForceUpdate();

            Logger.LogSection(LogSection.JOB_AZUREAD_SCANNING, LogLevel.INFO, StringLookup.GetString(31840), LoggingType.File);
        }
    }
}
