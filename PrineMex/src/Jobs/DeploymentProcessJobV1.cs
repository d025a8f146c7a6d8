/*
 * Two jobs drive DeploymentProcessMonitor.CheckNext with the database, scan configuration and
 * clock. V1 calls it on each run with no gate. V2 first checks the deployment permission of the
 * current license. It then sets its own run interval through UpdateInterval: 500 ms after a
 * licensed run and one minute after an unlicensed one.
 */
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License.Permissions;
using System;

namespace PrineMex.Jobs {
    /// <summary>
    /// Runs DeploymentProcessMonitor.CheckNext with a zero interval and no license check.
    /// </summary>
    public class DeploymentProcessJobV1 : JobDefinition {
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IDateTimeService _dateTimeService;

        public DeploymentProcessJobV1(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService) : base(TimeSpan.Zero, null, true) {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e) {
            DeploymentProcessMonitor.CheckNext(_db, _scanConfig, _dateTimeService);
        }
    }

    /// <summary>
    /// Runs DeploymentProcessMonitor.CheckNext every 500 ms while the license allows deployment and rechecks only once a minute
    /// while it does not.
    /// </summary>
    public class DeploymentProcessJobV2 : JobDefinition {
        private static readonly TimeSpan DefaultInterval = TimeSpan.FromMilliseconds(500.0);
        private static readonly TimeSpan UnlicensedInterval = TimeSpan.FromMinutes(1.0);
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IDateTimeService _dateTimeService;

        public DeploymentProcessJobV2(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService) : base(DefaultInterval, null, true) {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e) {
            // The license object must implement IDeploymentPermission, or the cast throws
            // InvalidCastException.
            if (((IDeploymentPermission)_scanConfig.LicenseCache.License).IsDeploymentAllowed()) {
                // Unlike the unlicensed branch, a licensed run also processes the next deployment
                // step before the interval is restored.
                DeploymentProcessMonitor.CheckNext(_db, _scanConfig, _dateTimeService);
                UpdateInterval(e, DefaultInterval);
            }
            else
                UpdateInterval(e, UnlicensedInterval);
        }

        /// <summary>
        /// Leaves both Interval and the return status untouched when the interval is unchanged;
        /// e.g. only the first unlicensed run after licensed ones switches 500 ms to one minute and
        /// sets SuccessProcessingShouldContinue.
        /// </summary>
        private void UpdateInterval(JobExecutionResultEventArgs e, TimeSpan interval) {
            if (Interval.Ticks == interval.Ticks)
                return;
            e.ReturnStatus = JobReturnStatus.SuccessProcessingShouldContinue;
            Interval = interval;
        }
    }
}
