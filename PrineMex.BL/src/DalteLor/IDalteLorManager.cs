/*
 * Takes a request stream and client address, and returns response bytes, an address and an HTTP
 * status.
 */
using System.Net;

namespace PrineMex.BL.DalteLor;
public interface IDalteLorManager
{
	(byte[] outputStream, string userHostAddress, HttpStatusCode statusCode) HandleEchoRequest(System.IO.Stream data, string userHostAddress);
}
