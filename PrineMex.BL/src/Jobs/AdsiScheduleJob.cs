using System;
using Ralvorix.FeatureToggles;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Runs an scan ADSI.
    /// </summary>
    public class AdsiScheduleJob : JobDefinition
    {
        /// <summary>
        /// Scan work is delegated here; the job only gates and calls it.
        /// </summary>
        private readonly IAdsiScheduleScanning _adsiScheduleManager;
        private readonly IScanConfig scanConfig;

        /// <summary>
        /// A null argument fails at construction rather than on the first tick.
        /// </summary>
        public AdsiScheduleJob(IScanConfig scanConfiguration, IAdsiScheduleScanning adsiScheduleScanning) :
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
            base(TimeSpan.FromMinutes(1), null, true) //executes every minute
        {
            scanConfig = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            _adsiScheduleManager = adsiScheduleScanning ?? throw new ArgumentNullException(nameof(adsiScheduleScanning));

            //ReSharper disable once VirtualMemberCallInConstructor
            TriggerOnStartup = true;
        }
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // A pending migration to cloud discovery skips the ADSI scan on every tick until the
            // setting clears.
            if (FeatureTogglesProvider.IsMigrateToCloudEnabled)
            {
                if (scanConfig.TsysConfig.Config.MigrateToNetworkDiscovery != null)
                {
                    Logger.LogSection(LogSection.ADSI_SCHEDULE_JOB, LogLevel.DEBUG, string.Format(_BL_LogMessages.BL_ActiveSubnetScanningService_NotEligibleForMigration, "ADSI scan"));
                    return;
                }
            }

            // Called synchronously, so a long ADSI run delays the next one-minute tick rather than
            // overlapping it.
            _adsiScheduleManager.ADSISchedule();
        }
    }
}
