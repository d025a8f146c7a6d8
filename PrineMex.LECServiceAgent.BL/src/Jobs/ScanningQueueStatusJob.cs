/*
 * Sends scanning queue status to the cloud on a fixed cycle taken from LecSettings. Each run sets
 * the manager's IsJobExecuted flag, skips the send when no cloud config is cached, and reports
 * Active or Error to the job status depending on whether the send threw.
 */
using System;
using PrineMex.LECServiceAgent.Domain.CloudJobs;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    /// <summary>
    /// Job that sends scanning queue status to the cloud every
    /// LecScanningQueueStatusJobCycleInSeconds seconds.
    /// </summary>
    public class ScanningQueueStatusJob : LecJob
    {
        private readonly IScanningQueueStatusManager _scanningQueueStatusManager;
        protected override string ProcessName { get; } = nameof(ScanningQueueStatusJob);

        public ScanningQueueStatusJob(IScanningQueueStatusManager scanningQueueStatusManager, PrineMex.BL.IScanConfig scanConfig, IDateTimeService dateTimeService, ILecAuthenticationManager lecAuthenticationManager, ICloudJobStatusManager cloudJobStatusManager)
            : base(TimeSpan.FromSeconds(LecSettings.LecScanningQueueStatusJobCycleInSeconds), scanConfig, dateTimeService, lecAuthenticationManager, cloudJobStatusManager)
        {
            // A null manager fails at construction, so ExecuteJob never checks it.
            _scanningQueueStatusManager = scanningQueueStatusManager ?? throw new ArgumentNullException(nameof(scanningQueueStatusManager));
        }

        public override void ExecuteJob(JobExecutionResultEventArgs e)
        {
            try
            {
                // Set before the cloud config check, so the flag is true even when nothing is
                // sent.
                _scanningQueueStatusManager.IsJobExecuted = true;
                if (CloudConfig == null)
                {
                    // No ChangeStatus call on this path, so the status from the previous run is
                    // kept.
                    return;
                }

                Logger.LogSection(LogSection.MigrateToCloudJob, LogLevel.Debug, "Checking if there is something to send the stats...");
                // The cloud config is passed so the manager can address the cloud.
                _scanningQueueStatusManager.SendScanningQueueStatusToLec(CloudConfig);
                // Active is set only after a successful send; a failure sets Error instead.
                ChangeStatus(ProcessState.Active);
            }
            catch (Exception exception)
            {
                // Only the innermost exception message is logged. The exception is not rethrown
                // and e.ReturnStatus is not set, so the job keeps its schedule and tries again
                // next cycle.
                ChangeStatus(ProcessState.Error);
                Logger.LogSection(
                    LogSection.ScanningQueueStatusSender,
                    LogLevel.Error,
                    "An exception occurred while sending scanning queue status to Cloud: " + exception.GetInnermostExceptionMessage());
            }
        }
    }
}
