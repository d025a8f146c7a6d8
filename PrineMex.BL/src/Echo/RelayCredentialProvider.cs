/*
 * Builds the Relay credential from the database each time it is asked. It pairs the system
 * config's AssetState, parsed as a GUID, with the decrypted secret from the relay config row. A
 * missing or non-GUID AssetState yields no credential at all. A missing row or an unreadable
 * secret yields a credential with a null secret.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Echo;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.Echo;
using PrineMex.ISA;
using System;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// Reads the Relay credentials from the database on each call, so a change made from
    /// Scan Server Settings takes effect without restarting anything.
    /// </summary>
    public class RelayCredentialProvider : IRelayCredentialProvider
    {
        private readonly IDbContextFactory contextFactory;
        private readonly ISystemConfigRepository systemConfigRepository;
        private readonly IEchoRelayConfigRepository relayConfigRepository;
        private readonly IRelaySecretManager secretManager;

        public RelayCredentialProvider(IDbContextFactory contextFactory, ISystemConfigRepository systemConfigRepository, IEchoRelayConfigRepository relayConfigRepository, IRelaySecretManager secretManager)
        {
            this.contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
            this.systemConfigRepository = systemConfigRepository ?? throw new ArgumentNullException(nameof(systemConfigRepository));
            this.relayConfigRepository = relayConfigRepository ?? throw new ArgumentNullException(nameof(relayConfigRepository));
            this.secretManager = secretManager ?? throw new ArgumentNullException(nameof(secretManager));
        }

        public RelayCredential? GetCurrent()
        {
            // A new context is opened for each call and disposed when the method returns, so
            // nothing read here is cached between calls.
            using var context = contextFactory.Create(34, "Reading Relay credentials", nameof(RelayCredentialProvider));
            // A missing system config reaches TryParse as null and fails the same way as a value
            // that is not a GUID.
            if (!Guid.TryParse(systemConfigRepository.GetConfig(context)?.AssetState, out var assetKey))
            {
                return null;
            }
            var config = relayConfigRepository.GetEchoRelayConfig(context);
            // RelayAuthGuard.MayCallRelay treats a null or empty secret as not enrolled until the
            // first attempt has finished.
            return new RelayCredential(assetKey, config == null ? null : secretManager.GetSecret(config));
        }
    }
}
