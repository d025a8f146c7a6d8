using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Grpc.Net.Client;
using Microsoft.Data.SqlClient;
using PrineMex.Status;
using Ralvorix.ServiceStatusAPI.GRPC;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The cloud-link jobs of PrineMex.Status on the database that stubs/SqlServer/start.sh starts, sending to the cloud
/// stand-in (stubs/Cloud), which the test starts as the README does (`dotnet Cloud.dll --Port n`).
/// </summary>
public class CloudSyncTests
{

    [Fact]
    public async Task ScanningQueueStatus_ReachesTheCloud_InTheOrderTheQueueIsWorked()
    {
        string tag = Guid.NewGuid().ToString("N");
        Execute("INSERT INTO tsysCurrentScans (target, ScanType, Priority, Scanserver) VALUES " +
                "(@queued, 1, 0, @server), (@ip, 3, 0, @server), (@running, 2, 0, @server)",
                ("@queued", "pc-queued-" + tag), ("@ip", "ip-queued-" + tag), ("@running", "pc-running-" + tag), ("@server", "srv-" + tag));
        try
        {
            using var cloud = new CloudStandIn();
            using var executor = new StatusJobExecutor(new Configuration(tag), cloud.Channel());

            await executor.SendQueueInfoAsync();

            var received = Assert.Single(cloud.Get("received?service=ScanningQueue").EnumerateArray(), r => r.GetProperty("entityName").GetString() == "install-" + tag);
            var message = ScanningQueueMessage.Parser.ParseFrom(Convert.FromBase64String(received.GetProperty("data").GetString()));
            var ours = message.Data.Where(r => r.Target.EndsWith(tag)).ToList();
            // Running scans first, then the Windows queue, then the IP queue (the query's CASE order).
            Assert.Equal(new[] { "pc-running-" + tag, "pc-queued-" + tag, "ip-queued-" + tag }, ours.Select(r => r.Target));
            Assert.Equal(new[] { ScanningQueueRecord.Types.ScanType.Inprocess, ScanningQueueRecord.Types.ScanType.Inqueue, ScanningQueueRecord.Types.ScanType.Inipqueue },
                ours.Select(r => r.ScanType));
            Assert.All(ours, r => Assert.Equal("srv-" + tag, r.ScanServer));
            Assert.True(message.TotalInIpQueue >= 1 && message.TotalInWindowsQueue >= 1);
        }
        finally
        {
            Execute("DELETE FROM tsysCurrentScans WHERE Scanserver = @server", ("@server", "srv-" + tag));
        }
    }

    private sealed class Configuration(string tag) : IStatusServiceIntegrationConfiguration
    {
        public string DatabaseConnectionString => Connection;
        public bool IsSqlExpress => false;
        public string GrpcAuthenticationToken => "Bearer test";
        public string InstallKey => "install-" + tag;
        public string ClientKey => "client-" + tag;
        public string LSVersion => "test";
        public Func<DateTime, DateTime> DatabaseToUtcDateTime => local => local.ToUniversalTime();
    }
}
