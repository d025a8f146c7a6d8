/*
 * Base class for the cloud jobs. On each run, Execute reloads the cloud configuration from the
 * cache and gates the subclass. It skips the run when there is no configuration or when the
 * configuration names another scanning server. It hands the configuration to the authentication
 * manager when its token is not valid at database time. It then wraps ExecuteJob in start and exit
 * log lines that share one id. Subclasses report their outcome through ChangeStatus, which saves a
 * status under their ProcessName.
 */
using System;
using PrineMex.BL;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    public abstract class LecJob : JobDefinition
    {
        protected readonly IScanConfig ScanConfig;
        protected readonly IDateTimeService DateTimeService;
        private readonly ILecAuthenticationManager lecAuthenticationManager;
        private readonly ICloudJobStatusManager cloudJobStatusManager;
        /// <summary>
        /// Replaced at the start of every Execute, so subclasses see the snapshot for the current
        /// run only.
        /// </summary>
        private PrineMex.Domain.Lec.CloudConfiguration cloudConfig;

        protected LecJob(TimeSpan jobRecurrence,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            ILecAuthenticationManager lecAuthenticationManager,
            ICloudJobStatusManager cloudJobStatusManager) : base(jobRecurrence, null, true)
        {
            this.ScanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.DateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.lecAuthenticationManager = lecAuthenticationManager ?? throw new ArgumentNullException(nameof(lecAuthenticationManager));
            this.cloudJobStatusManager = cloudJobStatusManager ?? throw new ArgumentNullException(nameof(cloudJobStatusManager));
        }

        protected abstract string ProcessName { get; }

        protected PrineMex.Domain.Lec.CloudConfiguration CloudConfig => this.cloudConfig;

        public abstract void ExecuteJob(JobExecutionResultEventArgs e);

        public override void Execute(JobExecutionResultEventArgs e)
        {
            this.cloudConfig = this.ScanConfig.CloudConfigurationCache.CreateCloudConfigFromCache();

            // The server-name match ignores case, so a configuration naming "SCAN01" runs on a
            // server whose name is "scan01"; any other server skips the job silently.
            if (this.CloudConfig == null || !string.Equals(
                    this.CloudConfig.ScanningServerName,
                    this.ScanConfig.ThisServer,
                    StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            // The token is checked against database time, not the local clock, and the check
            // happens before ExecuteJob so subclasses run after any token processing.
            if (!this.CloudConfig.IsValidToken(this.DateTimeService.GetDatabaseDateTime()))
            {
                this.lecAuthenticationManager.ProcessM2MToken(this.CloudConfig);
            }

            // The id ties the start and exit log lines together; if ExecuteJob throws, no exit
            // line is written.
            Guid executionId = Guid.NewGuid();
            Logger.LogSection(LogSection.Unknown, LogLevel.Debug, $"Start Execute: {this.JobName}: {executionId}", LoggingType.All);
            this.ExecuteJob(e);
            Logger.LogSection(LogSection.Unknown, LogLevel.Debug, $"Exit Execute: {this.JobName}: {executionId}", LoggingType.All);
        }

        protected void ChangeStatus(PrineMex.LECServiceAgent.Domain.CloudJobs.ProcessState state)
        {
            // Each call saves a new JobStatus keyed by ProcessName, carrying only the given state.
            var jobStatus = new JobStatus(this.ProcessName) { Status = state };
            this.cloudJobStatusManager.SaveJobStatus(jobStatus);
        }
    }
}
