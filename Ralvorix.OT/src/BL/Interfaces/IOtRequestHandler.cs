/*
 * Contract for answering one agent request by setting a status code on the given response.
 */
namespace Ralvorix.OT.BL.Interfaces
{
    using System.IO;
    using System.Net;

    public interface IOtRequestHandler
    {
        HttpListenerResponse HandleOtRequest(Stream data, HttpListenerResponse response, string userHostAddress);
    }
}
