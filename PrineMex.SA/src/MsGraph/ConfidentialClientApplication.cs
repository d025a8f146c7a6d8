using System.Collections.Concurrent;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Identity.Client;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.SA.MsGraph
{
    /// <summary>
    /// The Microsoft Graph agents' token client: an app registration's (client id, tenant) token for Graph, with its client
    /// secret or certificate (MSAL's client-credentials flow); one MSAL application per registration, so its token cache
    /// is reused until the token expires.
    /// </summary>
    [System.CLSCompliant(false)]
    public class ConfidentialClientApplication
    {
        private readonly IMsalHttpClientFactory _httpClientFactory;
        private readonly ConcurrentDictionary<string, IConfidentialClientApplication> _applications = new();

        public ConfidentialClientApplication(IMsalHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        public async Task<string> AcquireTokenAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, X509Certificate2 certificate)
        {
            var key = $"{clientId}|{tenantId}|{certificate?.Thumbprint ?? clientSecret}";
            var application = _applications.GetOrAdd(key, _ =>
            {
                var builder = ConfidentialClientApplicationBuilder.Create(clientId.ToString())
                    .WithTenantId(tenantId.ToString())
                    .WithHttpClientFactory(_httpClientFactory);
                builder = certificate != null ? builder.WithCertificate(certificate) : builder.WithClientSecret(clientSecret);
                return builder.Build();
            });

            var result = await application.AcquireTokenForClient(new[] { exchangeEnvironmentName.GetMsGraphUrl() + "/.default" })
                .ExecuteAsync().ConfigureAwait(false);
            return result.AccessToken;
        }
    }

    /// <summary>
    /// Gives MSAL its HTTP client (one, shared, as MSAL asks), through the proxy the service's factory uses.
    /// </summary>
    [System.CLSCompliant(false)]
    public class MsalHttpClientFactory : IMsalHttpClientFactory
    {
        private readonly Lazy<HttpClient> _httpClient;

        public MsalHttpClientFactory(Utilities.HttpClient.IHttpClientFactory httpClientFactory)
        {
            _httpClient = new Lazy<HttpClient>(() =>
            {
                var proxy = httpClientFactory.CreateWebProxy(null, LogSection.SA);
                return new HttpClient(new HttpClientHandler { Proxy = proxy, UseProxy = proxy != null });
            });
        }

        public HttpClient GetHttpClient() => _httpClient.Value;
    }

    public static class MsGraphHttpClientFactoryExtensions
    {
        /// <summary>
        /// A client for Microsoft Graph carrying the app registration's token.
        /// </summary>
        [System.CLSCompliant(false)]
        public static Utilities.HttpClient.IHttpClient CreateMsGraphClient(this Utilities.HttpClient.IHttpClientFactory httpClientFactory, Guid clientId, Guid tenantId,
            ConfidentialClientApplication confidentialClientApplication, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret,
            X509Certificate2 certificate, LogSection logSection)
        {
            var token = confidentialClientApplication.AcquireTokenAsync(clientId, tenantId, exchangeEnvironmentName, clientSecret, certificate)
                .GetAwaiter().GetResult();
            return httpClientFactory.CreateClient(logSection)
                .SetBaseAddress(exchangeEnvironmentName.GetMsGraphUrl())
                .SetAuthorization("Bearer", token);
        }
    }
}
