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
using PrineMex.DL.Repositories.AssetExclusion;
using PrineMex.DL.Repositories.Lec;
using PrineMex.DL.Repositories.ScanningTargets;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.BL;
using PrineMex.LECServiceAgent.BL.Factories;
using PrineMex.LECServiceAgent.BL.MessageHandling.Exclusions;
using PrineMex.LECServiceAgent.BL.MessageHandling.ScanningTargets;
using PrineMex.LECServiceAgent.Interfaces.IBL.Factories;
using PrineMex.Logging;
using PrineMex.Roundtrip;
using PrineMex.LECServiceAgent.Domain.LecListener;
using PrineMex.LECServiceAgent.Interfaces.IBL.MessageHandling;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Privacy;
using PrineMex.LECServiceAgent.BL.Jobs;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// The cloud link (LEC): how the message handler job's commands find their handler, and what the handlers write into the
/// database that stubs/SqlServer/start.sh starts.
/// </summary>
public class LecTests
{

    /// <summary>The configuration the handlers read from the cache: a linked installation (with the cloud's token, if given).</summary>
    private sealed class LinkedCache(string accessToken = null) : CloudConfigurationCache
    {
        public override CloudConfiguration CreateCloudConfigFromCache() => new()
        {
            ScanningServerName = "lec-server", Status = PrineMex.Domain.Lec.CloudConfigurationStatus.Linked,
            AccessToken = accessToken, AccessTokenValidUntil = accessToken == null ? null : DateTime.Now.AddHours(1)
        };
    }

    /// <summary>
    /// The cloud stand-in sends a new IP range on the edge-command stream; the message handler job takes it, the range is
    /// in the database under the cloud's id, and the stand-in holds the job's receipt for it.
    /// </summary>
    [Fact]
    public void EdgeCommandFromTheCloud_IsHandledByTheMessageHandlerJob()
    {
        using var cloud = new CloudStandIn();
        var cloudId = Guid.NewGuid().ToString();
        var (manager, typeName, sent) = IpRangeCommandManager();
        var token = cloud.Post("oauth/token", "{\"client_id\":\"lec\",\"client_secret\":\"lec\"}").GetProperty("access_token").GetString();
        var days = string.Concat(Enumerable.Range(1, 7).Select(day => $"\"Day{day}\":false,\"Day{day}Time\":\"2000-01-01T08:00:00Z\","));
        cloud.Post("edge/commands", $"{{\"action\":\"CREATE\",\"entityName\":\"{typeName}\",\"body\":{{\"CloudId\":\"{cloudId}\",\"Ipstart\":\"10.9.7.1\",\"Ipend\":\"10.9.7.9\",\"Enabled\":true,\"PingTimeout\":400,\"ScanSchedule\":{{{days}\"Waittime\":60}}}}}}");
        var job = new LecMessageHandlerJob(manager,
            Fake<IScanConfig>.Of((m, a) => m switch { "CloudConfigurationCache" => new LinkedCache(token), "ThisServer" => "lec-server", "ServiceVersion" => "10.0.0.0", _ => null }),
            new DateTimeService(DB.Instance), Fake<ILecAuthenticationManager>.Of((m, a) => null), Fake<ICloudJobStatusManager>.Of((m, a) => null),
            Fake<IGrpcChannelFactory>.Of((m, a) => cloud.Channel()));
        try
        {
            job.Execute(new JobExecutionResultEventArgs());

            Assert.Equal(400, Convert.ToInt32(Scalar("SELECT PING_TIMEOUT FROM NETWORKSCANREGEXP WHERE IdInCloud = @cloudId", ("@cloudId", cloudId))));
            Assert.Equal(1, cloud.Get("edge/commands").GetProperty("acknowledged").GetArrayLength());
            Assert.True(Assert.Single(sent).FinishedStatus);
        }
        finally
        {
            Execute("DELETE FROM NETWORKSCANREGEXP WHERE IdInCloud = @cloudId", ("@cloudId", cloudId));
        }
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
    /// The caller hands the command manager its own open connection with a new IP range: the range is written, and the
    /// caller's connection is still open for its further work.
    /// </summary>
    [Fact]
    public void CommandOnTheCallersConnection_LeavesThatConnectionOpen()
    {
        var cloudId = Guid.NewGuid().ToString();
        var (manager, typeName, _) = IpRangeCommandManager();
        var schedule = Enumerable.Range(1, 7).SelectMany(day => new[] { new JProperty($"Day{day}", false), new JProperty($"Day{day}Time", "2000-01-01T08:00:00Z") });
        using var connection = new SqlConnection(Connection);
        connection.Open();
        try
        {
            manager.HandleMessage(new LecCommand
            {
                Action = "CREATE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace",
                Payload = new JObject(new JProperty("CloudId", cloudId), new JProperty("Ipstart", "10.9.6.1"), new JProperty("Ipend", "10.9.6.9"),
                    new JProperty("Enabled", true), new JProperty("PingTimeout", 500),
                    new JProperty("ScanSchedule", new JObject(schedule.Append(new JProperty("Waittime", 60)))))
            }, "lec-server", connection);

            using var command = new SqlCommand("SELECT COUNT(*) FROM NETWORKSCANREGEXP WHERE IdInCloud = @cloudId", connection);
            command.Parameters.AddWithValue("@cloudId", cloudId);
            Assert.Equal(1, Convert.ToInt32(command.ExecuteScalar()));
        }
        finally
        {
            Execute("DELETE FROM NETWORKSCANREGEXP WHERE IdInCloud = @cloudId", ("@cloudId", cloudId));
        }
    }

    /// <summary>
    /// The periodic token check finds the stored cloud token expired: a new token is fetched and kept in the
    /// configuration.
    /// </summary>
    [Fact]
    public void ExpiredToken_IsRenewedByTheTokenCheck()
    {
        var config = new CloudConfiguration { ClientId = "lec", ClientSecret = "lec", AccessToken = "expired", AccessTokenValidUntil = DateTime.Now.AddHours(-1) };
        var authentication = new LecAuthenticationManager(Fake<IScanConfig>.Of((m, a) => null), Fake<ICloudConfigurationManager>.Of((m, a) => null),
            Fake<Ralvorix.EF.Toolkit.IDbContextFactory>.Of((m, a) => null), Fake<IDateTimeService>.Of((m, a) => DateTime.Now),
            Fake<PrineMex.ISA.OAuthToken.IOAuthTokenServiceAgent>.Of((m, a) => new PrineMex.ISA.OAuthToken.OAuthTokenInfo { ExpiresIn = 3600, Token = "renewed" }),
            Fake<PrineMex.IDL.ISystemUpdateRepository>.Of((m, a) => null), Fake<IMultiregionManager>.Of((m, a) => new MultiregionConfig("eu", true, null, null, null, null, null)));

        authentication.CheckValidTokenAndUpdate(config);

        Assert.Equal("renewed", config.AccessToken);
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
    private static (LecCommandManager, string, List<RoundtripEntity>) IpRangeCommandManager() =>
        CommandManager((contexts, dates, executors, scanConfig) => new IpRangeScanningTargetMessageHandler(new IpRangeScanningTargetRepository(contexts), contexts,
            new SystemUpdateRepository(dates, contexts), dates, new CloudConfigurationRepository(contexts), executors, scanConfig, new DefaultLogging()));

    /// <summary>The command manager over one handler made on the database, keeping the acknowledgements it sends.</summary>
    internal static (LecCommandManager, string, List<RoundtripEntity>) CommandManager(
        Func<DbContextFactory, DateTimeService, IRoundTripJobExecutorFactory, IScanConfig, IMessageHandler> create)
    {
        DB.Instance.ConnectionString = Connection;
        var sent = new List<RoundtripEntity>();
        var executor = Fake<IRoundtripJobExecutor>.Of((m, a) => { if (a?.FirstOrDefault() is IEnumerable<RoundtripEntity> entities) sent.AddRange(entities); return m == "Dispose" ? null : Task.CompletedTask; });
        var contexts = new DbContextFactory();
        var handler = create(contexts, new DateTimeService(DB.Instance), Fake<IRoundTripJobExecutorFactory>.Of((m, a) => executor),
            Fake<IScanConfig>.Of((m, a) => m == "CloudConfigurationCache" ? new LinkedCache() : null));
        return (new LecCommandManager(new LecMessageHandlerFactory(new[] { handler }), DB.Instance), handler.TypeName, sent);
    }

    /// <summary>
    /// The cloud removes an IP exclusion the database does not hold: nothing is removed and the cloud gets a failed
    /// acknowledgement naming the exclusion's cloud id (the handler does not report a removal it did not make).
    /// </summary>
    [Fact]
    public void DeleteOfAnExclusionTheDatabaseDoesNotHold_IsAcknowledgedAsFailed()
    {
        var cloudId = Guid.NewGuid().ToString();
        var (manager, typeName, sent) = CommandManager((contexts, dates, executors, scanConfig) => new IpExclusionMessageHandler(contexts, dates,
            new IpExclusionRepository(contexts), new SystemUpdateRepository(dates, contexts), new CloudConfigurationRepository(contexts), executors, scanConfig, new DefaultLogging()));

        manager.HandleMessage(new LecCommand { Action = "DELETE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace",
            Payload = new JObject(new JProperty("CloudId", cloudId), new JProperty("IpAddress", "10.9.9.9")) }, "lec-server");

        var ack = Assert.Single(sent);
        Assert.Equal(cloudId, ack.Target);
        Assert.False(ack.FinishedStatus);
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

    /// <summary>The configuration cache of an installation not linked to the cloud.</summary>
    private sealed class UnlinkedCache : CloudConfigurationCache
    {
        public override ICloudConfigCachedRow Config => null;
    }

    /// <summary>
    /// The console asks for the cloud prerequisites of this server; the job checks the region the cloud stand-in lists
    /// (its GraphQL, token and versions addresses over HTTPS, its gRPC health check) and stores the internet access as
    /// reachable, with no internet-access reason.
    /// </summary>
    [Fact]
    public void CloudPrerequisitesJob_ReportsTheCloudStandInReachable()
    {
        using var cloud = new CloudStandIn();
        DB.Instance.ConnectionString = Connection;
        var server = "lec-" + Guid.NewGuid().ToString("N")[..10];
        var contexts = new DbContextFactory();
        var checks = new CloudPrerequisitesCheckRepository(contexts);
        checks.AddAndSave(new CloudPrerequisitesCheck { ServerName = server, CheckStarted = DateTime.Now }, null);
        var regions = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MultiregionConfig>>(cloud.Get("sites").GetRawText());
        var trusting = new System.Net.Http.HttpClientHandler { ServerCertificateCustomValidationCallback = (_, _, _, _) => true };
        try
        {
            var job = new CloudPrerequisitesJob(contexts, checks,
                Fake<IScanConfig>.Of((m, a) => m switch { "ThisServer" => server, "ServiceVersion" => "99.0.0.0", "CloudConfigurationCache" => new UnlinkedCache(), _ => null }),
                new UrlChecker(Fake<PrineMex.Utilities.HttpClient.IHttpClientFactory>.Of((m, a) => new HttpClientWrapper(new System.Net.Http.HttpClient(trusting, false)))),
                Fake<IRegistryManager>.Of((m, a) => m == "GetTlsResult" ? true : null),
                Fake<IGrpcChannelFactory>.Of((m, a) => cloud.Channel()),
                Fake<IPrivacyManager>.Of((m, a) => Task.FromResult(true)),
                new DateTimeService(DB.Instance),
                Fake<IMultiregionManager>.Of((m, a) => m switch { "GetRegions" => regions, "GetMainRegion" or "GetConfig" => regions[0], _ => null }));

            job.Execute(new JobExecutionResultEventArgs());

            var check = checks.GetAllCloudPrerequisites(server, null).Single();
            Assert.Equal(PrerequisiteResultStatus.Ok, check.HasServiceInternetAccess);
            Assert.DoesNotContain(check.Reasons, reason => reason.PrerequisiteType == CloudPrerequisite.InternetAccess);
        }
        finally
        {
            foreach (var check in checks.GetAllCloudPrerequisites(server, null).ToList())
                checks.DeleteCloudPrerequisitesCheck(check.CloudPrerequisitesCheckId, null);
        }
    }

    /// <summary>
    /// The cloud deletes an asset: its linked rows (a comment) go through the cleanup, then the asset row itself, and
    /// the cloud gets a successful acknowledgement.
    /// </summary>
    [Fact]
    public void DeleteOfAnAsset_RemovesItAndItsLinkedRows()
    {
        var (manager, typeName, sent) = CommandManager((contexts, dates, executors, scanConfig) => new PrineMex.LECServiceAgent.BL.MessageHandling.AssetMessageHandler(
            new AssetRepository(contexts), scanConfig, Fake<PrineMex.LECServiceAgent.Interfaces.IBL.MasterData.IAssetStateManager>.Of((m, a) => null),
            Fake<PrineMex.LECServiceAgent.Interfaces.IBL.MasterData.IAssetTypeManager>.Of((m, a) => null), new Cleanup(DB.Instance), contexts,
            new SystemUpdateRepository(dates, contexts), DB.Instance, dates, new CloudConfigurationRepository(contexts),
            Fake<PrineMex.IDL.IAssetGroupRepository>.Of((m, a) => null), Fake<IAssetMacAddressManager>.Of((m, a) => null), executors,
            new DefaultLogging(), Fake<PrineMex.Syncer.Resync.IResyncService>.Of((m, a) => null)));
        using var connection = new SqlConnection(Connection);
        connection.Open();
        using var insert = new SqlCommand(@"INSERT INTO ASSETS (Assettype, AssetName, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy)
            VALUES (-1, 'lec-delete', 0, 0, GETDATE(), 'test', 0); SELECT CAST(SCOPE_IDENTITY() AS int)", connection);
        var assetId = Convert.ToInt32(insert.ExecuteScalar());
        using (var comment = new SqlCommand("INSERT INTO tblAssetComments (AssetId, Comment) VALUES (@id, 'linked')", connection))
        {
            comment.Parameters.AddWithValue("@id", assetId);
            comment.ExecuteNonQuery();
        }

        manager.HandleMessage(new LecCommand { Action = "DELETE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace",
            Payload = new JObject(new JProperty("CloudId", Guid.NewGuid().ToString()), new JProperty("AssetId", assetId)) }, "lec-server");

        Assert.True(Assert.Single(sent).FinishedStatus);
        using var count = new SqlCommand("SELECT (SELECT COUNT(*) FROM ASSETS WHERE AssetID = @id) + (SELECT COUNT(*) FROM tblAssetComments WHERE AssetId = @id)", connection);
        count.Parameters.AddWithValue("@id", assetId);
        Assert.Equal(0, Convert.ToInt32(count.ExecuteScalar()));
    }

    /// <summary>
    /// The cloud adds an asset to a group it is already in: the handler finds the existing link, acknowledges the add
    /// and adds no second link.
    /// </summary>
    [Fact]
    public void AddOfAnAssetToAGroupItIsIn_IsAcknowledgedWithTheExistingLink()
    {
        var (manager, typeName, sent) = CommandManager((contexts, dates, executors, scanConfig) => new PrineMex.LECServiceAgent.BL.MessageHandling.AssetGroupLinkMessageHandler(
            new AssetGroupRepository(contexts), new AssetRepository(contexts), contexts, new SystemUpdateRepository(dates, contexts), dates,
            new CloudConfigurationRepository(contexts), executors, scanConfig, new DefaultLogging()));
        var assetId = Convert.ToInt32(Scalar(@"INSERT INTO ASSETS (Assettype, AssetName, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy)
            VALUES (-1, 'lec-group-link', 0, 0, GETDATE(), 'test', 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
        Execute("INSERT INTO AssetGroupLink (AssetGroupId, AssetID, LinkID) VALUES (7, @id, 4711)", ("@id", assetId));
        try
        {
            manager.HandleMessage(new LecCommand { Action = "CREATE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace",
                Payload = new JObject(new JProperty("CloudId", Guid.NewGuid().ToString()), new JProperty("AssetId", assetId), new JProperty("AssetGroupId", 7)) }, "lec-server");

            var ack = Assert.Single(sent);
            Assert.True(ack.FinishedStatus, ack.PushEntityJson);
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AssetGroupLink WHERE AssetID = @id", ("@id", assetId))));
        }
        finally
        {
            Execute("DELETE FROM AssetGroupLink WHERE AssetID = @id", ("@id", assetId));
            Execute("DELETE FROM ASSETS WHERE AssetID = @id", ("@id", assetId));
        }
    }

    /// <summary>
    /// The cloud renames an IP location it names by its cloud id only: the stored location takes the new name (its own
    /// range is no overlap), and the cloud gets a successful acknowledgement.
    /// </summary>
    [Fact]
    public void IpLocationUpdateByCloudId_RenamesTheStoredLocation()
    {
        var cloudId = Guid.NewGuid().ToString();
        var (manager, typeName, sent) = CommandManager((contexts, dates, executors, scanConfig) => new PrineMex.LECServiceAgent.BL.MessageHandling.IpLocationMessageHandler(
            new PrineMex.DL.Repositories.IpLocation.IpLocationRepository(contexts), contexts, new SystemUpdateRepository(dates, contexts), dates,
            new CloudConfigurationRepository(contexts), executors, scanConfig, new DefaultLogging(), new AssetRepository(contexts)));
        var net = $"10.{Random.Shared.Next(256)}.{Random.Shared.Next(256)}";
        JObject Payload(string name) => new(new JProperty("CloudId", cloudId), new JProperty("IpLocation", name),
            new JProperty("RealStart", net + ".1"), new JProperty("RealEnd", net + ".20"));
        try
        {
            manager.HandleMessage(new LecCommand { Action = "CREATE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace", Payload = Payload("lec-old") }, "lec-server");
            manager.HandleMessage(new LecCommand { Action = "UPDATE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace", Payload = Payload("lec-new") }, "lec-server");

            Assert.Equal("lec-new", Scalar("SELECT IPLocation FROM IpLocation WHERE CloudId = @cloudId", ("@cloudId", cloudId)));
            Assert.Equal(2, sent.Count);
            Assert.All(sent, ack => Assert.True(ack.FinishedStatus, ack.PushEntityJson));
        }
        finally
        {
            Execute("DELETE FROM IpLocation WHERE CloudId = @cloudId", ("@cloudId", cloudId));
        }
    }

    /// <summary>
    /// The cloud updates an asset type exclusion the database holds under its cloud id: the stored row takes the new
    /// comment and keeps its asset type, and the acknowledgement names the exclusion's cloud id.
    /// </summary>
    [Fact]
    public void AssetTypeExclusionUpdate_ChangesTheStoredRow_AndIsAcknowledgedUnderItsCloudId()
    {
        var cloudId = Guid.NewGuid().ToString();
        var typeId = 900000 + Random.Shared.Next(90000);
        var (manager, typeName, sent) = CommandManager((contexts, dates, executors, scanConfig) => new AssetTypeExclusionMessageHandler(contexts, dates,
            new AssetTypeExcludeRepository(contexts), new SystemUpdateRepository(dates, contexts), new CloudConfigurationRepository(contexts), executors, scanConfig, new DefaultLogging()));
        Execute("INSERT INTO dtAssettypes (AssetTypeID, AssetTypename, LastChanged) VALUES (@type, 'lec-type', GETDATE())", ("@type", typeId));
        try
        {
            Execute("INSERT INTO AssetExclusion (AssetTypeID, Servername, Comment, CloudID) VALUES (@type, 'lec-server', 'old', @cloudId)", ("@type", typeId), ("@cloudId", cloudId));

            manager.HandleMessage(new LecCommand { Action = "UPDATE", EntityType = typeName, MessageId = Guid.NewGuid(), TraceId = "trace",
                Payload = new JObject(new JProperty("CloudId", cloudId), new JProperty("AssetTypeId", typeId), new JProperty("ServerNames", new JArray("lec-server")),
                    new JProperty("Comment", "new")) }, "lec-server");

            var ack = Assert.Single(sent);
            Assert.True(ack.FinishedStatus, ack.PushEntityJson);
            Assert.Equal(cloudId, ack.Target);
            Assert.Equal("new", Scalar("SELECT Comment FROM AssetExclusion WHERE CloudID = @cloudId AND AssetTypeID = @type", ("@cloudId", cloudId), ("@type", typeId)));
        }
        finally
        {
            Execute("DELETE FROM AssetExclusion WHERE AssetTypeID = @type", ("@type", typeId));
            Execute("DELETE FROM dtAssettypes WHERE AssetTypeID = @type", ("@type", typeId));
        }
    }
}
