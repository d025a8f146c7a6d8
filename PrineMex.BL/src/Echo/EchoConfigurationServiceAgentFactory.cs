/*
 * Builds a WCF configuration service agent for one cached server row, passing it the row's proxy
 * settings and the shared relay credential provider.
 */
using PrineMex.IBL.DatabaseCache;
using PrineMex.ISA;
using System;
using PrineMex.IBL.Echo;
using PrineMex.SA.Echo;
using PrineMex.Utilities.Encryption;

namespace PrineMex.BL.Echo
{
    public class EchoConfigurationServiceAgentFactory : IEchoConfigurationServiceAgentFactory
    {
        private readonly IRelayCredentialProvider _credentialProvider;

        public EchoConfigurationServiceAgentFactory(IRelayCredentialProvider credentialProvider)
        {
            _credentialProvider = credentialProvider ?? throw new ArgumentNullException(nameof(credentialProvider));
        }

        public IEchoConfigurationServiceAgent Create(ITsysASServersCachedRow server, PasswordEncoder credentialEncryption)
        {
            // The stored proxy password is decoded with its key hash only when proxy
            // authentication is on; otherwise an empty password is passed.
            string proxyPassword = server.EnableProxyAuth ? credentialEncryption.DecodePassword(server.ProxyPassword, server.ProxyPasswordEncryptionKeyHash) : string.Empty;

            return new WcfEchoConfigurationServiceAgent(_credentialProvider, server.EnableProxy, server.ProxyName, server.ProxyPort, server.EnableProxyAuth, server.ProxyLogin, proxyPassword, server.ProxyDomain);
        }
    }
}
