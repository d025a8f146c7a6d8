using Ralvorix.EF.Toolkit;
using PrineMex.BL.Echo;
using PrineMex.IBL.Echo;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using System;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Syncs relay configuration every 15 minutes. It also runs at startup, but only after the
    /// relay auth guard's shared data-job startup delay.
    /// </summary>
    public class SyncEchoConfigurationJob : JobDefinition
    {
        private readonly IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IScanConfig scanConfig;
        private readonly IRelayAuthGuard relayAuthGuard;

        public SyncEchoConfigurationJob(IEchoRelayConfigManagerFactory echoRelayConfigManagerFactory, IDbContextFactory dbContextFactory, IScanConfig scanConfig, IRelayAuthGuard relayAuthGuard)
            : base(TimeSpan.FromMinutes(15))
        {
            TriggerOnStartup = true;
            // Uses the same startup delay as the other data jobs, so this job does not start
            // before the relay auth guard allows data jobs.
            InitialDelay = RelayAuthGuard.DataJobStartupDelay;
            this.relayAuthGuard = relayAuthGuard ?? throw new ArgumentNullException(nameof(relayAuthGuard));
            this.echoRelayConfigManagerFactory = echoRelayConfigManagerFactory ?? throw new ArgumentNullException(nameof(echoRelayConfigManagerFactory));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }
        
        private void LogStep(string functionName)
        {
            Logger.LogSection(LogSection.Echo, LogLevel.Verbose, functionName + " (SyncEchoConfigurationJob)");
        }
        /// <summary>
        /// Any licence status other than Valid counts as invalid, including expired or unknown
        /// statuses.
        /// </summary>
        private bool IsLicenseInvalid()
        {
            return scanConfig.LicenseCache.License.Status != LicenseStatus.Valid;
        }
    }
}
