/*
 * Sends installation data to the cloud on each cycle and once at startup, choosing between a full
 * send and a delta send. A full send happens on the first run and whenever more than 12 hours of
 * database time have passed since the last full send; every other run sends a delta. The manager's
 * IsJobExecuted flag is raised while the job runs. When there is no cloud configuration, the flag
 * is cleared together with lastSent, so the next available configuration gets a full send.
 * Failures are recorded as FAIL and logged with the innermost exception message.
 */
using System;
using PrineMex.BL;
using PrineMex.IDL;
using PrineMex.LECServiceAgent.Domain.CloudJobs;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    public class InstallationDataAndScanServerStatusJob : LecJob
    {
        /// <summary>
        /// Database time of the last full send; null makes the next run send full data.
        /// </summary>
        private DateTime? lastSent;
        private readonly IInstallationDataManager installationDataManager;
        private readonly IDateTimeService dateTimeService;

        public InstallationDataAndScanServerStatusJob(IInstallationDataManager installationDataManager,
            IDateTimeService dateTimeService,
            ILecAuthenticationManager lecAuthenticationManager,
            IScanConfig scanConfig,
            ISystemUpdateRepository systemUpdateRepository,
            ICloudJobStatusManager cloudJobStatusManager) : base(
                TimeSpan.FromMinutes(
                    LecSettings.LecInstallationDataAndScanServerStatusJobCycleInMinutes),
                scanConfig,
                dateTimeService,
                lecAuthenticationManager,
                cloudJobStatusManager)
        {
            this.installationDataManager = installationDataManager ?? throw new ArgumentNullException(nameof(installationDataManager));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));

            this.TriggerOnStartup = true;
        }

        protected override string ProcessName => "InstallationDataAndScanServerStatusJob";

        public override void ExecuteJob(JobExecutionResultEventArgs e)
        {
            try
            {
                // Set before anything else. Only the no-configuration path resets it to false; the
                // exception path leaves it true.
                this.installationDataManager.IsJobExecuted = true;
                if (this.CloudConfig == null)
                {
                    this.lastSent = null;
                    this.installationDataManager.IsJobExecuted = false;
                    return;
                }

                Logger.LogSection(LogSection.Unknown, LogLevel.Debug, "InstallationDataAndScanServerStatusJob:", LoggingType.All);
                // The comparison is strict. With lastSent at 08:00, a run at exactly 20:00 still
                // sends a delta, and the first run after 20:00 sends full data.
                if (this.lastSent == null || this.dateTimeService.GetDatabaseDateTime() > this.lastSent.Value.AddHours(12))
                {
                    // Stored before the send, so a full send that throws is not repeated in full;
                    // the following runs send deltas until 12 hours have passed.
                    this.lastSent = this.dateTimeService.GetDatabaseDateTime();
                    Logger.LogSection(LogSection.Debug, LogLevel.Debug, "Force send full InstallationData:", LoggingType.All);
                    // The second argument is false for a full send and true for a delta, matching
                    // the log lines around each call.
                    this.installationDataManager.SendInstallationDataToLec(this.CloudConfig, false);
                }
                else
                {
                    Logger.LogSection(LogSection.Debug, LogLevel.Debug, "Send delta InstallationData:", LoggingType.All);
                    this.installationDataManager.SendInstallationDataToLec(this.CloudConfig, true);
                }

                this.ChangeStatus(ProcessState.INFO);
            }
            catch (Exception ex)
            {
                this.ChangeStatus(ProcessState.FAIL);
                Logger.LogSection(LogSection.Debug, LogLevel.Error, "Send InstallationData, Exception: " + ex.GetInnermostExceptionMessage(), LoggingType.All);
            }
        }
    }
}
