using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using PrineMex.BL;
using PrineMex.BL.Echo.Comm;
using PrineMex.BL.Echo.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.HttpMultipartParser;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Comm's relay exchange: a multipart request out, SendResponse's reply back.
    /// </summary>
    public class EchoCommTests
    {
        private static readonly byte[] Scan = { 0, 13, 10, 255, 45, 45 };

        [Fact]
        public async Task SendAsync_PostsActionAndFields_ReadsTheReply_NullOnRefusal()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            using var server = new HttpListener { Prefixes = { url } };
            server.Start();
            MultipartFormDataParser sent = null;
            _ = Task.Run(async () =>
            {
                var first = await server.GetContextAsync();
                sent = new MultipartFormDataParser(first.Request.InputStream);
                var reply = new DefaultHttpContext { Response = { Body = first.Response.OutputStream } }.Response;
                Comm.SendResponse(reply, HttpStatusCode.OK, new() { [RequestParam.Status] = "Enabled" }, new() { [RequestFile.Config] = Scan });
                (await server.GetContextAsync()).Response.Abort();
            });
            var servers = Fake<ITsysASServersCache>.Of((m, a) => Fake<ITsysASServersCachedRow>.Of((n, b) => null));
            var config = Fake<IScanConfig>.Of((m, a) => m == "TsysAsServersCache" ? servers : null);
            var fields = new Dictionary<RequestParam, string> { [RequestParam.AgentKey] = "k1" };

            var answer = await Comm.SendAsync(url, RequestAction.Config, config, fields);
            var refused = await Comm.SendAsync(url, RequestAction.Config, config, fields);

            Assert.Equal("Config", sent.Parameters["Action"].Data);
            Assert.Equal("k1", sent.Parameters["AgentKey"].Data);
            Assert.Equal("Enabled", answer.Parameters["Status"].Data);
            Assert.Equal(Scan, ((MemoryStream)answer.Files.Single().Data).ToArray());
            Assert.Null(refused);
            Assert.Equal(new[] { RequestParam.AgentKey }, fields.Keys);
        }
    }
}
