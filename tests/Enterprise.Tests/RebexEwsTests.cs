using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Rebex.Net;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The EWS client of the Rebex library against a minimal in-process HTTP listener that gives one canned SOAP reply.
    /// </summary>
    public class RebexEwsTests
    {
        private const string ErrorReply =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
            "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
            "<m:GetFolderResponse xmlns:m=\"http://schemas.microsoft.com/exchange/services/2006/messages\" xmlns:t=\"http://schemas.microsoft.com/exchange/services/2006/types\">" +
            "<m:ResponseMessages><m:GetFolderResponseMessage ResponseClass=\"Error\">" +
            "<m:MessageText>The property is invalid.</m:MessageText><m:ResponseCode>ErrorInvalidPropertyRequest</m:ResponseCode>" +
            "<m:DescriptiveLinkKey>0</m:DescriptiveLinkKey>" +
            "<m:MessageXml><t:FieldURI FieldURI=\"folder:DisplayName\"/><t:FieldURI FieldURI=\"folder:ChildFolderCount\"/></m:MessageXml>" +
            "<m:Folders/></m:GetFolderResponseMessage></m:ResponseMessages></m:GetFolderResponse></s:Body></s:Envelope>";

        [Fact]
        public void Connect_ErrorReplyWithMessageXml_ThrowsEwsExceptionNamingTheFields()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            int number = ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            using var server = new HttpListener { Prefixes = { $"http://127.0.0.1:{number}/" } };
            server.Start();
            _ = Task.Run(async () =>
            {
                while (server.IsListening)
                {
                    var context = await server.GetContextAsync();
                    byte[] body = Encoding.UTF8.GetBytes(ErrorReply);
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });

            using var ews = new Ews();

            // Connect asks for the root folder to learn whether a login is needed.
            var error = Assert.Throws<EwsException>(() => ews.Connect("127.0.0.1", number, SslMode.None));
            Assert.Equal("The property is invalid (folder:DisplayName, folder:ChildFolderCount).", error.Message);
        }
    }
}
