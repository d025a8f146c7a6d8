using System.Net;

namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// Makes HTTP clients that go through the configured proxy, when there is one.
    /// </summary>
    public class HttpClientFactory : IHttpClientFactory
    {
        private readonly IClientProxySettingsProvider _proxySettingsProvider;

        public HttpClientFactory(IClientProxySettingsProvider proxySettingsProvider)
        {
            _proxySettingsProvider = proxySettingsProvider;
        }

        public IHttpClient CreateClient()
        {
            return CreateClient(null, null);
        }

        /// <summary>
        /// The name only labels the client; every client gets the same set-up.
        /// </summary>
        public IHttpClient CreateClient(string name)
        {
            return CreateClient(null, null);
        }

        /// <summary>
        /// Without explicit settings the provider's proxy (if any) is used.
        /// </summary>
        public IHttpClient CreateClient(LogSection? logSection, ClientProxySettings proxySettings = null)
        {
            proxySettings ??= _proxySettingsProvider?.GetClientProxySettings();
            var handler = new HttpClientHandler();
            if (proxySettings != null)
            {
                handler.Proxy = proxySettings.GenerateWebProxy();
                handler.UseProxy = true;
            }

            return new HttpClientWrapper(new System.Net.Http.HttpClient(handler, true), logSection);
        }

        public IWebProxy CreateWebProxy(ClientProxySettings proxySettings, LogSection logSection)
        {
            if (proxySettings == null)
                return null;

            Logger.LogSection(logSection, LogLevel.Debug, $"Using proxy {proxySettings.Url}:{proxySettings.Port}");
            return proxySettings.GenerateWebProxy();
        }
    }
}
