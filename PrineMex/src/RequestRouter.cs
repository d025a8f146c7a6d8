using System.Net;
using PrineMex.BL.DalteLor;

namespace PrineMex
{
    /// <summary>
    /// Hands each request of the service's HttpsServer to the handler of its path: the Echo agents post to
    /// /daltelor (DalteLorManager), the OT sensors to /ot (OtRequestHandler); any other path is answered 404. The handler is taken from the container
    /// when a request comes, so the listener runs whether or not its classes can all be built.
    /// </summary>
    public class RequestRouter
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RequestRouter));
        private readonly IServiceProvider _services;

        public RequestRouter(IServiceProvider services)
        {
            _services = services;
        }

        public void ProcessRequest(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                switch (request.Url?.AbsolutePath.TrimEnd('/').ToLowerInvariant())
                {
                    case "/daltelor":
                        var echo = (IDalteLorManager)_services.GetService(typeof(IDalteLorManager))
                            ?? throw new InvalidOperationException("No IDalteLorManager can be built");
                        var (body, contentType, status) = echo.HandleEchoRequest(request.InputStream, request.RemoteEndPoint?.Address.ToString());
                        response.StatusCode = (int)status;
                        response.ContentType = contentType;
                        response.OutputStream.Write(body, 0, body.Length);
                        break;
                    case "/ot":
                        var ot = (Ralvorix.OT.BL.Interfaces.IOtRequestHandler)_services.GetService(typeof(Ralvorix.OT.BL.Interfaces.IOtRequestHandler))
                            ?? throw new InvalidOperationException("No IOtRequestHandler can be built");
                        ot.HandleOtRequest(request.InputStream, response, request.RemoteEndPoint?.Address.ToString());
                        break;
                    default:
                        response.StatusCode = (int)HttpStatusCode.NotFound;
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error($"Request {request.HttpMethod} {request.Url} from {request.RemoteEndPoint} failed", ex);
                response.StatusCode = (int)HttpStatusCode.InternalServerError;
            }
            finally
            {
                response.Close();
            }
        }
    }
}
