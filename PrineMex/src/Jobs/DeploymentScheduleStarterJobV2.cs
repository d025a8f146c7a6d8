/*
 * Runs as a scheduled job. On each run it checks whether the cached license allows deployment, and
 * if so it runs Handler.Handle synchronously with the database, scan config, clock and asset
 * factory. The job starts at a 500 ms interval and sets TriggerOnStartup. While deployment is not
 * allowed it backs off to one minute, and it returns to 500 ms once deployment is allowed again.
 * Interval changes are reported to the scheduler through the run's event args.
 */
using System;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License.Permissions;
using Ralvorix.Scanning;
using PrineMex.Domain.Scanning;

namespace PrineMex.Jobs
{
    public class DeploymentScheduleStarterJobV2 : JobDefinition
    {
        private readonly IScanConfig scanConfig;
        private readonly IDB db;
        private readonly IDateTimeService dateTimeService;
        private readonly IAssetFactory assetFactory;
        private static readonly TimeSpan IntervalForWhenJobHasWorkLeft = TimeSpan.FromMilliseconds(500);
        private static readonly TimeSpan IntervalForWhenJobIsNotAllowed = TimeSpan.FromMinutes(1);

        public DeploymentScheduleStarterJobV2(IScanConfig scanConfig, IDB db,
            IDateTimeService dateTimeService, IAssetFactory assetFactory) : base(IntervalForWhenJobHasWorkLeft)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.assetFactory = assetFactory ?? throw new ArgumentNullException(nameof(assetFactory));
            base.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (scanConfig.LicenseCache.License.IsDeploymentAllowed())
            {
                // Blocking on the async handler keeps this run going until handling finishes. An
                // exception from Handle propagates out of Execute unwrapped.
                Handler.Handle(db, scanConfig, dateTimeService, assetFactory)
                    .GetAwaiter()
                    .GetResult();
                UpdateInterval(e, IntervalForWhenJobHasWorkLeft);
            }
            else
            {
                UpdateInterval(e, IntervalForWhenJobIsNotAllowed);
            }
        }

        void UpdateInterval(JobExecutionResultEventArgs e, TimeSpan newInterval)
        {
            // Comparing ticks leaves the status and interval untouched when nothing changes, so
            // rescheduling is only signalled on a real switch, such as from 500 ms to 1 minute.
            if (Interval.Ticks == newInterval.Ticks) return;

            e.ReturnStatus = JobReturnStatus.ChangedIntervalAndRescheduled;
            Interval = newInterval;
        }
    }
}
