using System.Net.Http.Headers;

namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// IHttpClient over System.Net.Http.HttpClient; when a log section is given, each request and
    /// its status are written to it at debug level.
    /// </summary>
    public class HttpClientWrapper : IHttpClient
    {
        private readonly System.Net.Http.HttpClient _client;
        private readonly LogSection? _logSection;

        public HttpClientWrapper(System.Net.Http.HttpClient client, LogSection? logSection = null)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
            _logSection = logSection;
        }

        public IHttpClient SetBaseAddress(string baseAddress)
        {
            // A base address without a closing slash would drop its last segment from relative URIs.
            _client.BaseAddress = new Uri(baseAddress.EndsWith("/") ? baseAddress : baseAddress + "/");
            return this;
        }

        public IHttpClient SetAuthorization(string scheme, string parameter)
        {
            _client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(scheme, parameter);
            return this;
        }

        public IHttpClient AddAcceptHeader(string mediaType)
        {
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));
            return this;
        }

        public IHttpClient AddHeader(string name, string value)
        {
            _client.DefaultRequestHeaders.TryAddWithoutValidation(name, value);
            return this;
        }

        public IHttpClient SetTimeOut(TimeSpan timeout)
        {
            _client.Timeout = timeout;
            return this;
        }

        public Task<HttpResponseMessage> GetAsync(string requestUri) => SendAsync(new HttpRequestMessage(HttpMethod.Get, requestUri));

        public Task<HttpResponseMessage> GetAsync(Uri requestUri) => SendAsync(new HttpRequestMessage(HttpMethod.Get, requestUri));

        public Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content) => SendAsync(new HttpRequestMessage(HttpMethod.Post, requestUri) { Content = content });

        public Task<HttpResponseMessage> PostAsync(Uri requestUri, HttpContent content) => SendAsync(new HttpRequestMessage(HttpMethod.Post, requestUri) { Content = content });

        public Task<HttpResponseMessage> PutAsync(string requestUri, HttpContent content) => SendAsync(new HttpRequestMessage(HttpMethod.Put, requestUri) { Content = content });

        public Task<HttpResponseMessage> PutAsync(Uri requestUri, HttpContent content) => SendAsync(new HttpRequestMessage(HttpMethod.Put, requestUri) { Content = content });

        public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
        {
            var response = await _client.SendAsync(request).ConfigureAwait(false);
            if (_logSection.HasValue && Logger.ShouldBeLogged(_logSection.Value, LogLevel.Debug))
                Logger.LogSection(_logSection.Value, LogLevel.Debug, $"{request.Method} {request.RequestUri} -> {(int)response.StatusCode} {response.StatusCode}");
            return response;
        }

        public void Dispose()
        {
            _client.Dispose();
        }
    }
}
