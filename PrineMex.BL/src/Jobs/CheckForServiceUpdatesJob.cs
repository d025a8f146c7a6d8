using System;
using PrineMex.BL.AutoUpdater;
using PrineMex.IBL.AutoUpdater;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Job class for checking for service updates on the update server and check if there are updates present. If there are updates present it will be installed automatically.
    /// </summary>
    /// <seealso cref="PrineMex.Utilities.Jobs.JobDefinition" />
    public class CheckForServiceUpdatesJob : JobDefinition
    {
        /// <summary>
        /// All checking logic lives in the job manager; this job only sets the cycle and passes the
        /// flag through.
        /// </summary>
        private readonly IAutoUpdateJobManager _autoUpdateJobManager;
        private readonly bool _canRun;
        private bool _skipInternetCheck;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckForServiceUpdatesJob"/> class.
        /// </summary>
        /// <param name="autoUpdateJobManager">Auto update job manager.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public CheckForServiceUpdatesJob(IAutoUpdateJobManager autoUpdateJobManager) : base(TimeSpan.FromHours(AutoUpdateSettings.AutoUpdateCheckServiceUpdateCycleInHours))
        {
            _autoUpdateJobManager = autoUpdateJobManager ?? throw new ArgumentNullException(nameof(autoUpdateJobManager));

            // Checks online once soon after start-up instead of waiting a whole cycle measured in
            // hours.
            TriggerOnStartup = true;
            InitialDelay = TimeSpan.FromMinutes(1);
            _canRun = true;

            SkipInternetCheck = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether skip internet check.
        /// </summary>
        /// <value><c>true</c> if skip internet check; otherwise, <c>false</c>.</value>
        public bool SkipInternetCheck
        {
            get => _skipInternetCheck;
            set => _skipInternetCheck = value;
        }

        /// <summary>
        /// Executes this job.
        /// </summary>
        /// <param name="e">The <see cref="JobExecutionResultEventArgs"/> instance containing the event data.</param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!_canRun)
            {
                return;
            }

            // The job name is passed in so the manager can log which job caused the check.
            _autoUpdateJobManager.ExecuteServiceUpdateCheck(nameof(CheckForServiceUpdatesJob), SkipInternetCheck);
        }
    }
}
