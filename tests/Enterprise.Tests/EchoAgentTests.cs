using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using PrineMex.BL.Echo.Comm;
using PrineMex.BL.Echo.Enums;
using PrineMex.Utilities.HttpMultipartParser;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Echo.Client.BL.Scanning.Windows;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Client.WindowsService;
using Xunit;
using EchoIniInfo = Ralvorix.Echo.Server.Domain.Model.EchoIniInfo;

namespace Enterprise.Tests
{
    /// <summary>
    /// The Echo agent's pass against a scanning server's Echo endpoint on loopback: the requests are read
    /// with the service's multipart parser and answered as DalteLorManager.HandleEchoRequest answers them
    /// (Hello as text, the asset status through the service's Comm.SendResponse, no config, the scan taken).
    /// </summary>
    public class EchoAgentTests
    {
        [Fact]
        public async Task ExecuteScan_ScansThisLinuxComputer_AndUploadsItToTheServer()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}";
            port.Stop();
            using var server = new HttpListener { Prefixes = { url + "/" } };
            server.Start();
            var actions = new List<string>();
            MultipartFormDataParser upload = null;
            var serving = Task.Run(async () =>
            {
                while (upload == null)
                {
                    var context = await server.GetContextAsync();
                    var request = new MultipartFormDataParser(context.Request.InputStream);
                    var action = request.Parameters["Action"].Data;
                    actions.Add(context.Request.Url.AbsolutePath + " " + action);
                    if (action == nameof(RequestAction.Hello))
                        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("Ralvorix Echo Service"));
                    else if (action == nameof(RequestAction.AssetStatus))
                        Comm.SendResponse(new DefaultHttpContext { Response = { Body = context.Response.OutputStream } }.Response,
                            HttpStatusCode.OK, new() { [RequestParam.Status] = "Enabled" });
                    else if (action == nameof(RequestAction.Config))
                        context.Response.StatusCode = (int)HttpStatusCode.NoContent;
                    else if (action == nameof(RequestAction.ScanData))
                        upload = request;
                    context.Response.Close();
                }
            });
            var ini = new EchoIniInfo { Url = url, Version = "1.0", SudoPass = "" };
            var agent = new ScanningManager(new ConfigSettingsProvider(), new CommunicationFactory(), new UpdateHelper());

            var result = await Task.Run(() => agent.ExecuteScan(new AppSettingsClient(), ini, Fake<IIniFileManager>.Of((m, a) => null)));
            await serving;

            Assert.Equal(new[] { "/daltelor Hello", "/daltelor AssetStatus", "/daltelor Config", "/daltelor ScanData" }, actions);
            Assert.NotEqual(Guid.Empty, ini.AssetId);
            Assert.Equal(ini.AssetId.ToString(), upload.Parameters["AssetId"].Data);
            Assert.Equal("Linux", upload.Parameters["OperatingSystem"].Data);
            using var scan = new GZipStream(Assert.Single(upload.Files).Data, CompressionMode.Decompress);
            var json = JObject.Parse(new StreamReader(scan).ReadToEnd());
            Assert.Equal("1.0", (string)json["DalteLorVersion"]);
            Assert.Equal(result.DalteLorVersion, (string)json["DalteLorVersion"]);
            Assert.NotNull(ini.LastSent);
        }

        [Fact]
        public void SaveEchoSettings_KeepsTheSudoCredentialsOfTheIniFile()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            File.WriteAllText(path, "[default]\nServer=scanserver\nPort=9524\nSudo=scanuser\nSudoPass=scanpass\n");
            try
            {
                var iniFileManager = new IniFileManagerCore(path);
                iniFileManager.SaveEchoSettings(iniFileManager.GetConfig());

                var saved = new IniFileManagerCore(path).GetConfig();
                Assert.Equal("scanserver", saved.Server);
                Assert.Equal("scanuser", saved.Sudo);
                Assert.Equal("scanpass", saved.SudoPass);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void DateToWmiDateEventlog_WritesANegativeBiasWithOneSign()
        {
            Assert.Equal("20240305141500.000000-300", WindowsInventoryComputer.DateToWmiDateEventlog(new DateTime(2024, 3, 5, 14, 15, 0), "-300"));
        }
    }
}
