using System;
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
using Microsoft.Extensions.DependencyInjection;
using PrineMex.Syncer.Extensions;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.FullSync;
using PrineMex.Syncer.RegularSync;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.Resync;
using PrineMex.Syncer.Triggers;
using EntityRequest = Ralvorix.Asset.GRPC.EntityRequest;
using SyncAsServerServiceSendOneRequest = Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// PrineMex.Syncer on the database of stubs/SqlServer/start.sh, sending to the cloud stand-in (stubs/Cloud, started
/// as the README says): a full sync marks every entity for sending, the regular sync sends what is marked.
/// </summary>
public class SyncerTests
{

    /// <summary>The Syncer's services as the program joins them (ContainerExtension.RegisterSyncer).</summary>
    private readonly ServiceProvider _syncer = Syncer();

    private static ServiceProvider Syncer()
    {
        var services = new ServiceCollection();
        services.RegisterSyncer();
        return services.BuildServiceProvider();
    }

    [Fact]
    public Task FullSync_SendsTheAssetToTheCloud_AsTheAssetMessage() => WithAsset(async (tag, assetId, cloud, configuration, resync) =>
    {
        var fullSync = _syncer.GetRequiredService<IFullSyncService>();

        await fullSync.StartFullSyncV2(configuration, cloud.Channel(), true);
        await RegularSync(configuration, cloud);

        Assert.Contains(cloud.Get("syncs").EnumerateArray(), s => s.GetProperty("syncId").GetString() == configuration.TransactionSyncId.ToString());
        var (action, request) = Assert.Single(Sent(cloud, assetId));
        Assert.Equal("Insert", action);
        Assert.Equal(EntityRequest.EntityOneofCase.Asset, request.EntityCase);
        Assert.Equal("pc-" + tag, request.Asset.AssetName.Data);
        Assert.Equal("unique-" + tag, request.Asset.AssetUnique.Data);
        Assert.Equal("10.1.2.3", request.Asset.IpAddress.Data);
        Assert.Equal(4096, (int)request.Asset.Memory.Data);
        Assert.True(request.Asset.AssetNameLock.Data);
    });

    [Fact]
    public Task RegularSync_SendsAChangedAsset_AsAnUpdate() => WithAsset(async (tag, assetId, cloud, configuration, resync) =>
    {
        await resync.Resync(Connection, RootEntity.Asset, assetId.ToString(), null, "op-" + tag);
        await RegularSync(configuration, cloud);

        Execute("UPDATE tblAssets SET AssetName = @name WHERE AssetID = @id", ("@name", "renamed-" + tag), ("@id", assetId));
        await resync.Resync(Connection, RootEntity.Asset, assetId.ToString(), null, "op2-" + tag);
        await RegularSync(configuration, cloud);

        var sent = Sent(cloud, assetId);
        Assert.Equal(new[] { "Insert", "Update" }, sent.Select(s => s.Action));
        Assert.Equal("renamed-" + tag, sent[1].Request.Asset.AssetName.Data);
        Assert.Equal("op2-" + tag, sent[1].Request.Headers.OperationId.Data);
    });

    [Fact]
    public async Task RegularSync_SendsAChangedAsServer_AsTheAsServerMessage()
    {
        string name = "srv-" + Guid.NewGuid().ToString("N");
        Execute("INSERT INTO tsysASServers (Servername, Version, Listenport, activescanning) VALUES (@name, '7.1', 9524, 1)", ("@name", name));
        try
        {
            using var cloud = new CloudStandIn();
            await _syncer.GetRequiredService<IResyncService>().Resync(Connection, RootEntity.AsServer, name, null, "op-" + name);
            await RegularSync(Configuration(name), cloud);

            var request = Assert.Single(cloud.Get("received?service=AsServer").EnumerateArray()
                .Select(r => SyncAsServerServiceSendOneRequest.Parser.ParseFrom(Convert.FromBase64String(r.GetProperty("data").GetString())))
                .Where(r => r.Headers.EntityId == name));
            Assert.Equal("7.1", request.AsServer.Version.Data);
            Assert.Equal("9524", request.AsServer.ListenPort);
            Assert.True(request.AsServer.ActiveScanning);
        }
        finally
        {
            Execute("DELETE FROM tblChangeTracking WHERE RootEntityId = @entity AND RootId = @id", ("@entity", (int)RootEntity.AsServer), ("@id", name));
            Execute("DELETE FROM tsysASServers WHERE Servername = @name", ("@name", name));
        }
    }

    /// <summary>An asset of the test's own in tblAssets, with the cloud stand-in and the Syncer's configuration.</summary>
    private async Task WithAsset(Func<string, int, CloudStandIn, SyncConfiguration, IResyncService, Task> test)
    {
        string tag = Guid.NewGuid().ToString("N");
        int assetId = InsertAsset(tag);
        try
        {
            using var cloud = new CloudStandIn();
            await test(tag, assetId, cloud, Configuration(tag), _syncer.GetRequiredService<IResyncService>());
        }
        finally
        {
            Execute("DELETE FROM tblChangeTracking WHERE RootEntityId = @entity AND RootId = @id", ("@entity", (int)RootEntity.Asset), ("@id", assetId.ToString()));
            Execute("DELETE FROM tblAssets WHERE AssetID = @id", ("@id", assetId));
        }
    }

    private async Task RegularSync(SyncConfiguration configuration, CloudStandIn cloud)
    {
        await _syncer.GetRequiredService<IRegularSyncService>().StartRegularSync(configuration, new UpdateSyncConfiguration(new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<PolicyConfig>>()), null, cloud.Channel());
    }

    /// <summary>The Asset requests of the asset that reached the cloud, with their actions, in order.</summary>
    private static System.Collections.Generic.List<(string Action, EntityRequest Request)> Sent(CloudStandIn cloud, int assetId)
    {
        return cloud.Get("received?service=Asset").EnumerateArray().Where(r => r.GetProperty("entityName").GetString() == "Asset")
            .Select(r => (Action: r.GetProperty("action").GetString(), Request: EntityRequest.Parser.ParseFrom(Convert.FromBase64String(r.GetProperty("data").GetString()))))
            .Where(r => r.Request.Headers.EntityId == assetId.ToString()).ToList();
    }

    private static SyncConfiguration Configuration(string tag) => new()
    {
        ConnectionString = Connection,
        AuthToken = "test",
        InstallKey = Guid.NewGuid().ToString(),
        ClientKey = Guid.NewGuid().ToString(),
        InstallName = "install-" + tag,
        OnPremVersion = "test",
        TransactionSyncId = Guid.NewGuid(),
    };

    private static int InsertAsset(string tag)
    {
        using var connection = new SqlConnection(Connection);
        connection.Open();
        using var command = new SqlCommand("INSERT INTO tblAssets (AssetName, AssetUnique, IPAddress, Memory, AssetNameLock, Lastseen) " +
                                           "OUTPUT INSERTED.AssetID VALUES (@name, @unique, '10.1.2.3', 4096, 1, GETDATE())", connection);
        command.Parameters.AddWithValue("@name", "pc-" + tag);
        command.Parameters.AddWithValue("@unique", "unique-" + tag);
        return Convert.ToInt32(command.ExecuteScalar());
    }
}
