/*
 * Supplies HTTP client proxy settings, built by ProxyHelper from this server's record and the scan
 * config's credential encryption, or null when no scan config was supplied.
 */
namespace PrineMex.BL.HTTP
{
    using PrineMex.BL.Proxy;
    using PrineMex.Utilities.HttpClient;

    /// <inheritdoc />
    public class ClientProxySettingsProvider : IClientProxySettingsProvider
    {
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientProxySettingsProvider"/> class.
        /// </summary>
        /// <param name="scanConfig">The scan configuration.</param>
        public ClientProxySettingsProvider(IScanConfig scanConfig = null)
        {
            _scanConfig = scanConfig;
        }

        /// <inheritdoc />
        public ClientProxySettings? GetClientProxySettings()
        {
            ClientProxySettings? proxySettings = null;

            // Without a scan config, whether the argument was omitted or passed as null, null is
            // returned rather than an exception thrown.
            if (_scanConfig is not null)
            {
                proxySettings = ProxyHelper.GetProxySettings(_scanConfig.TsysAsServersCache.ThisServer, _scanConfig.CredentialEncryption);
            }

            return proxySettings;
        }
    }
}
