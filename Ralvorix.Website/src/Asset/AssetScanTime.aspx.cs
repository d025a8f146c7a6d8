/*
 * Loads an asset's row, its scan-time data, the latest client versions from config, and the date
 * of its last scan-driven change, after checking the ViewAssetState permission.
 */
using System;
using System.Data;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Enums.AssetChangeLog;

public partial class Asset_AssetScanTime : NoViewStatePage {

    public DataTable DsAsset = new DataTable();
    public DataTable DsScanTime = new DataTable();
    public DataTable DsLsClient = new DataTable();

    /// <summary>
    /// Last time an asset was changed by a scan
    /// </summary>
    public DateTime? LastAssetChangeLog;

    protected void Page_Load(object sender, EventArgs e) {

        // Checked first, before any query reads asset data.
        LS.User.Current().CheckRoleRedirect(Permission.ViewAssetState);

        int assetID = int.Parse(Request["AssetID"]);
        DsAsset = DB.ExecuteDataset("select * from tblassets where assetid=@assetid", true, DB.NewDBParameter("@assetid", assetID));
        DsScanTime = DB.ExecuteObject("web50scantime", true, DB.NewDBParameter("@assetid", assetID));
        DsLsClient = DB.ExecuteDataset("select LatestBrivivelVersion, LatestDalteLorClientVersion from tsysconfig", true);
        // Only changes whose source is Scan count; other change sources are ignored.
        LastAssetChangeLog = new AssetChangeLogController(new AssetChangeLogRepository()).GetLastLogDate(assetID, AssetChangeSource.Scan);
    }
}
