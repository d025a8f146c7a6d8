using System;

using Ralvorix.FeatureToggles;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Runs an active scan with a priority defined in the installation wizard.
    /// </summary>
    public class ActiveScanJob : JobDefinition
    {
        /// <summary>
        /// Scan work is delegated here; the job only gates and blocks on it.
        /// </summary>
        private readonly IActiveScanning _activeScanManager;
        private readonly IScanConfig scanConfig;

        /// <summary>
        /// A null argument fails at construction rather than on the first tick.
        /// </summary>
        public ActiveScanJob(IScanConfig scanConfiguration, IActiveScanning activeScanning) :
            /*
             * !Important!
             *
             * Although this job could run in either way (scheduled or a permanent loop), it is scheduled for these reasons:
             *   - It needs to run at fixed time so that multiple servers who schedule a scan wouldn't actually extend the last scan each time. So, all servers
             *     think when the next scan will take place and they start this job when it is time to scan.
             *
             * A permanent loop would not allow us to do this.
             *   - The scan activity is used by ScanningCache to identify when a scan is finished. Due to the aforementioned reason, there can't be two scans
             *     running at the same time. Therefore, if the scan activity is being ignored by ScanningCache during 30 seconds, then it is not finished.
             */
            base(TimeSpan.FromSeconds(30), null, true) //executes every 30 seconds
        {
            scanConfig = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            _activeScanManager = activeScanning ?? throw new ArgumentNullException(nameof(activeScanning));
 
            //ReSharper disable once VirtualMemberCallInConstructor
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // While migration to cloud discovery is under way, no active scan starts on this
            // server; the check repeats every tick, so scanning resumes once the setting clears.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(LogSection.AVAILABILITY, LogLevel.DEBUG, string.Format(_BL_LogMessages.BL_ActiveSubnetScanningService_NotEligibleForMigration, "the server"));
                    return;
                }
            }

            // Blocks the job thread until the scan finishes, so the next 30-second tick cannot
            // overlap a running scan on this job.
            _activeScanManager.ActiveScan().GetAwaiter().GetResult();
        }
    }
}
