/*
 * Stores the Relay secret encrypted on the relay config row and decrypts it on demand. SetSecret
 * encrypts with the installation's credential encryption and keeps the returned key hash next to
 * the secret. GetSecret passes that hash back when decrypting. The encryption is looked up through
 * the service provider on each call, so an unavailable encryption manager only affects the call
 * that needs it. Reads never throw for missing, empty or undecodable secrets; they log and return
 * null instead.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Echo;
using PrineMex.IBL.Echo;
using PrineMex.IDL.Echo;
using PrineMex.Logging;
using PrineMex.Utilities.Encryption;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// Wraps the Relay secret in the installation's credential encryption on its way in and out
    /// of the database, and stores the key hash next to it.
    /// </summary>
    public class RelaySecretManager : IRelaySecretManager
    {
        /// <summary>
        /// Used only to resolve IScanConfig on every encrypt or decrypt call, not once at
        /// construction.
        /// </summary>
        private readonly IServiceProvider serviceProvider;
        private readonly IEchoRelayConfigRepository repository;

        public RelaySecretManager(IServiceProvider serviceProvider, IEchoRelayConfigRepository repository)
        {
            this.serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
            this.repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        public void SetSecret(EchoRelayConfig config, string secret, IDbContext context)
        {
            ArgumentNullException.ThrowIfNull(config);
            // A null or empty secret is ignored, so the stored secret stays as it was.
            if (string.IsNullOrEmpty(secret))
            {
                return;
            }
            var encryption = GetCredentialEncryption();
            if (encryption == null)
            {
                WriteLog("The credential encryption manager is not available, the Relay secret is stored without protection.", LogLevel.Warn);
                return;
            }
            // EncodePassword hands back the key hash through its out parameter. GetSecret passes
            // the same hash to DecodePassword.
            config.RelaySecret = encryption.EncodePassword(secret, out int? stateHash);
            config.RelaySecretKeyHash = stateHash;
            // The secret columns are written through their own repository call, separately from
            // any AddOrUpdate of the whole row.
            repository.SaveRelaySecret(config.Id, config.RelaySecret, config.RelaySecretKeyHash, context);
        }

        public string? GetSecret(EchoRelayConfig config)
        {
            // A null config or no stored secret both return null.
            if (string.IsNullOrEmpty(config?.RelaySecret))
            {
                return null;
            }
            var encryption = GetCredentialEncryption();
            if (encryption == null)
            {
                WriteLog("The credential encryption manager is not available, the Relay secret cannot be read.", LogLevel.Error);
                return null;
            }
            try
            {
                var secret = encryption.DecodePassword(config.RelaySecret, config.RelaySecretKeyHash);
                // An empty decrypted value is turned into null, so callers check only for null.
                return string.IsNullOrEmpty(secret) ? null : secret;
            }
            catch (Exception ex)
            {
                // Any decode failure is logged and turned into null rather than thrown.
                WriteLog("The Relay secret could not be read (was it encrypted with another installation key?).", LogLevel.Error, ex);
                return null;
            }
        }

        private PasswordEncoder? GetCredentialEncryption()
        {
            return serviceProvider.GetRequiredService<IScanConfig>().CredentialEncryptionManager?.CredentialEncryption;
        }

        private static void WriteLog(string message, LogLevel logLevel, Exception? ex = null)
        {
            Logger.LogSection(LogSection.EchoConfigurationManager, logLevel, ex, message, LoggingType.File);
        }
    }
}
