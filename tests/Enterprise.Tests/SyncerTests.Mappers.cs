using System;
using System.Linq;
using System.Threading.Tasks;
using PrineMex.Syncer.Triggers;
using Xunit;

using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

/// <summary>The asset's child collections that reach the cloud through their item mappers.</summary>
public partial class SyncerTests
{
    [Fact]
    public Task RegularSync_SendsTheAssetsOperatingSystem_InTheAssetMessage() => WithAsset(async (tag, assetId, cloud, configuration, resync) =>
    {
        // tblOperatingSystem's rows belong to the service's ASSETS (its foreign key): the asset stands there under the same id.
        bool ownRow = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ASSETS WHERE AssetID = @id", ("@id", assetId))) == 0;
        if (ownRow)
            Execute("SET IDENTITY_INSERT ASSETS ON; INSERT INTO ASSETS (AssetID, Assettype, AssetName, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy) " +
                    "VALUES (@id, -1, @name, 0, 0, GETDATE(), 'test', 0); SET IDENTITY_INSERT ASSETS OFF", ("@id", assetId), ("@name", "pc-" + tag));
        try
        {
            Execute("INSERT INTO tblOperatingSystem (AssetId, Caption, Version, InstallDate, Lastchanged) VALUES (@id, @caption, '10.0.19045', '2024-05-06T07:08:09', GETDATE())",
                ("@id", assetId), ("@caption", "Windows " + tag));

            await resync.Resync(Connection, RootEntity.Asset, assetId.ToString(), null, "op-" + tag);
            await RegularSync(configuration, cloud);

            var (_, request) = Assert.Single(Sent(cloud, assetId));
            var os = Assert.Single(request.Asset.OperatingSystems.Data.Items);
            Assert.Equal("Windows " + tag, os.Caption.Data);
            Assert.Equal("10.0.19045", os.Version.Data);
            Assert.StartsWith("2024-05-06T07:08:09", os.InstallDate.Data);
        }
        finally
        {
            Execute("DELETE FROM tblOperatingSystem WHERE AssetId = @id AND Caption = @caption", ("@id", assetId), ("@caption", "Windows " + tag));
            if (ownRow)
                Execute("DELETE FROM ASSETS WHERE AssetID = @id", ("@id", assetId));
        }
    });
}
