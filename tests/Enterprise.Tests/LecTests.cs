using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json.Linq;
using PrineMex.BL;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Helper;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.DL.Repositories.Lec;
using PrineMex.DL.Repositories.ScanningTargets;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.BL;
using PrineMex.LECServiceAgent.BL.Factories;
using PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Roundtrip;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The cloud link (LEC): how the message handler job's commands find their handler, and what the handlers write into the
/// database that stubs/SqlServer/start.sh starts.
/// </summary>
public class LecTests
{

    /// <summary>The configuration the handlers read from the cache: a linked installation.</summary>
    private sealed class LinkedCache : CloudConfigurationCache
    {
        public override CloudConfiguration CreateCloudConfigFromCache() => new() { ScanningServerName = "lec-server", Status = PrineMex.Domain.Lec.CloudConfigurationStatus.Linked };
    }

    /// <summary>
    /// The cloud's command for a new IP range reaches its handler through the command manager (as the message handler
    /// job hands it on): the range is in NETWORKSCANREGEXP under the cloud's id, and the cloud gets a successful
    /// acknowledgement of it.
    /// </summary>
    [Fact]
    public void NewIpRangeCommand_IsWrittenToTheDatabase_AndAcknowledged()
    {
        var cloudId = Guid.NewGuid().ToString();
        var (manager, typeName, sent) = IpRangeCommandManager();
        var schedule = Enumerable.Range(1, 7).SelectMany(day => new[] { new JProperty($"Day{day}", false), new JProperty($"Day{day}Time", "2000-01-01T08:00:00Z") });
        try
        {
            manager.HandleMessage(new LecCommand
            {
                Action = "CREATE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace",
                Payload = new JObject(new JProperty("CloudId", cloudId), new JProperty("Ipstart", "10.9.8.1"), new JProperty("Ipend", "10.9.8.20"),
                    new JProperty("Enabled", true), new JProperty("PingTimeout", 500), new JProperty("SipPort", 5060),
                    new JProperty("ScanSchedule", new JObject(schedule.Append(new JProperty("Waittime", 60)))))
            }, "lec-server");

            using var connection = new SqlConnection(Connection);
            connection.Open();
            using var command = new SqlCommand("SELECT IPSTART, IPEND, PING_TIMEOUT FROM NETWORKSCANREGEXP WHERE IdInCloud = @cloudId", connection);
            command.Parameters.AddWithValue("@cloudId", cloudId);
            using (var reader = command.ExecuteReader())
            {
                Assert.True(reader.Read(), "the IP range is not in the database");
                Assert.Equal(("10.9.8.1", "10.9.8.20", 500), (reader.GetString(0), reader.GetString(1), reader.GetInt32(2)));
            }
            var ack = Assert.Single(sent);
            Assert.Equal(cloudId, ack.Target);
            Assert.True(ack.FinishedStatus, ack.PushEntityJson);
        }
        finally
        {
            using var connection = new SqlConnection(Connection);
            connection.Open();
            using var delete = new SqlCommand("DELETE FROM NETWORKSCANREGEXP WHERE IdInCloud = @cloudId", connection);
            delete.Parameters.AddWithValue("@cloudId", cloudId);
            delete.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// A command without the cloud's id (which the cloud sends for entities of its history) is dropped: nothing is written
    /// and nothing is acknowledged.
    /// </summary>
    [Fact]
    public void CommandWithoutCloudId_IsDropped()
    {
        var (manager, typeName, sent) = IpRangeCommandManager();
        var ipStart = $"10.{Random.Shared.Next(256)}.{Random.Shared.Next(256)}.1";

        manager.HandleMessage(new LecCommand { Action = "CREATE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace",
            Payload = new JObject(new JProperty("Ipstart", ipStart), new JProperty("Ipend", ipStart)) }, "lec-server");

        Assert.Empty(sent);
        using var connection = new SqlConnection(Connection);
        connection.Open();
        using var command = new SqlCommand("SELECT COUNT(*) FROM NETWORKSCANREGEXP WHERE IPSTART = @ip", connection);
        command.Parameters.AddWithValue("@ip", ipStart);
        Assert.Equal(0, Convert.ToInt32(command.ExecuteScalar()));
    }

    /// <summary>
    /// The command manager as the message handler job hands commands to it, over the IP range handler on the database;
    /// the acknowledgements the handler sends to the round-trip producer are kept.
    /// </summary>
    private static (LecCommandManager, string, List<RoundtripEntity>) IpRangeCommandManager()
    {
        DB.Instance.ConnectionString = Connection;
        var sent = new List<RoundtripEntity>();
        var executor = Fake<IRoundtripJobExecutor>.Of((m, a) => { if (a?.FirstOrDefault() is IEnumerable<RoundtripEntity> entities) sent.AddRange(entities); return m == "Dispose" ? null : Task.CompletedTask; });
        var contexts = new DbContextFactory();
        var dates = new DateTimeService(DB.Instance);
        var handler = new IpRangeScanningTargetMessageHandler(new IpRangeScanningTargetRepository(contexts), contexts, new SystemUpdateRepository(dates, contexts), dates,
            new CloudConfigurationRepository(contexts), Fake<IRoundTripJobExecutorFactory>.Of((m, a) => executor),
            Fake<IScanConfig>.Of((m, a) => m == "CloudConfigurationCache" ? new LinkedCache() : null), new DefaultLogging());
        return (new LecCommandManager(new LecMessageHandlerFactory(new[] { handler }), DB.Instance), handler.TypeName, sent);
    }

    [Fact]
    public void EdgeCommand_GoesToTheHandlerOfItsEntityType_AndOneNoHandlerTakesIsRefused()
    {
        var ipRanges = Fake<IMessageHandler>.Of((member, args) => member == "TypeName" ? "IpRangeScanningTarget" : null);
        var factory = new LecMessageHandlerFactory(new[] { ipRanges });

        // The cloud names entity types in its own case.
        Assert.Same(ipRanges, factory.GetMessageHandler(new LecCommand { Action = "CREATE", EntityType = "iprangescanningtarget" }));
        var refused = Assert.Throws<NotImplementedException>(() => factory.GetMessageHandler(new LecCommand { Action = "CREATE", EntityType = "Sitesx" }));
        Assert.Equal("Sitesx", refused.Message);
        // A command without an action is malformed, whatever its entity type.
        Assert.Throws<ArgumentException>(() => factory.GetMessageHandler(new LecCommand { EntityType = "IpRangeScanningTarget" }));
    }
}
