using System.Net;

namespace PrineMex.Utilities.HttpClient
{
    public static class HttpClientExtensions
    {
        /// <summary>
        /// GET, waited for; a request that reaches no server throws a WebException, as the older web clients did.
        /// </summary>
        public static HttpResponseMessage Get(this IHttpClient client, string requestUri)
        {
            try
            {
                return client.GetAsync(requestUri).GetAwaiter().GetResult();
            }
            catch (HttpRequestException e)
            {
                throw new WebException(e.Message, e, WebExceptionStatus.ConnectFailure, null);
            }
        }
    }
}
