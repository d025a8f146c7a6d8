using PrineMex.Domain;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// This job will refresh the config
    /// </summary>
    public class ConfigRefreshJob : JobDefinition
    {
        private readonly IScanConfig _scanConfig;
        private readonly IDatabase _db;
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigRefreshJob"/> class.
        /// </summary>
        public ConfigRefreshJob(IScanConfig scanConfig, IDatabase db, IDateTimeService dateTimeService)
            : base(TimeSpan.FromSeconds(5), null, true)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(StringLookup.GetString(23981));
            _db = db ?? throw new ArgumentNullException(StringLookup.GetString(23982));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(StringLookup.GetString(23983));

            // Runs once at startup as well, so the configuration is loaded before the first
            // five-second interval passes.
            TriggerOnStartup = true;
        }

        /// <summary>
        /// Refreshes the config
        /// </summary>
        /// <param name="e"></param>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Runs every five seconds; the other jobs read the caches this refresh keeps current.
            _scanConfig.Refresh(_db, _dateTimeService);
        }
    }
}
