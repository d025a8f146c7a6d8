/*
 * Calls the alert mailing manager's event alert mailing on every execution, using the one-minute
 * span given to the base class. It keeps no state and never sets a return status, so it stays
 * scheduled.
 */
using System;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// TEC-27841
    /// </summary>
    public class EventLogMailingJob : JobDefinition
    {
        private readonly IAlertMailingManager _alertMailingManager;
        
        public EventLogMailingJob(IAlertMailingManager alertMailingManager) : base(TimeSpan.FromMinutes(1))
        {
            _alertMailingManager = alertMailingManager ?? throw new ArgumentNullException(nameof(alertMailingManager));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            _alertMailingManager.EventAlertMailing();
        }
    }
}
