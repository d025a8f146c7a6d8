/*
 * Runs every 10 seconds and hands all the work to the alert mailing manager's ReportMailing; it
 * keeps no state and adds no checks, so any exception from that call propagates out of Execute.
 */
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.BL.Jobs
{
    public class ReportMailingJob : JobDefinition {

        private readonly IAlertMailingManager alertMailingManager;
        public ReportMailingJob(IAlertMailingManager alertMailingManager): base(TimeSpan.FromSeconds(10)) {
            this.alertMailingManager = alertMailingManager ?? throw new ArgumentNullException(nameof(alertMailingManager));
        }

        public override void Execute(JobExecutionResultEventArgs e) {
            alertMailingManager.ReportMailing();
        }
    }
}
