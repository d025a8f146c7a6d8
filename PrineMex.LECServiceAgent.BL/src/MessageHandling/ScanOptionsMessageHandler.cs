/*
 * Processes scan-option messages for AS servers: add, delete and action messages are only
 * acknowledged, while update messages write a filtered set of configuration properties to the
 * server row found by name. An update first takes a shared distributed write lock, then builds one
 * property dictionary in a fixed order: copy the allowed keys, narrow in-range longs to ints,
 * re-encrypt the credential, fill a missing cloud id, and check the proxy settings. It then
 * adjusts the BlockInOnPrem flags when that feature is on, writes the properties and refreshes the
 * AsServer cache. Exceptions inside the update become a failed acknowledgement instead of
 * propagating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using PrineMex.BL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Exceptions;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.IDL.Lec;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Utilities;
using PrineMex.Utilities.DistributedLocking;
using PrineMex.Utilities.ELinq;
using LecMessageResult = PrineMex.LECServiceAgent.Domain.LecMessageResult;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    public class ScanOptionsMessageHandler : MessageHandler<AsServer, AsServerDto>
    {
        private readonly IAsServerRepository _asServerRepository;
        private readonly ICloudEncryptionManager _cloudEncryptionManager;
        private readonly ISystemConfigRepository _systemConfigRepository;
        private readonly IDistributedLockProvider _distributedLockProvider;
        private readonly ISystemUpdateRepository _systemUpdateRepository;

        /// <summary>
        /// Matching is case-insensitive, and TryGetValue hands back the stored spelling, so an
        /// incoming "usescan" is written as "UseScan". "UsePortscanner" and "BlockCred" are not
        /// listed, so AddModifiedProperties logs them as rejected even though UpdateBlockInOnPrem
        /// reads them from the raw message.
        /// </summary>
        private static readonly HashSet<string> AllowedPropertiesToUpdate = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "UseScan", "ScanFrequency", "CredentialType", "CredentialHash", "UseWmi", "WmiFrequency",
            "UseSnmp", "SnmpFrequency", "SnmpCommunity", "UseSnmpWrite", "SnmpWriteFrequency", "SnmpWriteCommunity",
            "UseEsx", "EsxFrequency", "EsxCredential", "UseSsh", "SshFrequency", "SshCredential", "SnmpSecurityLevel",
            "SnmpPrivacyPassphrase", "SnmpAuthenticationPassphrase", "SnmpAuthenticationProtocol",
            "SnmpPrivacyProtocol", "UseAdpTreeDetection", "BlockIp", "UseSnmpTrap", "SnmpTrapFrequency",
            "SnmpTrapCommunity", "SnmpTrapSecurityLevel", "SnmpTrapPrivacyProtocol", "SnmpTrapAuthenticationProtocol",
            "SnmpTrapPrivacyPassphraseHash", "SnmpTrapAuthenticationPassphraseHash", "SshRemoteMachinesCredential",
            "UseLocalCredWindowsData", "OobmFrequency", "UseInsecureWmi", "BypassWinRmCache", "OobmVendor", "EnableProxy", "ProxyName",
            "EdgeSoftwareType", "ScmrScanDepth"
        };

        [CLSCompliant(false)]
        public ScanOptionsMessageHandler(IAsServerRepository asServerRepository,
            IDbContextFactory dbContextFactory,
            ISystemUpdateRepository systemUpdateRepository,
            IDateTimeService dateTimeService,
            ICloudConfigurationRepository cloudConfigurationRepository,
            IRoundTripJobExecutorFactory jobExecutorFactory,
            IScanConfig scanConfig,
            ILogging logging,
            ICloudEncryptionManager cloudEncryptionManager,
            ISystemConfigRepository systemConfigRepository,
            IDistributedLockProvider distributedLockProvider)
            : base(dbContextFactory, systemUpdateRepository, dateTimeService, cloudConfigurationRepository, jobExecutorFactory, scanConfig, logging)
        {
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
            _cloudEncryptionManager = cloudEncryptionManager ?? throw new ArgumentNullException(nameof(cloudEncryptionManager));
            _systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException(nameof(systemConfigRepository));
            _distributedLockProvider = distributedLockProvider;
            _systemUpdateRepository = systemUpdateRepository ?? throw new ArgumentNullException(nameof(systemUpdateRepository));
        }

        /// <summary>
        /// Add messages change nothing locally; they are only acknowledged as consumed.
        /// </summary>
        protected override IEnumerable<LecMessageResult> HandleAdd(AsServerDto server, IDbConnection dbConnection)
        {
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.Consumed, server.CloudId, server.ServerName)
            };
        }

        protected override IEnumerable<LecMessageResult> HandleUpdate(AsServerDto serverDto, IDbConnection dbConnection)
        {
            try
            {
                // Every scan-option update uses the same lock name, so concurrent updates under
                // this name run one at a time.
                using var distributedLock = _distributedLockProvider.Create("LEC-ScanOptionsUpdate", DistributedLockMode.Write);
                // Waits up to 60000 ms (60 s); on timeout it returns a failed Updated
                // acknowledgement without throwing and without touching the database.
                if (!distributedLock.Acquire(60000))
                {
                    return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.Updated, serverDto.CloudId, serverDto.ServerName, false) };
                }
                using var dbContext = DbContextFactory.Create(dbConnection);
                var server = _asServerRepository.GetAsServerByServerName(serverDto.ServerName, dbContext);

                // With no PropertiesToUpdate nothing is written and the method falls through to an
                // empty result list.
                if (serverDto.PropertiesToUpdate != null)
                {
                    var properties = new Dictionary<string, object>();
                    // The order matters: later steps read only the filtered dictionary, and if no
                    // key passes the filter an exception is thrown and reported as a failed
                    // acknowledgement.
                    AddModifiedProperties(properties, serverDto);
                    NormalizeScanOptionValues(properties);
                    ReEncryptCredential(properties);
                    AddUpdatedCloudId(properties, server, serverDto);
                    // The check combines the incoming values with the stored server values, so a
                    // message that only clears ProxyName can still fail when the stored server has
                    // the proxy enabled.
                    if (!ValidateProxySettings(properties, server))
                    {
                        throw new MessageHandlerException($"Server {serverDto.ServerName} has the proxy flag enabled but no proxy name was provided.");
                    }

                    // Runs before the property write and reads the unfiltered PropertiesToUpdate
                    // rather than the dictionary built above.
                    UpdateBlockInOnPrem(serverDto, dbContext);
                    _asServerRepository.UpdateMultipleConfigProperties(server, properties, dbContext);
                    UpdateCacheItems(dbContext);
                    // The acknowledgement names the server as stored in the database, not as
                    // spelled in the message.
                    return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.Updated, serverDto.CloudId, server.Servername, true) };
                }
            }
            catch (Exception e)
            {
                return new List<LecMessageResult> { CreateAcknowledgement(OnPremToLecMessageAction.Updated, serverDto.CloudId, serverDto.ServerName, false, e) };
            }

            return new List<LecMessageResult>();
        }

        private void UpdateCacheItems(IDbContext dbContext)
        {
            SystemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.AsServer);
        }

        protected override IEnumerable<LecMessageResult> HandleDelete(AsServerDto server, IDbConnection dbConnection)
        {
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.Deleted, server.CloudId, server.ServerName)
            };
        }

        protected override IEnumerable<LecMessageResult> HandleAction(AsServerDto server, IDbConnection dbConnection, string action, string operationId)
        {
            return new List<LecMessageResult>
            {
                CreateAcknowledgement(OnPremToLecMessageAction.ActionExecuted, server.CloudId, server.ServerName)
            };
        }

        /// <summary>
        /// Returns true when the message touches neither proxy key or when the proxy ends up
        /// disabled; otherwise a usable name is required. Example: EnableProxy "1" with no
        /// ProxyName key and a stored ProxyName of "" gives false.
        /// </summary>
        internal static bool ValidateProxySettings(IDictionary<string, object> properties, AsServer currentServer)
        {
            var hasEnableProxyProperty = properties.ContainsKey("EnableProxy");
            var hasProxyNameProperty = properties.ContainsKey("ProxyName");

            if (!hasEnableProxyProperty && !hasProxyNameProperty)
            {
                return true;
            }

            if (!IsProxyEnabled(properties, currentServer))
            {
                return true;
            }

            return !string.IsNullOrWhiteSpace(GetProxyName(properties, currentServer));
        }

        /// <summary>
        /// Accepts a bool, a "true"/"false" string in any case, or a number, where only zero means
        /// disabled. Any other text, such as "yes", counts as enabled. Expects a non-null value;
        /// the dictionary overload filters nulls out first.
        /// </summary>
        internal static bool IsProxyEnabled(object value)
        {
            if (value is bool enabled)
            {
                return enabled;
            }

            var stringValue = value.ToString();
            if (bool.TryParse(stringValue, out var parsedBoolean))
            {
                return parsedBoolean;
            }

            return !decimal.TryParse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var numericValue) || numericValue != 0;
        }

        /// <summary>
        /// An EnableProxy key whose value is null falls back to the stored flag, and with no stored
        /// server the proxy counts as disabled.
        /// </summary>
        private static bool IsProxyEnabled(IDictionary<string, object> properties, AsServer currentServer)
        {
            if (properties.TryGetValue("EnableProxy", out var proxyEnabledValue) && proxyEnabledValue != null)
            {
                return IsProxyEnabled(proxyEnabledValue);
            }

            return currentServer != null && currentServer.EnableProxy;
        }

        /// <summary>
        /// A ProxyName key that is present but null yields null rather than the stored name, so
        /// validation fails if the proxy is enabled.
        /// </summary>
        private static string GetProxyName(IDictionary<string, object> properties, AsServer currentServer)
        {
            if (properties.TryGetValue("ProxyName", out var proxyNameValue))
            {
                return proxyNameValue?.ToString();
            }

            return currentServer?.ProxyName;
        }

        /// <summary>
        /// Loops over a snapshot because entries are reassigned inside the loop. Example: 300L
        /// becomes 300, while 5000000000L stays a long because it is outside the int range; values
        /// of other types are left untouched.
        /// </summary>
        private static void NormalizeScanOptionValues(IDictionary<string, object> properties)
        {
            foreach (var propertyEntry in properties.ToArray())
            {
                if (propertyEntry.Value is not long longValue)
                {
                    continue;
                }

                if (longValue >= int.MinValue && longValue <= int.MaxValue)
                {
                    properties[propertyEntry.Key] = (int)longValue;
                }
            }
        }

        /// <summary>
        /// The incoming credential is decrypted with the cloud encryption manager and encoded again
        /// with the local credential encryption. CredentialRewrite is not on the allowed list, but
        /// it is added after filtering, so it is still written.
        /// </summary>
        private void ReEncryptCredential(IDictionary<string, object> properties)
        {
            if (!properties.ContainsKey("CredentialHash"))
            {
                return;
            }

            var decryptedCredentialHash = _cloudEncryptionManager.DecryptCredential(properties["CredentialHash"].ToString());
            properties["CredentialHash"] = ScanConfig.CredentialEncryption.EncodePassword(decryptedCredentialHash);
            properties["CredentialRewrite"] = ScanConfig.CredentialEncryptionHash;
        }

        /// <summary>
        /// Only fills a blank stored cloud id and never overwrites one that is already set.
        /// </summary>
        private static void AddUpdatedCloudId(IDictionary<string, object> properties, AsServer currentServer, AsServerDto serverDto)
        {
            if (string.IsNullOrWhiteSpace(currentServer.CloudId) && !string.IsNullOrWhiteSpace(serverDto.CloudId))
            {
                properties["CloudId"] = serverDto.CloudId;
            }
        }

        private void AddModifiedProperties(IDictionary<string, object> properties, AsServerDto serverDto)
        {
            foreach (var propertyToUpdate in serverDto.PropertiesToUpdate)
            {
                // When keys differ only in case, the one that comes later overwrites the earlier
                // one, because both map to the same stored spelling.
                if (AllowedPropertiesToUpdate.TryGetValue(propertyToUpdate.Key, out var normalizedPropertyName))
                {
                    properties[normalizedPropertyName] = propertyToUpdate.Value;
                    continue;
                }

                Logging.LogSection(LogSection.LEC, LogLevel.Warning, $"Consumer {Constants.ConsumerName} attempted to update as server table with a property name outside the list of allowed properties: {propertyToUpdate.Key}");
            }

            // Covers both an empty PropertiesToUpdate and one whose keys were all rejected.
            if (properties.IsNullOrEmpty())
            {
                throw new MessageHandlerException("All LEC properties to update are not on the allowed list or do not exist in the AS Server table.");
            }
        }

        /// <summary>
        /// Starts from the current BlockInOnPrem flags and sets or clears one bit per recognised
        /// key: "UsePortscanner" controls BlockPortScanner and "BlockCred" controls
        /// BlockCredentialTest. Keys match with exact case here, unlike the allowed list. A missing
        /// or unparseable value leaves its bit as it was.
        /// </summary>
        private void UpdateBlockInOnPrem(AsServerDto serverDto, IDbContext dbContext)
        {
            if (!FeatureTogglesProvider.IsBlockInOnPremEnabled)
            {
                return;
            }

            // Get current state
            var currentBlockInOnPrem = ScanConfig.TsysConfig.Config.BlockInOnPrem;

            // If the key is missing, the returned default entry has a null Value, so the bit below
            // stays unchanged.
            Object blockPortScannerValue = serverDto.PropertiesToUpdate.FirstOrDefault(x => x.Key == "UsePortscanner").Value;

            // Try string parse, handles the "True"/"False" strings
            if (blockPortScannerValue != null && bool.TryParse(blockPortScannerValue.ToString(), out var blockPortScanner))
            {
                if (blockPortScanner)
                {
                    // Example: flags 0 and UsePortscanner "True" give flags equal to
                    // BlockPortScanner; "False" later clears only that bit.
                    currentBlockInOnPrem |= BlockInOnPrem.BlockPortScanner;
                }
                else
                {
                    currentBlockInOnPrem &= ~BlockInOnPrem.BlockPortScanner;
                }
            }

            Object blockCredentialTestValue = serverDto.PropertiesToUpdate.FirstOrDefault(x => x.Key == "BlockCred").Value;

            // Try string parse, handles the "True"/"False" strings
            if (blockCredentialTestValue != null && bool.TryParse(blockCredentialTestValue.ToString(), out var blockCredentialTest))
            {
                if (blockCredentialTest)
                {
                    currentBlockInOnPrem |= BlockInOnPrem.BlockCredentialTest;
                }
                else
                {
                    currentBlockInOnPrem &= ~BlockInOnPrem.BlockCredentialTest;
                }
            }

            // Writes and refreshes the TsysConfig and BlockInOnPrem caches only when a bit
            // actually changed.
            if (ScanConfig.TsysConfig.Config.BlockInOnPrem != currentBlockInOnPrem)
            {
                _systemConfigRepository.SetBlockInOnPrem((int)currentBlockInOnPrem, dbContext);
                _systemUpdateRepository.UpdateCacheItems(dbContext, SystemUpdate.TsysConfig, SystemUpdate.BlockInOnPrem);
                Logger.Debug($@"Updated BlockInOnPrem, new value is {(int)currentBlockInOnPrem}");
            }
        }
    }
}
