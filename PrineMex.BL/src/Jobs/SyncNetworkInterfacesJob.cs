/*
 * Once an hour, this job syncs network interfaces through the asset radar manager. It runs only
 * when this server is known in the servers cache and the licence grants feature access. The first
 * sync with access blocks until the system finishes its first run. Two instance flags carry state
 * between hourly runs: one records that the first-run wait is done, and one limits the
 * licence-wait message to a single log line.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.BL.Jobs
{
    public sealed class SyncNetworkInterfacesJob : JobDefinition
    {
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfiguration;
        private readonly IAssetRadarManager assetRadarManager;

        /// <summary>
        /// This flag is cleared whenever access is present, so each new loss of access logs the
        /// wait message once more.
        /// </summary>
        private bool alreadyLogged = false;
        /// <summary>
        /// This flag becomes true after the first wait, so the value passed to SyncInterfaces is
        /// always true.
        /// </summary>
        private bool firstRun = false;

        public SyncNetworkInterfacesJob(IScanConfig scanConfiguration, IAssetRadarManager assetRadarManager, IFirstRunHelper firstRunHelper)
            : base(interval: TimeSpan.FromHours(1), jobName: "Sync Network Interfaces")
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            this.scanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            this.assetRadarManager = assetRadarManager ?? throw new ArgumentNullException(nameof(assetRadarManager));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Without an entry for this server in the cache, the run ends with nothing logged.
            if (this.scanConfiguration.TsysAsServersCache.ThisServer == null)
            {
                return;
            }

            if (this.scanConfiguration.LicenseCache.License.HasAccessToFeatures())
            {
                this.alreadyLogged = false;
                var connection = DB.Instance.NewDbConnection(this.scanConfiguration.ConnectionString);

                if (!firstRun)
                {
                    // The job thread blocks on the task with Wait() until first-run completion.
                    // Any exception from the task surfaces as an AggregateException.
                    firstRunHelper.WaitForFirstRun().Wait();
                    firstRun = true;
                }
                this.assetRadarManager.SyncInterfaces(connection, this.firstRun);
                return;
            }

            if (!this.alreadyLogged)
            {
                Logger.LogSection(LogSection.Assets, LogLevel.Verbose, "Wait for license not about to expire");
                this.alreadyLogged = true;
            }
        }
    }
}
