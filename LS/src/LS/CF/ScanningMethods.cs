/*
 * Fills the scan server configuration pages through ref arguments. Both loaders read the list of
 * scan servers and take the server named by the request's "Server" value, or else the first one by
 * name. They then query that server's settings tables, filtered by its name. Load also counts
 * assets and fills its per-server tables only when the page is not posted back, while
 * LoadExclusions reloads its tables every time.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Net.Mail;
using LS.WS.Exclude;
using LS;
using LS.Controllers;
using LS.Exceptions;

namespace LS.CF
{
    public static class ScanningMethods
    {

        /// <summary>
        /// Every ref argument is replaced except on postback, where serverDetails, oUfilter,
        /// sitefilter and DomainControllers keep whatever the caller passed in.
        /// </summary>
        public static void Load(ref string scanserver, ref DataTable serverDetails, ref DataTable oUfilter, ref DataTable sitefilter, ref DataTable servers, ref DataTable reportScan, ref int licensedAssets, ref DataTable DomainControllers)
        {
            Page webpage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");

            scanserver = context.Request["Server"];
            if (scanserver == null)
            {
                // With no servers Rows[0] throws, so tsysASServers needs at least one row whenever
                // "Server" is not given.
                scanserver = servers.Rows[0]["Servername"].ToString();
            }

            // Counts assets whose Assettype is not 208; TryParse sets licensedAssets to 0 if the
            // scalar does not parse.
            int.TryParse(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208").ToString(), out licensedAssets);
            if (!webpage.IsPostBack)
            {
                // serverlist
                serverDetails = DB.ExecuteDataset("SELECT * FROM tsysASServers WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                oUfilter = DB.ExecuteDataset("SELECT * FROM tsysASOU WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));
                sitefilter = DB.ExecuteDataset("SELECT * FROM tsysASSites WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));

                DomainControllers = DB.ExecuteDataset("SELECT * FROM tsysDomainControllers WHERE ServerName=@p1", DB.NewDBParameter("@p1", scanserver));
            }
            
        }

        /// <summary>
        /// Unlike Load, this runs every query on each request, postbacks included, and it reads
        /// tsyseventignore for all servers rather than only the chosen one.
        /// </summary>
        public static void LoadExclusions(ref string scanserver, ref DataTable servers, ref DataTable ipExclude, ref DataTable Donotscan, ref DataTable ExcludeType, ref DataTable EventIgnore, ref DataTable ExcludeDomain)
        {            
            HttpContext context = HttpContext.Current;

            servers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");

            scanserver = context.Request["Server"];
            if (scanserver == null)
            {
                scanserver = servers.Rows[0]["Servername"].ToString();
            }

            // IP exclusion
            ipExclude = DB.ExecuteDataset("SELECT * FROM tsysIPExclude WHERE Servername=@p1", DB.NewDBParameter("@p1", scanserver));
            // Exclude asset type
            ExcludeType = DB.ExecuteDataset("select b.AssetTypename, b.AssetTypeIcon16, b.AssetType, Comment, a.ServerName from tsysAssetTypeExclude a, tsysAssetTypes b where a.AssetType = b.AssetType AND ServerName=@ServerName order by AssetTypename", DB.NewDBParameter("@ServerName", scanserver));

            // Exclude domain from discovery
            ExcludeDomain = DB.ExecuteDataset("SELECT * FROM tsysDomainExclude WHERE ServerName=@ServerName ORDER BY DomainName", DB.NewDBParameter("@ServerName", scanserver));

            // Do not Scan
            Donotscan = DB.ExecuteDataset("SELECT * FROM TsysDonotscan WHERE ServerName=@ServerName ORDER BY AssetName", DB.NewDBParameter("@ServerName", scanserver));

            // Discard event logs
            EventIgnore = DB.ExecuteDataset("SELECT * FROM tsyseventignore");
        }
    }


}
