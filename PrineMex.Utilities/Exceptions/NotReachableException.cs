using System.Net;

namespace PrineMex.Utilities.Exceptions
{
    /// <summary>
    /// An endpoint answered with a failure status or could not be reached.
    /// </summary>
    public class NotReachableException : Exception
    {
        public string Url { get; }
        public HttpStatusCode? StatusCode { get; }

        public NotReachableException(string url, HttpStatusCode? statusCode)
            : base($"{url} is not reachable" + (statusCode.HasValue ? $" ({(int)statusCode} {statusCode})" : string.Empty))
        {
            Url = url;
            StatusCode = statusCode;
        }

        public NotReachableException(string url, Exception innerException)
            : base($"{url} is not reachable: {innerException?.Message}", innerException)
        {
            Url = url;
        }
    }
}
