using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using PrineMex.Logging;
using PrineMex.Utilities.HttpClient;
using IHttpClientFactory = PrineMex.Utilities.HttpClient.IHttpClientFactory;

namespace Enterprise.Tests
{
    /// <summary>
    /// Gives the service's own HTTP clients, whose requests Answer(uri) answers in-process; Requests keeps the uris.
    /// </summary>
    public class FakeHttp : HttpMessageHandler, IHttpClientFactory
    {
        public Func<string, (HttpStatusCode, string)> Answer;
        public readonly List<string> Requests = new List<string>();

        public IHttpClient CreateClient() => CreateClient(null, null);
        public IHttpClient CreateClient(string name) => CreateClient(null, null);
        public IHttpClient CreateClient(LogSection? logSection, ClientProxySettings proxySettings = null) =>
            new HttpClientWrapper(new System.Net.Http.HttpClient(this, false), logSection);
        public IWebProxy CreateWebProxy(ClientProxySettings proxySettings, LogSection logSection) => null;

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Requests.Add(request.RequestUri.ToString());
            (HttpStatusCode status, string body) = Answer(request.RequestUri.ToString());
            return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(body) });
        }
    }
}
