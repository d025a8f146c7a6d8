/*
 * Two jobs advance package deployment schedules. V1 hands each run to
 * DeploymentScheduler.QueueDueSchedules with no license check. V2 calls the asynchronous
 * DeploymentScheduleHandler.Handle only while the license allows deployment. It runs every 500 ms
 * while licensed and once a minute otherwise, switching through UpdateInterval.
 */
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License.Permissions;
using System;

namespace PrineMex.Jobs {
    /// <summary>
    /// Runs DeploymentScheduler.QueueDueSchedules every 500 ms with no license check.
    /// </summary>
    public class DeploymentScheduleJobV1 : JobDefinition {
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IDateTimeService _dateTimeService;

        public DeploymentScheduleJobV1(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService) : base(TimeSpan.FromMilliseconds(500.0), null, true) {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e) {
            DeploymentScheduler.QueueDueSchedules(_db, _scanConfig, _dateTimeService);
        }
    }

    /// <summary>
    /// Runs DeploymentScheduleHandler.Handle every 500 ms while deployment is licensed and drops to a one-minute recheck
    /// otherwise.
    /// </summary>
    public class DeploymentScheduleJobV2 : JobDefinition {
        private static readonly TimeSpan DefaultInterval = TimeSpan.FromMilliseconds(500.0);
        private static readonly TimeSpan UnlicensedInterval = TimeSpan.FromMinutes(1.0);
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IDateTimeService _dateTimeService;

        public DeploymentScheduleJobV2(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService) : base(DefaultInterval, null, true) {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e) {
            // The license object must implement IDeploymentPermission, or the cast throws
            // InvalidCastException.
            if (((IDeploymentPermission)_scanConfig.LicenseCache.License).IsDeploymentAllowed()) {
                // Blocks until the asynchronous handler finishes, so runs never overlap through
                // this call; GetResult rethrows the handler's own exception rather than an
                // AggregateException.
                DeploymentScheduleHandler.Handle(_db, _scanConfig, _dateTimeService).GetAwaiter().GetResult();
                UpdateInterval(e, DefaultInterval);
            }
            else
                UpdateInterval(e, UnlicensedInterval);
        }

        /// <summary>
        /// Changes nothing when the interval already matches; e.g. when licensing returns, the
        /// first licensed run switches one minute back to 500 ms and sets
        /// SuccessProcessingShouldContinue, and later licensed runs leave both alone.
        /// </summary>
        private void UpdateInterval(JobExecutionResultEventArgs e, TimeSpan interval) {
            if (Interval.Ticks == interval.Ticks)
                return;
            e.ReturnStatus = JobReturnStatus.SuccessProcessingShouldContinue;
            Interval = interval;
        }
    }
}
