/*
 * Defines a job whose every run passes its database, scan configuration, clock service and asset
 * factory straight to the deployment scheduler so that it can start the next schedule.
 */
using Ralvorix.Scanning;
using PrineMex.Domain.Scanning;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.Jobs {
    /// <summary>
    /// Runs DeploymentScheduler.StartNextSchedule every 10 ms, also on startup, with no license check in this job.
    /// </summary>
    public class DeploymentScheduleStarterJobV1 : JobDefinition {
        private readonly IScanConfig _scanConfig;
        private readonly IDB _db;
        private readonly IDateTimeService _dateTimeService;
        /// <summary>
        /// Held only so it can be passed to StartNextSchedule on each run.
        /// </summary>
        private readonly IAssetFactory _assetFactory;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming it, so
        /// Execute uses the fields without null checks.
        /// </summary>
        public DeploymentScheduleStarterJobV1(IScanConfig scanConfig, IDB db, IDateTimeService dateTimeService, IAssetFactory assetFactory) : base(TimeSpan.FromMilliseconds(10), null, true) {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
            TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e) {
            // Nothing is caught here, so an exception from StartNextSchedule passes out of Execute
            // to its caller.
            DeploymentScheduler.StartNextSchedule(_db, _scanConfig, _dateTimeService, _assetFactory);
        }
    }
}
