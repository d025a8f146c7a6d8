using System.Net;

namespace PrineMex.Domain.Http
{
    /// <summary>
    /// An HTTP response read into memory: status and body text.
    /// </summary>
    public class LsHttpResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public bool IsSuccess { get; set; }
        public string Content { get; set; }
    }
}
