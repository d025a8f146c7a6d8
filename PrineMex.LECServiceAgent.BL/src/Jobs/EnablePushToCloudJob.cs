/*
 * Runs on a fast cycle and reconciles the local push-to-cloud state with the cloud configuration
 * that the base class reloads before each run. A deleted configuration unlinks the installation.
 * If the current push flag differs from the requested one, the job refreshes the software catalog,
 * does an initial push and queues the asset-data push job. Otherwise, once the first run is over,
 * it moves itself to the slow cycle and queues the same push job. Each pass that finishes records
 * an INFO status; any exception is logged and recorded as FAIL instead of escaping.
 */
using System;
using PrineMex.BL;
using PrineMex.IBL.CatalogSoftware;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    public class EnablePushToCloudJob : LecJob
    {
        private readonly IAssetJournalManager assetJournalManager;
        private readonly ICatalogSoftwareManager catalogSoftwareManager;
        private readonly IInitialPushManager initialPushManager;
        private readonly IJobRunner jobRunner;
        private readonly PushAssetDataToCloudJob pushAssetDataToCloudJob;

        public EnablePushToCloudJob(IAssetJournalManager assetJournalManager,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            ILecAuthenticationManager lecAuthenticationManager,
            ICatalogSoftwareManager catalogSoftwareManager,
            ICloudJobStatusManager cloudJobStatusManager,
            IInitialPushManager initialPushManager,
            IJobRunner jobRunner,
            PushAssetDataToCloudJob pushAssetDataToCloudJob) : base(
                TimeSpan.FromSeconds(LecSettings.LecEnablePushToCloudFastJobCycleInSeconds), scanConfig, dateTimeService, lecAuthenticationManager, cloudJobStatusManager)
        {
            this.assetJournalManager = assetJournalManager ?? throw new ArgumentNullException(nameof(assetJournalManager));
            this.catalogSoftwareManager = catalogSoftwareManager ?? throw new ArgumentNullException(nameof(catalogSoftwareManager));
            this.initialPushManager = initialPushManager ?? throw new ArgumentNullException(nameof(initialPushManager));
            this.jobRunner = jobRunner ?? throw new ArgumentNullException(nameof(jobRunner));
            this.pushAssetDataToCloudJob = pushAssetDataToCloudJob ?? throw new ArgumentNullException(nameof(pushAssetDataToCloudJob));
        }

        protected override string ProcessName => "EnablePushToCloudJob";

        public override void ExecuteJob(JobExecutionResultEventArgs e)
        {
            try
            {
                // Returns without recording any status, so a missing configuration leaves the last
                // saved status unchanged.
                if (CloudConfig == null)
                {
                    return;
                }

                Logger.LogSection(LogSection.Unknown, LogLevel.Debug, "CloudConfiguration:", LoggingType.All);

                // A FirstRun value missing anywhere in the chain counts as a first run, so a null
                // TsysConfig or Config gives false here and the slow-cycle branch is skipped.
                bool isNotFirstRun = !(ScanConfig.TsysConfig?.Config?.FirstRun ?? true);
                if (CloudConfig.IsDeleted)
                {
                    this.assetJournalManager.UnlinkInstallationAndRemoveCloudConfiguration(CloudConfig);
                }
                else if (CloudConfig.IsPushToCloudEnabled != CloudConfig.EnablePushToCloud.GetValueOrDefault())
                {
                    // A null EnablePushToCloud is read as false. For example, IsPushToCloudEnabled
                    // true with no requested value counts as a change and lands in this branch.
                    this.catalogSoftwareManager.RefreshCatalogSoftware(triggeredByLinkingToCloud: true);
                    Logger.LogSection(LogSection.ClearPushOrigin, LogLevel.Debug, "Start first push since enable push to cloud:", LoggingType.All);
                    this.initialPushManager.DoInitialPush(CloudConfig);
                    this.jobRunner.AddJob(this.pushAssetDataToCloudJob);
                }
                else if (isNotFirstRun)
                {
                    // The first time this branch runs while still on the fast cycle, the job
                    // switches to the slow interval and reports ConfigRefreshJobRequiresRestart
                    // through e. Later runs find the interval already equal and leave the return
                    // status alone.
                    TimeSpan mustInterval = TimeSpan.FromMinutes(LecSettings.LecEnablePushToCloudSlowJobCycleInMinutes);
                    if (this.Interval != mustInterval)
                    {
                        e.ReturnStatus = JobReturnStatus.ConfigRefreshJobRequiresRestart;
                        this.Interval = mustInterval;
                    }

                    this.jobRunner.AddJob(this.pushAssetDataToCloudJob);
                }

                // Also reached when no branch ran, for example when the configuration is not
                // deleted, the flags match and it is still the first run.
                this.ChangeStatus(PrineMex.LECServiceAgent.Domain.CloudJobs.ProcessState.INFO);
            }
            catch (Exception ex)
            {
                Logger.Error($"An error occurred executing {nameof(EnablePushToCloudJob)}", ex);
                this.ChangeStatus(PrineMex.LECServiceAgent.Domain.CloudJobs.ProcessState.FAIL);
            }
        }
    }
}
