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
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.BL;
using PrineMex.Syncer.Extensions;
using PrineMex.Syncer.Configuration;
using PrineMex.Syncer.FullSync;
using PrineMex.Syncer.RegularSync;
using PrineMex.Syncer.RegularSync.ChangeTracking;
using PrineMex.Syncer.Resync;
using PrineMex.Syncer.Triggers;
using EntityRequest = Ralvorix.Asset.GRPC.EntityRequest;
using SyncAsServerServiceSendOneRequest = Ralvorix.AsServer.GRPC.SyncAsServerServiceSendOneRequest;
using SyncScanningServiceSendOneRequest = Ralvorix.ScanningAPI.GRPC.SyncScanningServiceSendOneRequest;
using ConfigurationRequest = Ralvorix.Configuration.GRPC.Request;
using AssetCommonRequest = Ralvorix.AssetCommon.GRPC.SendOneRequest;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>
/// PrineMex.Syncer on the database of stubs/SqlServer/start.sh, sending to the cloud stand-in (stubs/Cloud, started
/// as the README says): a full sync marks every entity for sending, the regular sync sends what is marked. One stand-in
/// serves the class: the Syncer keeps the Sync client of the first channel it is given (TrackingService).
/// </summary>
public partial class SyncerTests : IClassFixture<SyncerTests.Cloud>
{
    public sealed class Cloud : IDisposable
    {
        internal CloudStandIn StandIn { get; } = new();

        public void Dispose() => StandIn.Dispose();
    }

    private readonly CloudStandIn _cloud;

    public SyncerTests(Cloud cloud)
    {
        _cloud = cloud.StandIn;
    }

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
            var cloud = _cloud;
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

    [Fact]
    public async Task FullSync_SendsTheScanningConfigurationAndAssetCommonEntities_AsTheirContextsMessages()
    {
        string unique = "unique-" + Guid.NewGuid().ToString("N");
        int id = Convert.ToInt32(Scalar("INSERT INTO tsysUniqueWindowsCredentials (AssetUnique, CredID) OUTPUT INSERTED.UniqueWindowsCredentialsId VALUES (@unique, 7)", ("@unique", unique)));
        int groupId = Convert.ToInt32(Scalar("INSERT INTO tblAssetGroups (AssetGroup, AssetGroupName, Builtin, Dynamic) OUTPUT INSERTED.AssetGroupID VALUES (@group, @group, 0, 1)", ("@group", "group-" + unique)));
        try
        {
            var configuration = Configuration(unique);
            await _syncer.GetRequiredService<IFullSyncService>().StartFullSyncV2(configuration, _cloud.Channel(), true);
            await RegularSync(configuration, _cloud);

            var credential = Assert.Single(Received(_cloud, "Scanning", SyncScanningServiceSendOneRequest.Parser)
                .Where(r => r.EntityName == "UniqueWindowsCredential" && r.Headers.EntityId == id.ToString())).UniqueWindowsCredential;
            Assert.Equal(unique, credential.AssetUnique);
            Assert.Equal(7, credential.CredentialId);
            Assert.Equal(id, credential.UniqueWindowsCredentialsId);
            string configurationId = (string)Scalar("SELECT TOP 1 ConfigurationId FROM tsysConfig");
            Assert.Contains(Received(_cloud, "Configuration", ConfigurationRequest.Parser), r => r.EntityName == "Configuration" && r.Configuration.ConfigurationId == configurationId);
            var group = Assert.Single(Received(_cloud, "AssetCommon", AssetCommonRequest.Parser).Where(r => r.EntityName == "AssetGroup" && r.Headers.EntityId == groupId.ToString())).AssetGroup;
            Assert.Equal("group-" + unique, group.Name.Data);
            Assert.True(group.Dynamic);
        }
        finally
        {
            Execute("DELETE FROM tblChangeTracking WHERE RootEntityId = @entity AND RootId = @id", ("@entity", (int)RootEntity.UniqueWindowsCredential), ("@id", id.ToString()));
            Execute("DELETE FROM tsysUniqueWindowsCredentials WHERE UniqueWindowsCredentialsId = @id", ("@id", id));
            Execute("DELETE FROM tblChangeTracking WHERE RootEntityId = @entity AND RootId = @id", ("@entity", (int)RootEntity.AssetGroup), ("@id", groupId.ToString()));
            Execute("DELETE FROM tblAssetGroups WHERE AssetGroupID = @id", ("@id", groupId));
        }
    }

    [Fact]
    public void ChangeTrackingTrigger_MarksTheVCentersAsset_WhenADatastoreOfItsDatacenterIsAdded()
    {
        int assetId = Random.Shared.Next(1_500_000_000, 2_000_000_000), vcenterId = assetId - 7, datacenterId = assetId - 3;
        var creator = TriggerCreationFactory.Create(new SyncerTableInfo(new TableSchema("tblVmwareDatastores", "dbo")));
        Execute(creator.GetInsertTrigger(false));
        try
        {
            Execute("INSERT INTO tblVmwareVcenters (AssetID, VcenterID) VALUES (@asset, @vcenter); INSERT INTO tblVmwareDatacenters (DatacenterID, Name, VcenterID) VALUES (@dc, 'dc', @vcenter)",
                ("@asset", assetId), ("@vcenter", vcenterId), ("@dc", datacenterId));
            Execute("INSERT INTO tblVmwareDatastores (DatastoreID, DatacenterID) VALUES (@id, @dc)", ("@id", assetId), ("@dc", datacenterId));

            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tblChangeTracking WHERE RootEntityId = @entity AND RootId = @id AND ChildCollectionId = @child",
                ("@entity", (int)RootEntity.Asset), ("@id", assetId.ToString()), ("@child", (int)ChildCollection.VmwareVCenter))));
        }
        finally
        {
            Execute("DROP TRIGGER IF EXISTS [dbo].[tblVmwareDatastores_I]");
            Execute("DELETE FROM tblVmwareDatastores WHERE DatastoreID = @id; DELETE FROM tblVmwareDatacenters WHERE DatacenterID = @dc; DELETE FROM tblVmwareVcenters WHERE VcenterID = @vcenter",
                ("@id", assetId), ("@dc", datacenterId), ("@vcenter", vcenterId));
            Execute("DELETE FROM tblChangeTracking WHERE RootEntityId = @entity AND RootId = @id", ("@entity", (int)RootEntity.Asset), ("@id", assetId.ToString()));
        }
    }

    [Fact]
    public void ChangeTrackingTrigger_DropsTheUnsentRowOfADeletedOnpremUser()
    {
        string user = "user-" + Guid.NewGuid().ToString("N"), rootId = "dom\\" + user;
        var creator = TriggerCreationFactory.Create(new SyncerTableInfo(new TableSchema("htblusers", "dbo")));
        Execute(creator.GetDeleteTrigger(false));
        try
        {
            Execute("INSERT INTO htblusers (userdomain, username, email) VALUES ('dom', @user, 'user@example.com'); INSERT INTO tsysWebUsers (username) VALUES (@root)",
                ("@user", user), ("@root", rootId));
            Execute("INSERT INTO tblChangeTracking (RootEntityId, RootId, ChildCollectionId, LastUpdated, FirstUpdated, SendNow, Context) VALUES (@entity, @root, @child, GETUTCDATE(), GETUTCDATE(), 0, 'User')",
                ("@entity", (int)RootEntity.OnpremUser), ("@root", rootId), ("@child", (int)ChildCollection.Root));

            Execute("DELETE FROM htblusers WHERE username = @user", ("@user", user));

            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tblChangeTracking WHERE RootEntityId = @entity AND RootId = @root",
                ("@entity", (int)RootEntity.OnpremUser), ("@root", rootId))));
        }
        finally
        {
            Execute("DROP TRIGGER IF EXISTS [dbo].[htblusers_D]");
            Execute("DELETE FROM htblusers WHERE username = @user; DELETE FROM tsysWebUsers WHERE username = @root", ("@user", user), ("@root", rootId));
            Execute("DELETE FROM tblChangeTracking WHERE RootEntityId = @entity AND RootId = @root", ("@entity", (int)RootEntity.OnpremUser), ("@root", rootId));
        }
    }

    private static System.Collections.Generic.IEnumerable<T> Received<T>(CloudStandIn cloud, string service, Google.Protobuf.MessageParser<T> parser) where T : Google.Protobuf.IMessage<T>
    {
        return cloud.Get("received?service=" + service).EnumerateArray().Select(r => parser.ParseFrom(Convert.FromBase64String(r.GetProperty("data").GetString()))).ToList();
    }

    /// <summary>An asset of the test's own in tblAssets, with the cloud stand-in and the Syncer's configuration.</summary>
    private async Task WithAsset(Func<string, int, CloudStandIn, SyncConfiguration, IResyncService, Task> test)
    {
        string tag = Guid.NewGuid().ToString("N");
        int assetId = InsertAsset(tag);
        try
        {
            await test(tag, assetId, _cloud, Configuration(tag), _syncer.GetRequiredService<IResyncService>());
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
        // An id far above the ones the other tests' assets get (here and in the service's ASSETS), whose rows and deletes the
        // change tracking would otherwise count for this asset too.
        using var command = new SqlCommand("SET IDENTITY_INSERT tblAssets ON; INSERT INTO tblAssets (AssetID, AssetName, AssetUnique, IPAddress, Memory, AssetNameLock, Lastseen) " +
                                           "OUTPUT INSERTED.AssetID VALUES (@id, @name, @unique, '10.1.2.3', 4096, 1, GETDATE()); SET IDENTITY_INSERT tblAssets OFF", connection);
        command.Parameters.AddWithValue("@id", Random.Shared.Next(1_500_000_000, 2_000_000_000));
        command.Parameters.AddWithValue("@name", "pc-" + tag);
        command.Parameters.AddWithValue("@unique", "unique-" + tag);
        return Convert.ToInt32(command.ExecuteScalar());
    }
}
