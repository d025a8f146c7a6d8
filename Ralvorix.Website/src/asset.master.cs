using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.Controllers.Powershell;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.Citrix;
using LS.Models.Powershell;

/// <summary>
/// Code-behind of asset.master (the frame of the asset pages): loads the asset of the AssetID request value and what its
/// header, option menus and tab bar show; the content pages read the same members through their Master.
/// </summary>
public partial class assetmaster : System.Web.UI.MasterPage
{
    /// <summary>The old Windows versions (NT 4, 2000; S = server) packages are not deployed to.</summary>
    public static readonly string[] NonDeployableOsCodes = { "0", "4.0.1381", "4.0.1381S", "5.0.2195", "5.0.2195S" };

    protected ContentPlaceHolder assethead;
    protected ContentPlaceHolder assetdetail;

    public DataTable DsAsset = new DataTable();
    public DataTable location = new DataTable();
    public DataTable DsBasic = new DataTable();
    public DataTable DsAdvanced = new DataTable();
    public List<CitrixHost> DsHost = new List<CitrixHost>();
    public List<PowershellDefinition> PowershellDefinitions = new List<PowershellDefinition>();
    public List<OIDKey> OIDKeys = new List<OIDKey>();
    /// <summary>The asset's tabs before the location tab: its summary, configuration, software and performance pages.</summary>
    public List<AssetMenuItem> MenuItems = new List<AssetMenuItem>();
    /// <summary>The asset's custom page tab (Icon, Title): none, as the site has no CustomAssetPage.aspx.</summary>
    public dynamic CustomAssetPage;
    /// <summary>The warning of an asset on the do-not-scan list (TsysDonotscan); its text is a placeholder.</summary>
    public string DoNotScanWarning;
    public LS.License license;
    /// <summary>The page's class name (asp.location_aspx, ...), which the menus compare.</summary>
    public string Currentpage;
    public bool Editing;
    public bool IsVistaOrLater;
    public bool createticket;
    public string Actionpath;
    public string assetimage;
    public string HeaderIcon;
    public int licensedAssets, ErrorCount, DocCount, CommentCount, DeploymentCount, tickets, unclosedtickets, Tel;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Currentpage = Page.GetType().ToString().ToLowerInvariant();
        Editing = Currentpage == "asp.editasset_aspx";
        license = (LS.License)CacheController.GetFromCache(LS.Enums.CacheItem.LicenseRecord);
        int.TryParse(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208").ToString(), out licensedAssets);
        if (Request["new"] == "1")
            return;
        int assetId = int.Parse(Request["AssetID"]);
        DsAsset = DB.ExecuteDataset(@"SELECT tblAssets.*, tblAssets.IPAddress AS [IP Address], tblAssets.Firstseen AS [First seen], tblAssetCustom.*, tsysAssetTypes.AssetTypename,
                tsysAssetTypes.AssetTypeIcon10, tsysAssetTypes.AssetTypeIcon16, tsysAssetTypes.AssetTypeIcon48, tblState.Statename, tsysOS.OSname AS OS,
                tblComputersystem.SystemType, NULL AS IsEnabled, NULL AS vendorlogo,
                (SELECT TOP 1 tblVmwareInfo.AssetID FROM tblVmwareGuest INNER JOIN tblVmwareInfo ON tblVmwareGuest.HostID = tblVmwareInfo.VmwareID
                    WHERE tblVmwareGuest.AssetID = tblAssets.AssetID) AS hostAssetIdFromCurrentGuest
            FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID
                INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
                LEFT OUTER JOIN tblState ON tblState.State = tblAssetCustom.State
                LEFT OUTER JOIN tsysOS ON tsysOS.OSCode = tblAssets.OScode
                LEFT OUTER JOIN tblComputersystem ON tblComputersystem.AssetID = tblAssets.AssetID
            WHERE tblAssets.AssetID = @assetid", true, DB.NewDBParameter("@assetid", assetId));
        if (DsAsset.Rows.Count == 0)
            return;
        DataRow asset = DsAsset.Rows[0];
        assetimage = asset["AssetTypeIcon16"].ToString();
        HeaderIcon = asset["AssetTypeIcon48"].ToString();
        string osCode = asset["OScode"].ToString();
        IsVistaOrLater = asset["Assettype"].ToString() == "-1" && int.TryParse(osCode.Split('.')[0], out int major) && major >= 6;

        location = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssetRelations.RelationID FROM tblAssetRelations
            INNER JOIN tblAssets ON tblAssetRelations.ParentAssetID = tblAssets.AssetID WHERE tblAssetRelations.ChildAssetID = @assetid AND tblAssetRelations.Type = 14",
            true, DB.NewDBParameter("@assetid", assetId));
        DsBasic = DB.ExecuteDataset("SELECT ActionID, Action, Description, Icon, Confirmation, Ishyperlink FROM tsysactions WHERE enabled = 1 AND Advanced = 0 ORDER BY Description", true);
        DsAdvanced = DB.ExecuteDataset("SELECT ActionID, Action, Description, Icon, Confirmation, Ishyperlink FROM tsysactions WHERE enabled = 1 AND Advanced = 1 ORDER BY Description", true);
        Actionpath = General.GetActionPath();
        if (asset["Assettype"].ToString() == "71")
            DsHost = Utils.DataTableToList<CitrixHost>(DB.ExecuteDataset(@"SELECT tblCitrixHost.* FROM tblCitrixHost INNER JOIN tblCitrixPool ON tblCitrixPool.PoolId = tblCitrixHost.PoolId
                WHERE tblCitrixPool.AssetID = @assetid ORDER BY tblCitrixHost.Name", true, DB.NewDBParameter("@assetid", assetId)));
        PowershellDefinitions = PowershellResultController.GetResultsByAssetId(assetId);
        OIDKeys = new AssetController(new AssetRepository(), new VmwareRepository(), new DalteLorRepository(), new AssetMacAddressRepository(), new OidRepository(),
            new AzureController(new AzureRepository()), new IntuneController(new IntuneRepository()), new AwsController(new AwsRepository())).GetOidKeys(assetId);

        MenuItems = AssetMenu(assetId, (AssetType)LS.Utils.FixDbNull<int>(asset["Assettype"]), asset["hostAssetIdFromCurrentGuest"] != DBNull.Value);
        if (DB.ExecuteDataset("SELECT AssetName FROM TsysDonotscan WHERE AssetName = @assetname", true, DB.NewDBParameter("@assetname", asset["AssetName"].ToString())).Rows.Count > 0)
            DoNotScanWarning = "[lost: do-not-scan warning]";

        ErrorCount = Count("SELECT COUNT(AssetID) FROM tblErrors WHERE AssetID = @assetid", assetId);
        CommentCount = Count("SELECT COUNT(CommentID) FROM tblAssetComments WHERE AssetID = @assetid", assetId);
        DocCount = Count("SELECT COUNT(AssetID) FROM tblAssetDocs WHERE AssetID = @assetid", assetId);
        DeploymentCount = Count("SELECT COUNT(p.PackageID) FROM tsysPackageLogs pl JOIN tsysPackages p ON p.PackageID = pl.PackageID WHERE AssetID = @assetid", assetId);
        tickets = Count("SELECT COUNT(ticketid) FROM htblticketasset WHERE assetid = @assetid", assetId);
        unclosedtickets = Count(@"SELECT COUNT(htblticket.ticketid) FROM htblticketasset INNER JOIN htblticket ON htblticket.ticketid = htblticketasset.ticketid
            WHERE htblticketasset.assetid = @assetid AND htblticket.ticketstateid <> 1", assetId);
        createticket = !(bool)((DataTable)Application["hdsetup"]).Rows[0]["disablehelpdesk"];
    }

    /// <summary>
    /// The summary tab; the configuration tab on the first page of the asset's configuration menu (HardwareConfigMenu.aspx,
    /// with the flags it reads: win, lin, vm, xen, showAzure, showAws); the software tab (softcomp.aspx) and the
    /// performance pages of a Windows asset. The current page's tab is marked as the other tabs are (seltext).
    /// </summary>
    private List<AssetMenuItem> AssetMenu(int assetId, AssetType type, bool vmwareGuest)
    {
        string prefix = General.PathPrefix();
        bool windows = type == AssetType.Windows, linux = type == AssetType.Linux || type == AssetType.Unix || type == AssetType.XenServer;
        string flags = "&amp;AssetID=" + assetId + "&amp;win=" + (windows ? "1" : "0") + "&amp;lin=" + (linux ? "1" : "0") + "&amp;vm=" + (vmwareGuest ? "1" : "0")
            + "&amp;xen=" + (type == AssetType.XenServer ? "1" : "0") + "&amp;showAzure=" + (type == AssetType.AzureVM ? "1" : "0") + "&amp;showAws=" + (type == AssetType.AwsEc2Instance ? "1" : "0");
        var items = new List<AssetMenuItem> { new AssetMenuItem(assetimage, "Summary", prefix + "asset.aspx?AssetID=" + assetId, Selected("asp.asset_aspx")) };
        if (windows)
            items.Add(new AssetMenuItem("os.png", "Windows", prefix + "hardware.aspx?maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Windows : Operating system" + flags, Selected("asp.hardware_aspx")));
        else if (linux)
            items.Add(new AssetMenuItem("systemproduct.png", "System", prefix + "hardwarelinux.aspx?maindet=System&amp;subdet=System&amp;long=1" + flags, Selected("asp.hardwarelinux_aspx")));
        else if (vmwareGuest)
            items.Add(new AssetMenuItem("vmwareguest16.png", "Vmware Guest", prefix + "configvmwareguest.aspx?maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1" + flags, Selected("asp.configvmwareguest_aspx")));
        if (windows)
        {
            items.Add(new AssetMenuItem("software.png", "Software", prefix + "softcomp.aspx?AssetID=" + assetId + "&amp;maindet=software&amp;cfgname=Software&amp;subdet=Pointing&amp;long=1&amp;Title=Software : Software", Selected("asp.softcomp_aspx")));
            List<AssetMenuItem> performance = new PerformanceController(new PerformanceCounterRepository()).GetMenuItems(assetId);
            items.Add(new AssetMenuItem(performance[0].Image, "Performance", performance[0].Link, Currentpage.StartsWith("asp.asset_performance_") ? "seltext" : "", performance));
        }
        return items;
    }

    private string Selected(string page)
    {
        return Currentpage == page ? "seltext" : "";
    }

    private static int Count(string sql, int assetId)
    {
        return Utils.FixDbNull<int>(DB.ExecuteScalar(sql, true, DB.NewDBParameter("@assetid", assetId)));
    }
}
