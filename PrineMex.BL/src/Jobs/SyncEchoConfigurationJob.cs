/*
 * Once a licence is valid and the relay auth guard allows calls, each run sends this server's Echo
 * relay configuration to the relay, but only when an enabled configuration with a relay key
 * exists. The constructor sets the schedule: every 15 minutes, one run at startup, and a first run
 * delayed by the guard's data-job startup delay. Each run opens its own database context and relay
 * config manager and disposes both when it ends. The same manager and context read the
 * configuration and then perform the sync.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL.Echo;
using PrineMex.IBL.Echo;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License;
using System;

namespace PrineMex.BL.Jobs
{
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
            InitialDelay = RelayAuthGuard.DataJobStartupDelay;
            this.relayAuthGuard = relayAuthGuard ?? throw new ArgumentNullException(nameof(relayAuthGuard));
            this.echoRelayConfigManagerFactory = echoRelayConfigManagerFactory ?? throw new ArgumentNullException(nameof(echoRelayConfigManagerFactory));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }
        
        /// <summary>
        /// Sends this server's Echo configuration to its relay: only under a valid licence, while the relay auth
        /// guard lets the server call the relay, and when an enabled relay is paired with it.
        /// </summary>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            LogStep(nameof(Execute));
            // The licence check runs before the guard, so an invalid licence skips the run without
            // consulting the guard. Both checks come before any database or manager is created.
            if (IsLicenseInvalid() || !relayAuthGuard.MayCallRelay())
                return;

            using var dbContext = dbContextFactory.Create();
            // The manager is bound to this server's entry from the servers cache and to the
            // credential encryption from the scan configuration.
            using var manager = echoRelayConfigManagerFactory.Create(scanConfig.TsysAsServersCache.ThisServer, scanConfig.CredentialEncryption);
            var config = manager.GetEchoRelayConfig(dbContext);
            // The null-conditional covers a missing configuration, so Enabled is read only when a
            // configuration exists. A missing key or a disabled relay ends the run quietly.
            if (config?.RelayKey == null || !config.Enabled)
                return;

            LogStep(nameof(IEchoRelayConfigManager.SyncConfigurationToRelay));
            // Reading RelayKey.Value cannot throw here, because the check above returned whenever
            // RelayKey was null.
            manager.SyncConfigurationToRelay(config.RelayKey.Value, dbContext);
        }

        private void LogStep(string functionName)
        {
            Logger.LogSection(LogSection.Echo, LogLevel.Verbose, functionName + " (SyncEchoConfigurationJob)");
        }
        private bool IsLicenseInvalid()
        {
            // Any status other than Valid counts as invalid, not just an expired licence.
            return scanConfig.LicenseCache.License.Status != LicenseStatus.Valid;
        }
    }
}
