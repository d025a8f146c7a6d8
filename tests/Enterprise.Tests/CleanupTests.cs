using System;
using System.Collections;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using Xunit;
using static Enterprise.Tests.TestDatabase;

namespace Enterprise.Tests;

public class CleanupTests
{
    /// <summary>
    /// An asset whose AD computer the scan marked disabled stays while the server option (RMDICOMP) is off, and goes,
    /// with its AD computer row, once it is on.
    /// </summary>
    [Fact]
    public void RemoveMachinesDisabledInAd_RemovesTheAssetOnlyWhenTheOptionIsOn()
    {
        DB.Instance.ConnectionString = Connection;
        var assetId = Convert.ToInt32(Scalar(@"INSERT INTO ASSETS (Assettype, AssetName, Domain, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy)
            VALUES (-1, 'cleanup-disabled', 'CLEANDOM', 0, 0, GETDATE(), 'test', 0); SELECT CAST(SCOPE_IDENTITY() AS int)"));
        var adObjectId = Convert.ToInt32(Scalar(@"INSERT INTO tblADObjects (sAMAccountName, LastScanned) VALUES ('cleanup-disabled$', GETDATE());
            SELECT CAST(SCOPE_IDENTITY() AS int)"));
        Execute("INSERT INTO tblADComputers (ADObjectID, AssetID, IsEnabled) VALUES (@adObject, @asset, 0)", ("@adObject", adObjectId), ("@asset", assetId));
        var cleanup = new Cleanup(DB.Instance);
        using var connection = DB.Instance.NewDbConnection();
        int Remaining() => Convert.ToInt32(Scalar("SELECT (SELECT COUNT(*) FROM ASSETS WHERE AssetID = @id) + (SELECT COUNT(*) FROM tblADComputers WHERE AssetID = @id)", ("@id", assetId)));

        cleanup.RemoveMachinesDisabledInAd(connection, new Hashtable(), false, 0);
        Assert.Equal(2, Remaining());

        cleanup.RemoveMachinesDisabledInAd(connection, new Hashtable(), true, 0);
        Assert.Equal(0, Remaining());
    }
}
