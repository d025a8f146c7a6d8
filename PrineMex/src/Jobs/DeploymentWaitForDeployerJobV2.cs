/*
 * Runs as a job that calls PackageDeployerV2.DeploymentWaitForDeployer every 500 ms while the
 * license allows deployment, and slows to once a minute while it does not. The interval is changed
 * only on a transition between these two states. When that happens, the run's ReturnStatus is set
 * to ChangedIntervalAndRescheduled so the scheduler picks up the new interval.
 */
using System;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License.Permissions;
using PrineMex.Deployment;

namespace PrineMex.Jobs
{
    public class DeploymentWaitForDeployerJobV2 : JobDefinition
    {
        private readonly IScanConfig scanConfig;
        private readonly IDateTimeService dateTimeService;
        private readonly PackageDeployerV2 packageDeployerV2;
        private static readonly TimeSpan intervalForWhenJobHasWorkLeft = TimeSpan.FromMilliseconds(500);
        private static readonly TimeSpan intervalForWhenJobIsNotAllowed = TimeSpan.FromMinutes(1);

        public DeploymentWaitForDeployerJobV2
        (
            IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            PackageDeployerV2 packageDeployerV2
        ) : base(intervalForWhenJobHasWorkLeft)
        {

            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.packageDeployerV2 = packageDeployerV2 ?? throw new ArgumentNullException(nameof(packageDeployerV2));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (scanConfig.LicenseCache.License.IsDeploymentAllowed())
            {
                packageDeployerV2.DeploymentWaitForDeployer(scanConfig, dateTimeService);
                // This restores the fast interval after a stretch when deployment was not allowed.
                // It does nothing when the interval is already 500 ms.
                UpdateInterval(e, intervalForWhenJobHasWorkLeft);
            }
            else
            {
                // When deployment is not allowed, the deployer is not called at all. Only the
                // interval may change, to one minute.
                UpdateInterval(e, intervalForWhenJobIsNotAllowed);
            }
        }

        void UpdateInterval(JobExecutionResultEventArgs e, TimeSpan newInterval)
        {
            if (Interval.Ticks == newInterval.Ticks) return;

            e.ReturnStatus = JobReturnStatus.ChangedIntervalAndRescheduled;
            Interval = newInterval;
        }
    }
}
