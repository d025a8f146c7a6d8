/*
 * Fetches notifications, but only on the server whose name matches the privacy manager's server
 * name and only with a license present. Before the first fetch it blocks until first run has
 * finished, and remembers that so later runs skip the wait. It is built with a twelve-hour
 * TimeSpan, runs at startup, and has a ten-minute initial delay.
 */
using PrineMex.IBL.Helper;
using PrineMex.IBL.Privacy;
using PrineMex.Utilities.Jobs;
using System;
using PrineMex.IBL;

namespace PrineMex.BL.Jobs
{
    public class NotificationsJob : JobDefinition
    {
        private readonly IFirstRunHelper _firstRunHelper;
        private readonly IPrivacyManager _privacyManager;
        private readonly IScanConfig _scanConfig;
        private bool _firstRunEnded;

        public NotificationsJob(IPrivacyManager privacyManager, IScanConfig scanConfiguration, IFirstRunHelper firstRunHelper) 
            : base(TimeSpan.FromHours(12))
        {
            TriggerOnStartup = true;
            InitialDelay = TimeSpan.FromMinutes(10);
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException("firstRunHelper");
            _privacyManager = privacyManager ?? throw new ArgumentNullException("privacyManager");
            _scanConfig = scanConfiguration ?? throw new ArgumentNullException("scanConfiguration");
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!string.Equals(_scanConfig.ThisServer, _privacyManager.ServerName(), StringComparison.InvariantCultureIgnoreCase))
            {
                // only load balancing primary Ralvorix node is allowed to run this job
                return;
            }

            if (!_firstRunEnded)
            {
                // Wait() wraps a failure in an AggregateException. The flag is then left unset, so
                // the next run waits again.
                _firstRunHelper.WaitForFirstRun().Wait();
                _firstRunEnded = true;
            }

            // to retrieve notifications license is needed (checked with empty Service license)
            if (!_scanConfig.LicenseCache.HasLicense)
                return;
            // Blocks until the fetch completes; its exception, if any, reaches the caller
            // unwrapped.
            _privacyManager.RunNotificationsAsync().GetAwaiter().GetResult();
        }
    }
}
