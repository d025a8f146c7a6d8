/*
 * Runs as a job that hands each run to PackageDeployer.DeploymentWaitForDeployer, passing the scan
 * config and clock, on a fixed 100 ms interval.
 */
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using System;
using PrineMex.Deployment;

namespace PrineMex.Jobs
{
    public class DeploymentWaitForDeployerJobV1 : JobDefinition
    {
        private readonly IScanConfig scanConfig;
        private readonly IDateTimeService dateTimeService;
        private readonly PackageDeployer packageDeployer;
       

        public DeploymentWaitForDeployerJobV1
        (
            IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            PackageDeployer packageDeployer
        ) : base(TimeSpan.FromMilliseconds(100))
        {

            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.packageDeployer = packageDeployer ?? throw new ArgumentNullException(nameof(packageDeployer));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {

            // No license check is made here and the interval is never changed. The deployer call
            // happens on every run.
            packageDeployer.DeploymentWaitForDeployer(scanConfig, dateTimeService);
        }
    }
}
