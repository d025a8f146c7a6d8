using System.Net;

namespace PrineMex.Utilities.HttpClient
{
    public interface IHttpClientFactory
    {
        IHttpClient CreateClient();
        IHttpClient CreateClient(string name);
        IHttpClient CreateClient(LogSection? logSection, ClientProxySettings proxySettings = null);
        IWebProxy CreateWebProxy(ClientProxySettings proxySettings, LogSection logSection);
    }
}
