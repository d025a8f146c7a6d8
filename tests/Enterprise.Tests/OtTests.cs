using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using PrineMex.BL;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using SimpleInjector;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The OT ingest (090) as the service joins it: its classes registered by OtDiContainer, the sensor's post to /ot
/// handed by the service's listener to OtRequestHandler, the scan stored on the database of stubs/SqlServer/start.sh.
/// </summary>
public class OtTests
{
    /// <summary>Posts the form to /ot of the service's listener, started for it, and gives the answer's status.</summary>
    private static HttpStatusCode PostToOt(HttpContent post)
    {
        // The OT context reads the "ralvorix" connection string of the service's App.config.
        var strings = ConfigurationManager.ConnectionStrings;
        typeof(ConfigurationElementCollection).GetField("_readOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(strings, false);
        strings.Remove("ralvorix");
        strings.Add(new ConnectionStringSettings("ralvorix", Connection));

        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var container = new Container();
        Ralvorix.OT.OtDiContainer.RegisterTo(container);
        var sweeper = new PrineMex.Sweeper(Array.Empty<JobDefinition>(), Fake<IJobRunner>.Of((m, a) => null),
            Fake<IScanConfig>.Of((m, a) => m == "ListenPort" ? port : null), new PrineMex.RequestRouter(container),
            Fake<PrineMex.Utilities.Data.IDatabase>.Of((m, a) => null), Fake<IDateTimeService>.Of((m, a) => null));

        sweeper.StartSweeper();
        try
        {
            using var client = new HttpClient();
            return client.PostAsync($"http://127.0.0.1:{port}/ot", post).Result.StatusCode;
        }
        finally
        {
            sweeper.StopSweeper();
        }
    }

    [Fact]
    public void SensorScanPostedToOt_IsStoredAsItsAssetUnderTheSensor()
    {
        var mac = "02:" + string.Join(":", Guid.NewGuid().ToByteArray()[..5].Select(b => b.ToString("X2")));
        var ip = $"10.{Random.Shared.Next(256)}.{Random.Shared.Next(256)}.{Random.Shared.Next(1, 255)}";
        var scan = "{\"Sensor\":{\"Name\":\"sensor-" + mac + "\",\"IP\":\"127.0.0.1\",\"Mac\":\"" + mac + "\",\"OS\":\"Linux\",\"Version\":\"1.0\"}," +
                   "\"Assets\":[{\"IP\":\"" + ip + "\",\"LastScanDateTimeUtc\":\"2026-01-02T03:04:05Z\"," +
                   "\"ScanInfos\":[{\"Mac\":\"" + mac + "-plc\",\"Name\":\"PLC 1\",\"Vendor\":\"Acme\",\"Port\":502,\"ComponentType\":1," +
                   "\"ScanErrors\":[{\"ErrorMessage\":\"timeout\"}],\"ExtendedScanInfos\":[{\"Key\":\"Rack\",\"Value\":\"0\"}]}]}]}";
        var zipped = new MemoryStream();
        using (var gzip = new GZipStream(zipped, CompressionMode.Compress, leaveOpen: true))
            gzip.Write(Encoding.UTF8.GetBytes(scan));
        var post = new MultipartFormDataContent { { new StringContent("ScanData"), "Action" }, { new ByteArrayContent(zipped.ToArray()), "Scan", "scan.gz" } };

        Assert.Equal(HttpStatusCode.OK, PostToOt(post));

        Assert.Equal("sensor-" + mac, Scalar("SELECT s.Name FROM dbo.Asset a JOIN ot.tblSensor s ON s.SensorID = a.SensorId WHERE a.IP = @ip", ("@ip", ip)));
        Assert.Equal("timeout", Scalar("SELECT e.ErrorMessage FROM dbo.ScanInfo i JOIN dbo.ScanError e ON e.ScanInfoId = i.Id JOIN dbo.Asset a ON a.Id = i.AssetId " +
                                       "WHERE a.IP = @ip AND i.Vendor = 'Acme'", ("@ip", ip)));
    }

    /// <summary>A scan file that is not gzipped can't be read: the sensor is told the upload failed, not that it was stored.</summary>
    [Fact]
    public void SensorScanNotGzipped_IsAnsweredAsFailed()
    {
        var scan = "{\"Sensor\":{\"Name\":\"sensor-plain\",\"IP\":\"127.0.0.1\",\"Mac\":\"02:00:00:00:00:01\",\"OS\":\"Linux\",\"Version\":\"1.0\"},\"Assets\":[]}";
        var post = new MultipartFormDataContent { { new StringContent("ScanData"), "Action" }, { new ByteArrayContent(Encoding.UTF8.GetBytes(scan)), "Scan", "scan.json" } };

        Assert.Equal(HttpStatusCode.InternalServerError, PostToOt(post));
    }
}
