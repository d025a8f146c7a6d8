namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// An HTTP client that is set up fluently (base address, headers, timeout) and then used.
    /// </summary>
    public interface IHttpClient : IDisposable
    {
        IHttpClient SetBaseAddress(string baseAddress);
        IHttpClient SetAuthorization(string scheme, string parameter);
        IHttpClient AddAcceptHeader(string mediaType);
        IHttpClient AddHeader(string name, string value);
        IHttpClient SetTimeOut(TimeSpan timeout);

        Task<HttpResponseMessage> GetAsync(string requestUri);
        Task<HttpResponseMessage> GetAsync(Uri requestUri);
        Task<HttpResponseMessage> PostAsync(string requestUri, HttpContent content);
        Task<HttpResponseMessage> PostAsync(Uri requestUri, HttpContent content);
        Task<HttpResponseMessage> PutAsync(string requestUri, HttpContent content);
        Task<HttpResponseMessage> PutAsync(Uri requestUri, HttpContent content);
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
    }
}
