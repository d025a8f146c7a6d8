/*
 * Two jobs hand package deployment to PackageDeployer.CheckPackageDeployer, passing the same
 * database, scan configuration, folder connector and clock. DeploymentDeployerJobV1 passes a 10 ms
 * TimeSpan to its base and calls the deployer on every run, with no license or schedule check.
 * DeploymentDeployerJobV2 calls it only while the license allows deployment and at least one
 * package schedule exists. It also switches its own interval between 500 ms and one minute
 * according to the license.
 */
using Ralvorix.Scanning;
using PrineMex.BL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License.Permissions;
using System;
using PrineMex.Deployment;

namespace PrineMex.Jobs {
    public class DeploymentDeployerJobV1 : JobDefinition {
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IFolderConnecter _folderConnecter;
        private readonly IDateTimeService _dateTimeService;
        private readonly PackageDeployer _packageDeployer;

        public DeploymentDeployerJobV1(IScanConfig scanConfig, IDB db, IFolderConnecter folderConnecter, IDateTimeService dateTimeService, PackageDeployer packageDeployer) : base(TimeSpan.FromMilliseconds(10), null, true) {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _folderConnecter = folderConnecter ?? throw new ArgumentNullException(nameof(folderConnecter));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _packageDeployer = packageDeployer ?? throw new ArgumentNullException(nameof(packageDeployer));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e) {
            _packageDeployer.CheckPackageDeployer(_db, _scanConfig, _folderConnecter, _dateTimeService);
        }
    }

    public class DeploymentDeployerJobV2 : JobDefinition {
        private static readonly TimeSpan DefaultInterval = TimeSpan.FromMilliseconds(500.0);
        /// <summary>
        /// Used while deployment is not licensed, so the license is rechecked once a minute instead
        /// of every 500 ms.
        /// </summary>
        private static readonly TimeSpan UnlicensedInterval = TimeSpan.FromMinutes(1.0);
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IFolderConnecter _folderConnecter;
        private readonly IDateTimeService _dateTimeService;
        private readonly PackageDeployer _packageDeployer;

        public DeploymentDeployerJobV2(IScanConfig scanConfig, IDB db, IFolderConnecter folderConnecter, IDateTimeService dateTimeService, PackageDeployer packageDeployer) : base(DefaultInterval, null, true) {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _folderConnecter = folderConnecter ?? throw new ArgumentNullException(nameof(folderConnecter));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _packageDeployer = packageDeployer ?? throw new ArgumentNullException(nameof(packageDeployer));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e) {
            // The license object must implement IDeploymentPermission; otherwise the cast throws
            // InvalidCastException and the run fails.
            if (((IDeploymentPermission)_scanConfig.LicenseCache.License).IsDeploymentAllowed()) {
                // With no package schedules the deployer is not called, but the interval is still
                // restored to 500 ms.
                if (_scanConfig.PackageScheduleList.Count > 0)
                    _packageDeployer.CheckPackageDeployer(_db, _scanConfig, _folderConnecter, _dateTimeService);
                UpdateInterval(e, DefaultInterval);
            }
            else {
                // This is logged on every unlicensed run that still has schedules, which after the
                // switch happens about once a minute.
                if (_scanConfig.PackageScheduleList.Count > 0)
                    Logger.Info("Trying to deploy with invalid license");
                UpdateInterval(e, UnlicensedInterval);
            }
        }

        /// <summary>
        /// Only a change of interval touches the job: e.g. going from 500 ms to one minute sets the
        /// return status and the new Interval, while the next unlicensed run finds equal ticks and
        /// returns without changing anything.
        /// </summary>
        private void UpdateInterval(JobExecutionResultEventArgs e, TimeSpan interval) {
            if (Interval.Ticks == interval.Ticks)
                return;
            e.ReturnStatus = JobReturnStatus.SuccessProcessingShouldContinue;
            Interval = interval;
        }
    }
}
