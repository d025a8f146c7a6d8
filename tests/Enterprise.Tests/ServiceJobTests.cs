using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.SqlClient;
using PrineMex.BL;
using PrineMex.BL.DalteLor;
using PrineMex.BL.Echo;
using PrineMex.BL.Echo.Comm;
using PrineMex.BL.Echo.Enums;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Recognition;
using PrineMex.BL.Scanning;
using PrineMex.BL.Warranty;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Recognition;
using PrineMex.DL.Toolkit;
using PrineMex.Queue;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.DateSources;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.HttpMultipartParser;
using Ralvorix.WarrantyScanning.Dell;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The service's timer jobs' own work, on the database that stubs/SqlServer/start.sh starts.
/// </summary>
public class ServiceJobTests
{

    public ServiceJobTests() => DB.Instance.ConnectionString = Connection;

    /// <summary>
    /// The sweeper starts the service's listener on the listen port (plain HTTP here, where no certificate can be
    /// bound): an Echo agent's post to /daltelor reaches the Echo handler and gets its answer, another path 404.
    /// </summary>
    [Fact]
    public void Sweeper_StartsTheListener_AndHandsEchoRequestsToTheEchoHandler()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var config = Fake<IScanConfig>.Of((m, a) => m == "ListenPort" ? port : null);
        string received = null;
        var echo = Fake<IDalteLorManager>.Of((m, a) =>
        {
            received = new System.IO.StreamReader((System.IO.Stream)a[0]).ReadToEnd();
            return (Encoding.UTF8.GetBytes("Ralvorix Echo Service"), "text/plain", HttpStatusCode.OK);
        });
        var services = Fake<IServiceProvider>.Of((m, a) => (Type)a[0] == typeof(IDalteLorManager) ? echo : null);
        var sweeper = new PrineMex.Sweeper(Array.Empty<JobDefinition>(), Fake<IJobRunner>.Of((m, a) => null), config, new PrineMex.RequestRouter(services),
            Fake<PrineMex.Utilities.Data.IDatabase>.Of((m, a) => null), Fake<IDateTimeService>.Of((m, a) => null));
        sweeper.StartSweeper();
        try
        {
            using var client = new System.Net.Http.HttpClient();
            var answer = client.PostAsync($"http://127.0.0.1:{port}/daltelor", new System.Net.Http.StringContent("Action=Hello")).Result;
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
            Assert.Equal("Ralvorix Echo Service", answer.Content.ReadAsStringAsync().Result);
            Assert.Equal("Action=Hello", received);
            Assert.Equal(HttpStatusCode.NotFound, client.GetAsync($"http://127.0.0.1:{port}/other").Result.StatusCode);
        }
        finally
        {
            sweeper.StopSweeper();
        }
    }

    /// <summary>
    /// The active scan job queues the addresses of a range that is due, and the scan progress job hands each to the
    /// scanner, lists it in tsysCurrentScans while it runs and records the answering address as an asset.
    /// </summary>
    [Fact]
    public void ActiveScan_QueuesADueRange_AndTheDispatcherScansEachAddressIntoTblAssets()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N");
        var random = new Random();
        var prefix = $"127.{random.Next(1, 255)}.{random.Next(1, 255)}.";
        var last = random.Next(2, 255);
        // A range of two addresses, the first of them excluded.
        var (excluded, address) = (prefix + (last - 1), prefix + last);
        var rangeId = Convert.ToInt32(Scalar("INSERT INTO tsysIPScanRanges (Servername, Enabled, Ipstart, Ipend, ScanNow, DontPing, NoSSH, PingTimeout, Waittime, Minutes, Recurring) " +
                "VALUES (@server, 1, @start, @end, 1, 0, 1, 1000, 0, 0, 0); SELECT SCOPE_IDENTITY()",
            ("@server", server), ("@start", excluded), ("@end", address)));
        Execute("INSERT INTO tsysIPExclude (Value, Server) VALUES (@ip, @server)", ("@ip", excluded), ("@server", server));
        try
        {
            IScanConfig config = null;
            var ranges = new TsysIPScanRangesCache(Fake<IScanConfig>.Of((m, a) => config.ThisServer));
            var exclusions = new TsysIPExcludeCache(Fake<IScanConfig>.Of((m, a) => config.ThisServer));
            config = Fake<IScanConfig>.Of((m, a) => m switch { "ThisServer" => server, "TsysIpScanRanges" => ranges, "TsysIPExclude" => exclusions, _ => null });
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var queue = new IpWaitQueue();
            var threads = new ThreadListManager();

            new ActiveScanning(config, DB.Instance, queue, clock).ActiveScan().Wait();

            Assert.Equal(1, queue.Count);
            Assert.Equal(address, Assert.Single(queue.GetEnumerator(1)).IPToPing);
            Assert.Equal(false, Scalar("SELECT ScanNow FROM tsysIPScanRange WHERE ID = @id", ("@id", rangeId)));

            var progress = new ScanProgress(config, DB.Instance, queue, new ComputerWaitQueue(), threads, new IpAddressScanner(config, DB.Instance, clock));
            progress.ProcessScanQueue(out _);
            Assert.Equal(0, queue.Count);
            var scan = Assert.Single(threads.IpThreadList).TheThread;
            Assert.True(scan.Join(TimeSpan.FromSeconds(20)));

            Assert.NotNull(Scalar("SELECT Lastseen FROM tblAssets WHERE IPAddress = @ip", ("@ip", address)));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tsysCurrentScans WHERE Scanserver = @server", ("@server", server))));
        }
        finally
        {
            Execute("DELETE FROM tsysIPScanRanges WHERE IprangeID = @id", ("@id", rangeId));
            Execute("DELETE FROM tsysIPExclude WHERE Server = @server", ("@server", server));
            Execute("DELETE FROM tblAssets WHERE IPAddress = @ip", ("@ip", address));
        }
    }

    /// <summary>
    /// The warranty scan looks a queued Dell asset up by its serial number (Dell's answers faked) and stores the
    /// warranty periods found, taking the asset off the queue.
    /// </summary>
    [Fact]
    public void WarrantyScan_StoresTheLookedUpWarranty_AndEmptiesTheQueue()
    {
        var assetId = new Random().Next(1_000_000, int.MaxValue);
        var tag = "T" + assetId;
        Execute("INSERT INTO tblAssetCustom (AssetID, State, Lastchanged, DmidecodeError, Serialnumber, Manufacturer) VALUES (@id, 1, @now, 0, @tag, 'Dell Inc.')", ("@id", assetId), ("@now", DateTime.Now), ("@tag", tag));
        Execute("INSERT INTO vSYS_SystemWarrantyQueue (AssetId, TimeStamp) VALUES (@id, @now)", ("@id", assetId), ("@now", DateTime.Now));
        Execute("INSERT INTO WarrantyApiKeys (Type, [Key], Secret, Fallback) VALUES ('Dell', 'key', 'secret', 0)");
        try
        {
            var http = new FakeHttp
            {
                Answer = uri => uri.Contains("oauth") ? (HttpStatusCode.OK, "{'access_token':'t1','expires_in':3600}")
                    : (HttpStatusCode.OK, "[{'serviceTag':'" + tag + "','shipDate':'2021-03-01','entitlements':[{'startDate':'2021-03-02','endDate':'2024-03-01','serviceLevelDescription':'ProSupport'}]}]")
            };
            var keys = Fake<ICredentialEncryptionManager>.Of((m, a) => a[0]);
            var apiKeys = new TsysWarrantyApiKeyCache();
            var config = Fake<IScanConfig>.Of((m, a) => m switch { "TsysWarrantyApiKeyCache" => apiKeys, "CredentialEncryptionManager" => keys, _ => null });
            var dell = new DellWarrantyManager(new DummyDateTimeService(), new DellWarrantyApiClient(http, 0));
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);

            new WarrantyScanning(config, DB.Instance, clock, dell, Fake<IServiceProvider>.Of((m, a) => null)).StartScanning();

            Assert.Contains(http.Requests, uri => uri.EndsWith("servicetags=" + tag));
            Assert.Equal("ProSupport", Scalar("SELECT d.ServiceType FROM Warranty w INNER JOIN tblWarrantyDetails d ON d.WarrantyId = w.WarrantyId WHERE w.AssetId = @id", ("@id", assetId)));
            Assert.Equal(new DateTime(2024, 3, 1), Scalar("SELECT d.WarrantyEndDate FROM Warranty w INNER JOIN tblWarrantyDetails d ON d.WarrantyId = w.WarrantyId WHERE w.AssetId = @id", ("@id", assetId)));
            Assert.NotNull(Scalar("SELECT LastWarrantySuccess FROM Warranty WHERE AssetId = @id", ("@id", assetId)));
            Assert.Null(Scalar("SELECT AssetId FROM vSYS_SystemWarrantyQueue WHERE AssetId = @id", ("@id", assetId)));
        }
        finally
        {
            Execute("DELETE FROM tblWarrantyDetails WHERE WarrantyId IN (SELECT WarrantyId FROM Warranty WHERE AssetId = @id)", ("@id", assetId));
            Execute("DELETE FROM Warranty WHERE AssetId = @id", ("@id", assetId));
            Execute("DELETE FROM vSYS_SystemWarrantyQueue WHERE AssetId = @id", ("@id", assetId));
            Execute("DELETE FROM tblAssetCustom WHERE AssetID = @id", ("@id", assetId));
            Execute("DELETE FROM WarrantyApiKeys WHERE Type = 'Dell' AND [Key] = 'key'");
        }
    }

    /// <summary>
    /// The network-interface sync job keeps this server's interfaces in System_Initial_NetworkInterface in step with
    /// the machine's adapters: a vanished one goes, each present one is stored with its MAC address.
    /// </summary>
    [Fact]
    public void SyncInterfaces_StoresTheMachinesAdapters_AndDropsVanishedOnes()
    {
        var server = "srv-" + Guid.NewGuid().ToString("N");
        Execute("INSERT INTO System_Initial_NetworkInterface (SystemInterfaceId, ScanServer, EnabledForAssetRadar, LastChanged) VALUES ('gone', @server, 'True', @now)",
            ("@server", server), ("@now", DateTime.Now));
        try
        {
            var factory = new DbContextFactory();
            var config = Fake<IScanConfig>.Of((m, a) => m == "ThisServer" ? server : null);
            var radar = new AssetRadarManager(config, new AssetRadarDeviceRepository(factory), new SystemInitialNetworkInterfaceRepository(factory),
                new IpWaitQueue(), Fake<IDateTimeService>.Of((m, a) => DateTime.Now), factory);

            radar.SyncInterfaces(null, true);

            var adapter = NetworkInterface.GetAllNetworkInterfaces().First(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0);
            Assert.Equal(adapter.GetPhysicalAddress().ToString(), Scalar("SELECT MacAddress FROM System_Initial_NetworkInterface WHERE ScanServer = @server AND SystemInterfaceId = @id",
                ("@server", server), ("@id", adapter.Id)));
            Assert.Null(Scalar("SELECT Id FROM System_Initial_NetworkInterface WHERE ScanServer = @server AND SystemInterfaceId = 'gone'", ("@server", server)));
        }
        finally
        {
            Execute("DELETE FROM System_Initial_NetworkInterface WHERE ScanServer = @server", ("@server", server));
        }
    }

    /// <summary>
    /// An Echo agent new to this server, through the service's Echo handler: its status request enrols it in the
    /// default group, its config request gets that group's configuration (which the agent's reader takes: the
    /// general item and the schedule), and its scan upload is kept in the agent scan folder and queued.
    /// </summary>
    [Fact]
    public void EchoHandler_EnrolsANewAgent_ServesItsConfig_AndQueuesItsScan()
    {
        var groupId = Guid.NewGuid();
        var assetId = Guid.NewGuid();
        Execute("UPDATE Ldb.EchoGroup SET [Default] = 0");
        Execute("INSERT INTO Ldb.EchoGroup (EchoGroupID, [Default], LastChanged, Status, Name) VALUES (@id, 1, @now, 1, 'Default')", ("@id", groupId), ("@now", DateTime.Now));
        try
        {
            var factory = new DbContextFactory();
            var config = Fake<IScanConfig>.Of((m, a) => null);
            var clock = Fake<IDateTimeService>.Of((m, a) => DateTime.Now);
            var configs = new DalteLorConfigManager(new EchoGroupRepository(factory, clock), new SystemRegistryRepository(factory), new SystemFileRepository(factory),
                new SystemSerialRepository(factory), new PrineMex.DL.Repositories.Linux.LinuxFileScanningRepository(factory), new ScannedItemIntervalRepository(factory));
            var echo = new EchoManager(new EchoAssetRepository(factory), new EchoGroupRepository(factory, clock), configs, config, factory, DB.Instance, clock);
            var scans = new AgentScanQueueManager(new PrineMex.BL.AgentScanQueue.AgentScanQueue(), echo);
            var handler = new DalteLorManager(config, echo, DB.Instance, Fake<PrineMex.IBL.Helper.ISystemInfoHelper>.Of((m, a) => true),
                Fake<PrineMex.IBL.ILocalInstallationNotificationManager>.Of((m, a) => null), factory, scans, clock);
            MultipartFormDataParser Post(RequestAction action, Dictionary<RequestFile, byte[]> files = null)
            {
                var fields = new Dictionary<RequestParam, string> { [RequestParam.Action] = action.ToString(), [RequestParam.AssetId] = assetId.ToString(), [RequestParam.OperatingSystem] = "Linux" };
                var (body, _, status) = handler.HandleEchoRequest(new System.IO.MemoryStream(Comm.GetMultiPartData(fields, files ?? new(), "multipart/form-data")), "127.0.0.1");
                Assert.Equal(HttpStatusCode.OK, status);
                return body.Length == 0 ? null : new MultipartFormDataParser(new System.IO.MemoryStream(body));
            }

            Assert.Equal("Enabled", Post(RequestAction.AssetStatus).Parameters["Status"].Data);
            Assert.Equal(groupId, Scalar("SELECT EchoGroupID FROM Ldb.EchoAsset WHERE ID = @id", ("@id", assetId)));

            var xml = ((System.IO.MemoryStream)Post(RequestAction.Config).Files.Single(f => f.Name == "Config").Data).ToArray();
            var items = new Ralvorix.Echo.Client.BL.ConfigManager().FromXml(Encoding.UTF8.GetString(xml));
            var settings = new Ralvorix.Echo.Server.Domain.ConfigSettings();
            var reader = new Ralvorix.Echo.Client.BL.Scanning.Windows.ConfigSettingsProvider();
            items.ForEach(item => reader.ProcessConfigItem(settings, item));
            Assert.Contains(items, item => item.Type == PrineMex.Domain.Echo.ConfigItemType.General);
            Assert.Equal(TimeSpan.FromDays(1).Ticks, Assert.Single(settings.TriggersList).Interval);

            var scan = new byte[] { 31, 139, 8, 0, 1, 2, 3 };
            Assert.Null(Post(RequestAction.ScanData, new() { [RequestFile.Scan] = scan }));
            Assert.Equal(1, scans.AmountOfScansInQueue);
            Assert.True(scans.TryDequeue(out var queued));
            Assert.Equal(scan, System.IO.File.ReadAllBytes(queued.Identifier));
            System.IO.File.Delete(queued.Identifier);
        }
        finally
        {
            Execute("DELETE FROM Ldb.EchoAsset WHERE ID = @id", ("@id", assetId));
            Execute("DELETE FROM Ldb.EchoGroup WHERE EchoGroupID = @id", ("@id", groupId));
        }
    }
}
