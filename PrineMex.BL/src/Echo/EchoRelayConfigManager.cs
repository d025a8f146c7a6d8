/*
 * Keeps the Relay in step with the database and carries out admin requests queued on the relay
 * config row. SyncConfigurationToRelay sends the assets and groups changed since LastConfigSync
 * and moves that timestamp forward only after the Relay accepts the update. ExecuteRelayRequests
 * reads the queued flags and runs one request per call: disable, validation or override. Each of
 * these calls the service agent, writes the outcome back to the row and saves it. A secret
 * returned by the Relay is stored through the secret manager and raises the enrolment counter,
 * which RelayAuthGuard checks after a rejection. An active auth problem keeps its message on the
 * row until a later sync succeeds or a Relay verdict clears it.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.BL.Echo.Exceptions;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.Echo;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Encryption;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// Syncs the configuration to the Relay and processes the admin Enable / Disable / Override
    /// requests queued in the database.
    /// </summary>
    [CLSCompliant(false)]
    public class EchoRelayConfigManager : IEchoRelayConfigManager, IDisposable
    {
        private readonly IEchoRelayConfigRepository echoRelayConfigRepository;
        private readonly IEchoGroupRepository echoGroupRepository;
        private readonly IEchoAssetRepository echoAssetRepository;
        private readonly IEchoConfigurationServiceAgent serviceAgent;
        private readonly IDalteLorConfigManager dalteLorConfigManager;
        private readonly ISystemConfigRepository systemConfigRepository;
        private readonly IDateTimeService dateTimeService;
        private readonly IRelaySecretManager relaySecretManager;
        /// <summary>
        /// Holds the enrolment counter, the auth-problem flag and the last Relay message. This
        /// class raises the counter on each stored secret. It also reads the flag to decide whether
        /// a Relay message may overwrite the one shown.
        /// </summary>
        private readonly IRelayEnrolmentState enrolmentState;
        private readonly IRelayAuthGuard relayAuthGuard;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException. The
        /// factory below passes in a new service agent for each manager.
        /// </summary>
        public EchoRelayConfigManager(IEchoConfigurationServiceAgent serviceAgent,
                                      IDalteLorConfigManager dalteLorConfigManager,
                                      IEchoRelayConfigRepository echoRelayConfigRepository,
                                      IEchoGroupRepository echoGroupRepository,
                                      IEchoAssetRepository echoAssetRepository,
                                      ISystemConfigRepository systemConfigRepository,
                                      IDateTimeService dateTimeService,
                                      IRelaySecretManager relaySecretManager,
                                      IRelayEnrolmentState enrolmentState,
                                      IRelayAuthGuard relayAuthGuard)
        {
            this.relaySecretManager = relaySecretManager ?? throw new ArgumentNullException(nameof(relaySecretManager));
            this.enrolmentState = enrolmentState ?? throw new ArgumentNullException(nameof(enrolmentState));
            this.relayAuthGuard = relayAuthGuard ?? throw new ArgumentNullException(nameof(relayAuthGuard));
            this.echoRelayConfigRepository = echoRelayConfigRepository ?? throw new ArgumentNullException(nameof(echoRelayConfigRepository));
            this.echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException(nameof(echoGroupRepository));
            this.echoAssetRepository = echoAssetRepository ?? throw new ArgumentNullException(nameof(echoAssetRepository));
            this.systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException(nameof(systemConfigRepository));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.serviceAgent = serviceAgent ?? throw new ArgumentNullException(nameof(serviceAgent));
            this.dalteLorConfigManager = dalteLorConfigManager ?? throw new ArgumentNullException(nameof(dalteLorConfigManager));
        }

        public EchoRelayConfig GetEchoRelayConfig(IDbContext dbContext, string serverName = null)
        {
            return echoRelayConfigRepository.GetEchoRelayConfig(dbContext, serverName);
        }

        /// <summary>
        /// With no LastConfigSync yet, the window starts one year before the database clock. For
        /// example, a first sync run at noon reads the changes made since noon on the same day one
        /// year earlier.
        /// </summary>
        public void SyncConfigurationToRelay(Guid relayKey, IDbContext dbContext)
        {
            var config = echoRelayConfigRepository.GetEchoRelayConfig(dbContext);
            var from = config.LastConfigSync ?? dateTimeService.GetDatabaseDateTime().AddYears(-1);
            // Taken before the change queries run. Anything changed while this sync is reading
            // therefore falls after the stored LastConfigSync and is sent again next time rather
            // than skipped.
            var timestampBeforeSync = dateTimeService.GetDatabaseDateTime();
            var updatedAssets = echoAssetRepository.GetUpdatedAssets(relayKey, from, dbContext);
            // When any asset changed, every group is sent, not only the changed ones. With no
            // asset changes, only groups changed since the window start are checked.
            var updatedGroups = updatedAssets.Count > 0
                ? echoGroupRepository.GetAllGroups(dbContext)
                : echoGroupRepository.GetUpdatedGroups(from, dbContext);

            if (updatedAssets.Count == 0 && updatedGroups.Count == 0)
            {
                WriteEchoRelayConfigManagerLog("No updated Echo assets or groups found, skipping relay update");
                return;
            }
            WriteEchoRelayConfigManagerLog($"Found {updatedGroups.Count} updated groups and {updatedAssets.Count} updated assets, proceeding with relay update");

            // Read before the call so RelayAuthGuard can compare it with the current count after a
            // rejection. That tells it whether another caller enrolled this scan server while this
            // request was failing.
            var enrolmentCountBeforeCall = relayAuthGuard.EnrolmentCount;
            try
            {
                // RelayKey must have a value. A null RelayKey throws InvalidOperationException
                // here, and the general catch below logs it like any failed update.
                serviceAgent.UpdateConfiguration(config.RelayKey!.Value, config.AgentKey, updatedAssets, updatedGroups, dalteLorConfigManager.CreateConfig);
                // Set only after UpdateConfiguration returns. A failed or rejected update keeps
                // the old LastConfigSync, so the same window is sent again on the next run.
                config.LastConfigSync = timestampBeforeSync;
                // Called before saving, so a message the guard restores when an auth problem ends
                // goes out in the same save.
                relayAuthGuard.HandleSuccess(config);
                SaveConfig(config, dbContext);
            }
            catch (RelayAuthRejectedException rejection)
            {
                WriteEchoRelayConfigManagerLog("Relay rejected this scan server, last sync data not sent.", rejection, LogLevel.Error);
                // The guard chooses one of three responses: wait for a concurrent enrolment,
                // trigger one re-enrolment, or freeze the pairing with a message. A stale
                // timestamp always freezes with the clock message.
                relayAuthGuard.HandleRejection(rejection, enrolmentCountBeforeCall, config, dbContext);
            }
            catch (Exception ex)
            {
                // Other failures are only logged. Nothing is saved and the exception is not
                // rethrown.
                WriteEchoRelayConfigManagerLog("Relay data update failed, last sync data not sent.", ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Returns true only for Accepted. The scan server key is the system config's AssetState
        /// parsed as a GUID, so a value that is not a GUID makes Guid.Parse throw before the Relay
        /// is called.
        /// </summary>
        [CLSCompliant(false)]
        public bool RequestRelayValidation(IDbContext dbContext, bool resetLastSyncWhenAccessAllowed = false)
        {
            var systemConfig = systemConfigRepository.GetConfig(dbContext);
            var scanServerKey = Guid.Parse(systemConfig.AssetState);
            var licenseKey = systemConfig.Licensekey;

            WriteEchoRelayConfigManagerLog($"Requesting relay validation for Scan Server {scanServerKey}");

            var response = serviceAgent.RequestRelayValidation(scanServerKey, licenseKey);
            var result = response.RelayAccessibilty;

            var echoRelayConfig = GetEchoRelayConfig(dbContext);
            // Any verdict other than the three cases below leaves Enabled, OverrideAvailable and
            // AgentKey unchanged. Only the flag and message handling after the switch apply to it.
            switch (result)
            {
                case RelayAccessibilty.Accepted:
                    // When the caller asks for it, LastConfigSync is cleared, so the next sync
                    // falls back to the one-year window.
                    if (resetLastSyncWhenAccessAllowed)
                    {
                        echoRelayConfig.LastConfigSync = null;
                    }
                    echoRelayConfig.Enabled = true;
                    echoRelayConfig.OverrideAvailable = false;
                    echoRelayConfig.AgentKey = response.AgentKey;
                    // This overload stores only a non-empty secret and raises the enrolment count.
                    // The row itself is saved by the AddOrUpdate at the end.
                    SaveConfig(echoRelayConfig, response.RelaySecret, dbContext);
                    WriteEchoRelayConfigManagerLog("Relay access accepted");
                    break;
                case RelayAccessibilty.Disabled:
                    echoRelayConfig.Enabled = false;
                    echoRelayConfig.AgentKey = response.AgentKey;
                    WriteEchoRelayConfigManagerLog("Relay disabled");
                    break;
                case RelayAccessibilty.LicenseMismatch:
                    // Unlike Disabled, this verdict drops the agent key and marks override as
                    // available for RequestRelayOverride.
                    echoRelayConfig.OverrideAvailable = true;
                    echoRelayConfig.Enabled = false;
                    echoRelayConfig.AgentKey = null;
                    WriteEchoRelayConfigManagerLog("Different scan server connected to this database. Relay access refused. Another Scan Server may already be targeting this database.");
                    break;
            }

            // Cleared for every answer, so a queued validation runs once even when access is
            // refused. An exception from the service agent skips this and leaves the flag set.
            echoRelayConfig.RequestValidation = false;
            // Any answer other than Accepted is the Relay's own verdict and replaces an
            // authentication warning. After an acceptance the warning stays until the Relay
            // accepts a data sync.
            if (result != RelayAccessibilty.Accepted)
            {
                enrolmentState.ClearAuthProblem();
            }
            // The message is always remembered so HandleSuccess can show it once an auth problem
            // ends. While a problem is active, the frozen message already on the row is kept.
            enrolmentState.RememberRelayMessage(response.Message);
            if (!enrolmentState.AuthProblemActive)
            {
                echoRelayConfig.RelayErrorMessage = response.Message;
            }
            echoRelayConfigRepository.AddOrUpdate(echoRelayConfig, dbContext);
            dbContext.SaveChanges();
            return result == RelayAccessibilty.Accepted;
        }

        /// <summary>
        /// On success the Relay is enabled, LastConfigSync is cleared so the next sync resends the
        /// one-year window, and any returned secret is stored. Message, agent key and the request
        /// flag are written whatever the outcome. An exception from the service agent skips all of
        /// these writes.
        /// </summary>
        public bool RequestRelayOverride(IDbContext dbContext)
        {
            var systemConfig = systemConfigRepository.GetConfig(dbContext);
            var scanServerKey = Guid.Parse(systemConfig.AssetState);
            var licenseKey = systemConfig.Licensekey;

            var response = serviceAgent.OverrideRelayAccess(scanServerKey, licenseKey);

            var echoRelayConfig = GetEchoRelayConfig(dbContext);
            if (response.Success)
            {
                echoRelayConfig.Enabled = true;
                echoRelayConfig.LastConfigSync = null;
                SaveConfig(echoRelayConfig, response.RelaySecret, dbContext);
            }
            echoRelayConfig.RelayErrorMessage = response.Message;
            echoRelayConfig.AgentKey = response.AgentKey;
            echoRelayConfig.RequestOverride = false;
            echoRelayConfigRepository.AddOrUpdate(echoRelayConfig, dbContext);
            dbContext.SaveChanges();
            return response.Success;
        }

        /// <summary>
        /// The Relay is called first. If DisableRelay throws, RequestDisable stays set and the row
        /// is untouched here, so the request stays queued.
        /// </summary>
        public void RequestDisableRelay(IDbContext dbContext)
        {
            var systemConfig = systemConfigRepository.GetConfig(dbContext);
            var scanServerKey = Guid.Parse(systemConfig.AssetState);

            WriteEchoRelayConfigManagerLog($"Requesting Relay disable for Scan Server {scanServerKey}");

            serviceAgent.DisableRelay(scanServerKey);

            var echoRelayConfig = GetEchoRelayConfig(dbContext);
            echoRelayConfig.RequestDisable = false;
            echoRelayConfig.Enabled = false;
            echoRelayConfigRepository.AddOrUpdate(echoRelayConfig, dbContext);
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Runs the admin Enable / Disable / Override requests queued in the database. A
        /// stale-timestamp rejection marks the pairing as broken and shows the clock message;
        /// any other failure is saved as an error message and rethrown to the caller.
        /// </summary>
        public void ExecuteRelayRequests(IDbContext dbContext)
        {
            var config = echoRelayConfigRepository.GetEchoRelayConfig(dbContext);
            // Cleared first so a flag left from an earlier run does not stop an accepted
            // validation's Relay message from reaching the row.
            enrolmentState.ClearAuthProblem();
            try
            {
                // Only one queued request runs per call, checked in the order disable, validation,
                // override. Any other set flag waits for a later call.
                if (config.RequestDisable)
                {
                    RequestDisableRelay(dbContext);
                }
                else if (config.RequestValidation)
                {
                    // Passing true clears LastConfigSync on acceptance, so the next sync resends
                    // the one-year window.
                    RequestRelayValidation(dbContext, true);
                }
                else if (config.RequestOverride)
                {
                    RequestRelayOverride(dbContext);
                }
            }
            catch (RelayAuthRejectedException ex) when (ex.Reason == RelayAuthGuard.StaleTimestampReason)
            {
                // A stale timestamp is swallowed. The pairing is marked broken, the clock message
                // is saved on the config loaded above, and the caller sees no exception.
                WriteEchoRelayConfigManagerLog("Relay request refused, the Relay rejected the request timestamp.", ex, LogLevel.Error);
                enrolmentState.SetAuthProblem();
                config.RelayErrorMessage = RelayAuthGuard.ClockMessage;
                echoRelayConfigRepository.AddOrUpdate(config, dbContext);
                dbContext.SaveChanges();
            }
            catch (Exception)
            {
                // Any other failure, including rejections with other reasons that the when filter
                // lets through, saves a generic message on the config loaded above and rethrows
                // the original exception.
                config.RelayErrorMessage = "Relay request failed, please try again.";
                echoRelayConfigRepository.AddOrUpdate(config, dbContext);
                dbContext.SaveChanges();
                throw;
            }
        }

        /// <summary>
        /// New rows start without LastConfigSync, so their first sync reads the one-year window.
        /// Enabled and the request flags are not set here.
        /// </summary>
        public void CreateEchoRelayConfig(Guid relayKey, AsServer asServer, IDbContext dbContext)
        {
            var echoRelayConfig = new EchoRelayConfig
            {
                Id = Guid.NewGuid(),
                RelayKey = relayKey,
                RetrySendAttempts = 3,
                RetrySendTime = 10,
                ScanServer = asServer,
                LastChanged = dateTimeService.GetDatabaseDateTime()
            };

            echoRelayConfigRepository.CreateEchoRelayConfig(echoRelayConfig, dbContext);
        }

        /// <summary>
        /// Persists a Relay configuration change.
        /// </summary>
        public void UpdateRelayConfig(EchoRelayConfig relayConfig, IDbContext dbContext)
        {
            // Adds or updates the row and saves at once. No secret is touched.
            SaveConfig(relayConfig, dbContext);
        }

        /// <summary>
        /// Clears all three queued flags so ExecuteRelayRequests has nothing left to run, and
        /// records the reset as the row's message.
        /// </summary>
        public void ResetRelayRequests(EchoRelayConfig relayConfig, IDbContext dbContext)
        {
            relayConfig.RequestDisable = false;
            relayConfig.RequestOverride = false;
            relayConfig.RequestValidation = false;
            relayConfig.RelayErrorMessage = "Relay request was reset.";
            echoRelayConfigRepository.AddOrUpdate(relayConfig, dbContext);
            dbContext.SaveChanges();
        }

        /// <summary>
        /// This overload persists the row. The overload below only stores a secret.
        /// </summary>
        private void SaveConfig(EchoRelayConfig config, IDbContext dbContext)
        {
            echoRelayConfigRepository.AddOrUpdate(config, dbContext);
            dbContext.SaveChanges();
        }

        /// <summary>
        /// Does not save the row. It stores a non-empty secret through the secret manager and
        /// raises the enrolment count that RelayAuthGuard compares after a rejection. A null or
        /// empty secret changes nothing.
        /// </summary>
        private void SaveConfig(EchoRelayConfig config, string secret, IDbContext dbContext)
        {
            if (!string.IsNullOrEmpty(secret))
            {
                relaySecretManager.SetSecret(config, secret, dbContext);
                enrolmentState.MarkEnrolled();
            }
        }

        /// <summary>
        /// Writes to the file log under the EchoConfigurationManager section. The level defaults to
        /// Info.
        /// </summary>
        private static void WriteEchoRelayConfigManagerLog(string message, Exception ex = null, LogLevel logLevel = LogLevel.Info)
        {
            Logger.LogSection(LogSection.EchoConfigurationManager, logLevel, ex, message, LoggingType.File);
        }

        #region IDisposable Support
        /// <summary>
        /// Releases the service agent this manager was built with; the factory creates a separate
        /// agent for each manager.
        /// </summary>
        public void Dispose()
        {
            serviceAgent?.Dispose();
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Each Create call gets a new service agent for the given server and encryption. The
    /// repositories, enrolment state, guard and secret manager held by this factory are passed in
    /// as the same instances.
    /// </summary>
    public class EchoRelayConfigManagerFactory : IEchoRelayConfigManagerFactory
    {
        private readonly IEchoRelayConfigRepository echoRelayConfigRepository;
        private readonly IEchoGroupRepository echoGroupRepository;
        private readonly IEchoAssetRepository echoAssetRepository;
        private readonly IDalteLorConfigManager dalteLorConfigManager;
        private readonly ISystemConfigRepository systemConfigRepository;
        private readonly IEchoConfigurationServiceAgentFactory echoConfigurationServiceAgentFactory;
        private readonly IDateTimeService dateTimeService;
        private readonly IRelaySecretManager relaySecretManager;
        private readonly IRelayEnrolmentState enrolmentState;
        private readonly IRelayAuthGuard relayAuthGuard;

        public EchoRelayConfigManagerFactory(IDalteLorConfigManager dalteLorConfigManager,
                                             IEchoRelayConfigRepository echoRelayConfigRepository,
                                             IEchoGroupRepository echoGroupRepository,
                                             IEchoAssetRepository echoAssetRepository,
                                             ISystemConfigRepository systemConfigRepository,
                                             IEchoConfigurationServiceAgentFactory echoConfigurationServiceAgentFactory,
                                             IDateTimeService dateTimeService,
                                             IRelaySecretManager relaySecretManager,
                                             IRelayEnrolmentState enrolmentState,
                                             IRelayAuthGuard relayAuthGuard)
        {
            this.echoRelayConfigRepository = echoRelayConfigRepository ?? throw new ArgumentNullException(nameof(echoRelayConfigRepository));
            this.echoGroupRepository = echoGroupRepository ?? throw new ArgumentNullException(nameof(echoGroupRepository));
            this.echoAssetRepository = echoAssetRepository ?? throw new ArgumentNullException(nameof(echoAssetRepository));
            this.systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException(nameof(systemConfigRepository));
            this.echoConfigurationServiceAgentFactory = echoConfigurationServiceAgentFactory ?? throw new ArgumentNullException(nameof(echoConfigurationServiceAgentFactory));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.dalteLorConfigManager = dalteLorConfigManager ?? throw new ArgumentNullException(nameof(dalteLorConfigManager));
            this.relaySecretManager = relaySecretManager ?? throw new ArgumentNullException(nameof(relaySecretManager));
            this.enrolmentState = enrolmentState ?? throw new ArgumentNullException(nameof(enrolmentState));
            this.relayAuthGuard = relayAuthGuard ?? throw new ArgumentNullException(nameof(relayAuthGuard));
        }

        public IEchoRelayConfigManager Create(ITsysASServersCachedRow server, PasswordEncoder credentialEncryption)
        {
            return new EchoRelayConfigManager(echoConfigurationServiceAgentFactory.Create(server, credentialEncryption), dalteLorConfigManager, echoRelayConfigRepository, echoGroupRepository, echoAssetRepository, systemConfigRepository, dateTimeService, relaySecretManager, enrolmentState, relayAuthGuard);
        }
    }
}
