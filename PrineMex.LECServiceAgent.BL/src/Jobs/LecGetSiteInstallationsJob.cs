/*
 * Once a day, and once at startup, asks the site-installations manager to refresh the site
 * installations for the cached cloud configuration. Unlike the other cloud jobs here, it never
 * records an INFO or FAIL status. Exceptions are only logged.
 */
using System;
using PrineMex.BL;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    public class LecGetSiteInstallationsJob : LecJob
    {
        private readonly ICloudSiteInstallationsManager cloudSiteInstallationsManager;

        public LecGetSiteInstallationsJob(IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            ILecAuthenticationManager lecAuthenticationManager,
            ICloudJobStatusManager cloudJobStatusManager,
            ICloudSiteInstallationsManager cloudSiteInstallationsManager) : base(
                TimeSpan.FromDays(1), scanConfig, dateTimeService, lecAuthenticationManager, cloudJobStatusManager)
        {
            this.cloudSiteInstallationsManager =
                cloudSiteInstallationsManager ?? throw new ArgumentNullException(nameof(cloudSiteInstallationsManager));

            this.TriggerOnStartup = true;
        }

        protected override string ProcessName => "Update Site Installations (Beta)";

        public override void ExecuteJob(JobExecutionResultEventArgs e)
        {
            try
            {
                // Returns silently when no configuration is loaded, with nothing logged.
                if (CloudConfig == null)
                {
                    return;
                }

                Logger.LogSection(LogSection.Unknown, LogLevel.Debug, "UpdateSiteInstallationsJob", LoggingType.All);
                this.cloudSiteInstallationsManager.UpdateSiteInstallations(CloudConfig);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the job returns normally to its runner
                // and no status is saved.
                Logger.LogSection(LogSection.Unknown, LogLevel.Error, ex, "UpdateSiteInstallationsJob:", LoggingType.All);
            }
        }
    }
}
