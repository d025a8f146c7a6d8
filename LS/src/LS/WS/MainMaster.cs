/*
 * Gathers everything the main master page renders for a signed-in user and returns it through
 * Init's ref parameters. Init first checks first-run and agent status, then loads navigation tabs,
 * asset, domain, location and state counts, reports, scanning menu totals, helpdesk settings and
 * shortcuts, cloud configuration and licence data. Much of this is read through short-lived caches
 * (DB.GetDataFromCache, the ASP.NET cache and Application state). Flags in
 * User.Current().SessionObjects make the first-run, browser, update and asset-limit checks run
 * once per session. FeatureWarningQuerystring packs licence fields into a Base64 string that feeds
 * both the page's warning links and the upgrade link in nagbar's dialog script.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using LS.Controllers;
using LS.Controllers.Office365;
using LS.Controllers.Exchange;
using LS.Enums;
using LS.Models;
using LS.Models.Exchange;
using LS.Models.Office365;
using LS.DAL;
using LS.WS.Exclude;
using LS.Controllers.Helpdesk;

namespace LS.WS
{
    /// <summary>
    /// Code for MainMaster.aspx
    /// </summary>
    public static class MainMaster
    {
        /// <summary>
        /// Initialize and fetch all required mainmaster data
        /// </summary>
        /// <param name="sender">MainMaster.aspx</param>
        /// <param name="e">EventArgs</param>
        /// <param name="dsTabs">All available tabs to display</param>
        /// <param name="dsdomains">All domains and their number of hits</param>
        /// <param name="dsdevices">All available devices to display</param>
        /// <param name="dsassetgroups">All available asset groups to display</param>
        /// <param name="browsercheck">Warn about outdated internet explorer version</param>
        /// <param name="updatecheck">Warn about new software versions</param>
        /// <param name="webversion">Current online software version</param>
        /// <param name="serviceversions">List of online ASSP and AES versions</param>
        /// <param name="dsstates">All available states to display</param>
        /// <param name="dsreports">All reports to display</param>
        /// <param name="kbenabled">Should we show KB tab</param>
        /// <param name="banner">Banner to display</param>
        /// <param name="dsassetgroupsDynamic">All dynamic asset groups to display</param>
        /// <param name="scanServers">List of asset scanning servers</param>
        /// <param name="lasttickets">Array of last viewed tickets</param>
        /// <param name="reportamounts">Array of amounts for errors</param>
        /// <param name="hdshortcuts">Array of HD shortcuts</param>
        /// <param name="hdSettings">Helpdesk settings</param>
        /// <param name="hdcache">Cached HD Objects</param>
        /// <param name="showrolechanges">Show roles in changes</param>
        /// <param name="dsiplocation">All available IPLocations to display</param>
        /// <param name="assetCount">Amount of assets in assetlist</param>
        /// <param name="sendData">Agree with sending information</param>
        /// <param name="IISserver">IIS is the used webserver</param>
        /// <param name="SQLserver">SQL is the used database</param>
        /// <param name="OS">OS company, version and revision</param>
        /// <param name="DotNetVersion">Latest installed .Net version</param>
        /// <param name="license">License class</param>
        /// <param name="showLicenseWarning">The user has reached >95% of his asset limit</param>
        /// <param name="featureWarningQuerystring">Needs limit, user, edition, and assetcount to create links in bubbles</param>
        /// <param name="office365Organizations">Gets all Office365 organizations</param>
        /// <param name="exchangeServers">Gets all Exchange servers (Only EWS ones)</param>
        /// <param name="DsCloudConfig">All cloud configuraitons (Both Office365 and Exchange)</param>
        /// <param name="hideCloudTab">Hides the Cloud tab in the navbar</param>
        public static void Init(object sender, EventArgs e, ref DataTable dsTabs, ref DataTable dsdomains, ref DataTable dsdevices, ref DataTable dsassetgroups, ref bool browsercheck, ref bool updatecheck, ref string webversion, ref List<Dictionary<string,string>> serviceversions, ref DataTable dsstates, ref DataTable dsreports, ref bool kbenabled, ref string banner, ref DataTable dsassetgroupsDynamic, ref DataTable scanServers, ref OrderedDictionary lasttickets, ref int[] reportamounts, ref Dictionary<int, HDShortcut> hdshortcuts, ref DataTable hdSettings, ref JsHelpdeskCache hdcache, ref bool showrolechanges, ref DataTable dsiplocation, ref int assetCount, ref bool sendData, ref bool IISserver, ref bool SQLserver, ref string OS, ref string DotNetVersion, ref License license, ref bool showLicenseWarning, ref string featureWarningQuerystring, ref List<Office365Organization> office365Organizations, ref List<ExchangeServer> exchangeServers, ref DataTable DsCloudConfig, ref bool hideCloudTab)
        {
            HttpContext context = HttpContext.Current;

            // The licence is read from cache twice: licenseObj drives the asset-limit dialog, and
            // license is handed back to the page and to the 95 percent check.
            License licenseObj = (License)CacheController.GetFromCache(CacheItem.License);

            // Both warnings start off and are switched on only by the once-per-session checks
            // further down.
            updatecheck = false;
            browsercheck = false;

            // webversion starts as General.GetWebversion(false) and serviceversions starts empty;
            // both are replaced only when the update check below runs.
            webversion = General.GetWebversion(false);
            serviceversions = new List<Dictionary<string, string>>();

            // IISserver is true only when the cached IIS version text, lowercased, is exactly "iis
            // server". Application["IsSqlServer"] must hold a bool, or the cast throws.
            IISserver = CacheController.GetFromCache(CacheItem.IISVersion).ToString().ToLower() == "iis server";
            SQLserver = (bool) HttpContext.Current.Application["IsSqlServer"];

            OS = Environment.OSVersion.ToString();
            DotNetVersion = General.GetLatestDotNetVersion();
            license = (License)CacheController.GetFromCache(CacheItem.License);

            General.CheckWebsiteAccess();

            // An empty firstrun session value means this session hasn't checked the flag yet.
            // While TsysConfig reports first run, every page redirects to Firstrun/Default.aspx.
            // Once the flag is false, the session stores OK so the query isn't repeated; text that
            // doesn't parse counts as false.
            if (User.Current().SessionObjects["firstrun"].ToString() == "")
            {
                bool firstrun;
                Boolean.TryParse(DB.ExecuteDataset("SELECT TOP 1 Firstrun FROM TsysConfig").Rows[0]["Firstrun"].ToString(), out firstrun);
                if (firstrun)
                {
                    context.Response.Redirect(General.PathPrefix() + "Firstrun/Default.aspx");
                }
                else
                {
                    User.Current().SessionObjects["firstrun"] = "OK";
                }
            }

            // An agent whose AgentID no longer matches an active row in htblagents gets AgentID
            // reset to 0 in the session.
            if (User.Current().IsAgent() &&
                DB.ExecuteDataset("SELECT agentid FROM htblagents WHERE agentid = @p1 AND active = 1", true, DB.NewDBParameter("@p1", User.Current().AgentID)).Rows.Count == 0)
            {
                User.Current().AgentID = 0;
            }

            // Cloud tab
            DsCloudConfig = DB.ExecuteDataset("SELECT * FROM tsysCloudConfiguration");
            // Rows[0] and the bool cast require the HideCloudTab setting to come back as one
            // non-null bit.
            hideCloudTab = (bool)new ConfigController(new DAL.ConfigRepository()).GetConfig("HideCloudTab").Rows[0]["HideCloudTab"];

            // Non-agents keep only tabs whose hd column is "0". CopyToDataTable throws when no row
            // is left, so at least one such tab must exist. The result is then re-sorted by
            // Sortorder through a DataView copy.
            dsTabs = DB.ExecuteObject("web50getusertabs", true, DB.NewDBParameter("@pageID", User.Current().PageID));
            if (!User.Current().IsAgent())
                dsTabs = dsTabs.AsEnumerable().Where(cust => cust.Field<string>("hd") == "0").CopyToDataTable();

            var view = dsTabs.DefaultView; view.Sort = "Sortorder ASC"; dsTabs = view.ToTable();

            // Domain and device counts come from stored procedures, the rest from inline SQL, all
            // read through DB.GetDataFromCache under fixed cache keys.
            dsdomains = DB.GetDataFromCache(true, 30, "web50domaincount", "web50domaincount");
            dsdevices = DB.GetDataFromCache(true, 30, "web50assetoverview", "web50assetoverview");
            // Static groups count only assets with State 1; dynamic groups are listed by name
            // without counts.
            dsassetgroups = DB.GetDataFromCache(false, 30, "web50AssetGroups", @"SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, COUNT(tblAssetGroupLink.AssetID) AS Total
                                                            FROM tblAssetGroupLink 
                                                            INNER JOIN tblAssetGroups ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID 
                                                            LEFT OUTER JOIN tblAssetCustom ON tblAssetGroupLink.AssetID = tblAssetCustom.AssetID
                                                            WHERE (tblAssetCustom.State = 1) AND (tblAssetGroups.Dynamic <> 1)
                                                            GROUP BY tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup
                                                            ORDER BY tblAssetGroups.AssetGroup");

            dsassetgroupsDynamic = DB.GetDataFromCache(false, 60, "web50AssetGroupsDynamic", @"SELECT AssetGroupID, AssetGroup
                                                            FROM tblAssetGroups
                                                            WHERE (Dynamic = 1)
                                                            ORDER BY AssetGroup");
            // Locations count only assets with State 1 and a non-empty IP address, while states
            // are counted across all assets.
            dsiplocation = DB.GetDataFromCache(false, 30, "web50getiplocationtotal", @"SELECT        tsysIPLocations.IPLocation, tsysIPLocations.LocationID, COUNT(tblAssets.AssetID) AS Total
            FROM            tblAssets INNER JOIN
                                     tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN
                                     tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID
            WHERE        (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> '') AND (tblAssets.IPAddress IS NOT NULL)
            GROUP BY tsysIPLocations.IPLocation, tsysIPLocations.LocationID
            ORDER BY tsysIPLocations.IPLocation");
            dsstates = DB.GetDataFromCache(false, 30, "web60dsstates", @"SELECT COUNT(tblAssetCustom.AssetID) AS Total, tblState.State, tblState.Statename
                                            FROM tblState INNER JOIN tblAssetCustom ON tblState.State = tblAssetCustom.State
                                            GROUP BY tblState.State, tblState.Statename");
            
            // The brows flag makes the browser check run once per session. It warns only for IE
            // below version 8 whose user agent lacks Trident.
            if (User.Current().SessionObjects["brows"].ToString() == "")
            {
                User.Current().SessionObjects["brows"] = "1";
                if (context.Request.Browser.Browser == "IE" && context.Request.Browser.MajorVersion < 8 && !context.Request.UserAgent.Contains("Trident"))
                {
                    browsercheck = true;
                }
            }

            // The update check also runs once per session, and only when the last check is over
            // seven days old, or over one day old with UpdateCheck on. It then fetches the current
            // versions. Users with EditConfiguration see the update notice when UpdateCheck is on;
            // otherwise sendData is set.
            if (User.Current().SessionObjects["updatecheck"].ToString() == "")
            {
                User.Current().SessionObjects["updatecheck"] = "1";
                
                var updateTable = DB.ExecuteDataset("SELECT UpdateCheck FROM tsysconfig WHERE (LastUpdateCheck < getdate() - 7) OR (UpdateCheck = 1 AND LastUpdateCheck < getdate() - 1)", true);
                if (updateTable.Rows.Count > 0)
                {
                    General.GetCurrentVersion(out webversion, out serviceversions);

                    if (User.Current().IsInRole(Permission.EditConfiguration) && (bool)updateTable.Rows[0]["updatecheck"])
                    {
                        updatecheck = true;
                    }
                    else
                    {
                        sendData = true;
                    }
                }
            }

            // Application["showrolechange"] must hold a bool.
            showrolechanges = (bool)context.Application["showrolechange"];
            // The count excludes Assettype 208 and is stored in the session, where
            // FeatureWarningQuerystring reads it. TryParse leaves 0 if the scalar text isn't a
            // number.
            int.TryParse(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208").ToString(), out assetCount);
            User.Current().SessionObjects["assetcount"] = assetCount;

            // Above the licence asset limit, the maxassets timestamp makes the dialog appear at
            // most once per session. Only licensed editions and EditConfiguration users see it:
            // "reached" while within the 10 percent margin, "exceeded" beyond it.
            if (licenseObj.AboveAssetLimit(assetCount) && User.Current().SessionObjects["maxassets"].ToString() == "")
            {
                User.Current().SessionObjects["maxassets"] = DateTime.Now;
                Page page = (Page)HttpContext.Current.Handler;
                if (licenseObj.Edition != LicenseType.Unlicensed && User.Current().IsInRole(Permission.EditConfiguration))
                {
                    page.ClientScript.RegisterStartupScript(page.GetType(), "script",
                        nagbar(!licenseObj.Above10PercentOfAssetLimitMargin(assetCount)), true);
                }
            }

            // The report list is shared across all users through the ASP.NET cache, with a fixed
            // five-minute expiry.
            if (HttpContext.Current.Cache["dsreports"] == null)
            {
                dsreports = DB.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports order by reporttitle asc", true);
                HttpContext.Current.Cache.Insert("dsreports", dsreports, null, DateTime.Now.AddMinutes(5), Cache.NoSlidingExpiration);
            }
            else
            {
                dsreports = HttpContext.Current.Cache["dsreports"] as DataTable;
            }

            // When the device table loaded, its row count is passed to Tracker.SetValue under a
            // fixed key.
            scanServers = DB.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");
            if (dsdevices != null) Tracker.SetValue("Inno Setup CodeFile: AS", dsdevices.Rows.Count.ToString(CultureInfo.InvariantCulture));

            // The KB tab shows when the knowledge base is enabled and is either open to everyone
            // or the user is an agent. Application["hdsetup"] must hold at least one row.
            var hdsetup = ((DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0];
            if ((bool)hdsetup["kbenabled"])
            {
                if ((!(bool)hdsetup["kbagentonly"]) || User.Current().IsAgent())
                {
                    kbenabled = true;
                }
            }

            banner = (string)context.Application["showbanner"];

            // The viewed tickets are copied under the user's lock into a new OrderedDictionary, so
            // the page gets a snapshot that later views don't change. Key i is paired with the
            // value at index i, which keeps the viewing order.
            lasttickets = new OrderedDictionary();
            lock (User.Current().Lock_viewedtickets)
            {
                var viewedtickets = User.Current().Viewedtickets;
                object[] keys = new object[viewedtickets.Keys.Count];
                viewedtickets.Keys.CopyTo(keys, 0);
                for (int i = 0; i < viewedtickets.Keys.Count; i++)
                {
                    lasttickets.Add(keys[i], viewedtickets[i]);
                }
            }

            // The eight scanning-menu totals are rebuilt together under a shared cache lock, so
            // only one request recomputes them, and are then cached for five minutes. Slot [0]
            // counts assets seen in the last 7 days and [1] those seen in the last 24 hours, both
            // skipping Assettype 66. Slots [2] to [7] are row counts of six stored procedures, in
            // order.
            reportamounts = new int[8];
            lock (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.ScanningMenuReports_lock)])
            {
                if (HttpRuntime.Cache["scanningmenureports"] == null)
                {
                    reportamounts[0] = int.Parse(DB.ExecuteScalar(@"SELECT COUNT(tblAssets.AssetID) FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID 
                                                                    WHERE (tblAssets.Lastseen > DATEADD(day, -7, GETDATE())) AND (tblAssets.Assettype <> 66)", true)
                                        .ToString());
                    reportamounts[1] = int.Parse(DB.ExecuteScalar(@"SELECT COUNT(tblAssets.AssetID) FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID 
                                                            WHERE (tblAssets.Lastseen > DATEADD(hour, -24, GETDATE())) AND (tblAssets.Assettype <> 66)", true)
                                        .ToString());
                    string dummy;
                    reportamounts[2] = DB.ExecuteObject("web50neverscannedos", out dummy, true).Rows.Count;
                    reportamounts[3] = DB.ExecuteObject("web50dnserrors", out dummy, true).Rows.Count;
                    reportamounts[4] = DB.ExecuteObject("web50accessdeniederrors", out dummy, true).Rows.Count;
                    reportamounts[5] = DB.ExecuteObject("web50offlineorfirewalled", out dummy, true).Rows.Count;
                    reportamounts[6] = DB.ExecuteObject("web50otherscanningerrors", out dummy, true).Rows.Count;
                    reportamounts[7] = DB.ExecuteObject("web50nolocation", out dummy, true).Rows.Count;
                    HttpRuntime.Cache.Insert("scanningmenureports", reportamounts, null, DateTime.Now.AddMinutes(5), Cache.NoSlidingExpiration);
                }
                else
                {
                    reportamounts = HttpRuntime.Cache["scanningmenureports"] as int[];
                }
            }
            
            hdshortcuts = HDShortcutController.GetClonedCachedShortcuts();

            // hdSettings is the same Application hdsetup table the KB check reads.
            hdSettings = (DataTable)context.Application["hdsetup"];

            // Only agents and EditConfiguration users get the helpdesk cache, refreshed with the
            // index-building flag, scan servers and mail server errors from Application state.
            // Missing entries default to false or to empty lists, and for everyone else hdcache
            // stays as passed in.
            if (User.Current().IsAgent() || User.Current().IsInRole(Permission.EditConfiguration))
            {
                hdcache = User.Current().Cache;
                hdcache.BuildingIndex = (bool)(context.Application["BuildingIndex"] ?? false);


                hdcache.ScanServers = new ConcurrentBag<string[]>((List<string[]>)context.Application["scanserverlist"] ?? new List<string[]>());
                hdcache.SetMailservers((List<string[]>)(context.Application["mailservererrors"] ?? new List<string[]>()));
            }

            // The 95 percent licence warning goes to EditConfiguration users as long as the
            // session has no Above95PercentOfAssetLimitShown entry.
            if (User.Current().IsInRole(Permission.EditConfiguration) && context.Session["Above95PercentOfAssetLimitShown"] == null && license.Above95PercentOfAssetLimit(assetCount))
            {
                showLicenseWarning = true;
            }

            featureWarningQuerystring = FeatureWarningQuerystring(license);

            // Office 365 organizations and Exchange servers are loaded from their controllers on
            // every call, with no caching here.
            office365Organizations = Office365OrganizationController.GetAllOrganizations();
            exchangeServers = ExchangeServerController.GetAllServers();
        }

        /// <summary>The licence data (order, e-mail, edition, asset limit and count) the vendor's links are given.</summary>
        public static string FeatureWarningQuerystring(License license)
        {
            // Joins pid, email, licensetype, assetlimit and assetcount into a query string, then
            // Base64-encodes its UTF-8 bytes. The asset count is taken from the session value that
            // Init stores.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes("pid=" + license.OrderReference + "&email=" + license.Orderedby + "&licensetype=" + license.Edition + "&assetlimit=" + license.Assets + "&assetcount=" + User.Current().SessionObjects["assetcount"]));
        }

        /// <summary>
        /// Returns a startup script that appends a modal jQuery UI dialog about the asset limit,
        /// with an upgrade link carrying the HTML-encoded licence query string. Escape doesn't
        /// close it; Ok closes the dialog and removes its markup.
        /// </summary>
        private static string nagbar(bool moreThan10)
        {
            License license = (License)CacheController.GetFromCache(CacheItem.License);
            var bytes = FeatureWarningQuerystring(license);

            System.Text.StringBuilder script = new System.Text.StringBuilder();
            // moreThan10 chooses the wording: true puts "reached" into the text, link and title,
            // and false puts "exceeded".
            script.Append(" $('body').append(\"<div id='DialogLoader2'><img src='" + General.PathPrefix() + "images/Error24.png' style='float:left; margin-right: 10px; margin-top: 13px;' /><div style='float:left; margin-top: 10px;' id='dialog2text'><strong>License Error</strong> | You've " + (moreThan10 ? "reached" : "exceeded") + " your asset limit.<br/>To continue scanning, please <a href='https://vendor.example/upgradelicense/limit" + (moreThan10 ? "reached" : "exceeded") + "?data=" + HttpUtility.HtmlEncode(bytes) + "' style='color: #ff0000;' target='_blank'><b>Upgrade Your License</b></a>.</div></div>\");" + Environment.NewLine);
            script.Append(" window.dialogD = $(\"#DialogLoader2\").dialog({");
            script.Append("  maxHeight: $(window).height(),");//to make sure dialog can never exceed the height of the browser.
            script.Append(" modal: \"true\",autoOpen: true,");
            script.Append("  width: \"auto\", closeOnEscape: false,");
            script.Append("  title: \"Assets Limit " + (moreThan10 ? "Reached" : "Exceeded") + "\",");
            script.Append("  resizable: false,");
            script.Append("   buttons: { \"Ok\": function () { $(this).dialog(\"close\"); $(\"#DialogLoader2\").remove(); }},");
            script.Append("  open: function (event, ui) {");
            script.Append("      if ($.browser.msie && $.browser.version <= 7) {");
            script.Append("          $(\"#DialogLoader2\").dialog('option', 'width', 740);"); //We force the dialog to half of the page width only for ie7 and below because it doesn't understand max-width/min-width
            script.Append("         $(\"#DialogLoader2\").dialog(\"widget\").position({");
            script.Append("         my: 'center',");
            script.Append("          at: 'center',");
            script.Append("        of: $(window)");
            script.Append("    });");
            script.Append("}}});");
            return script.ToString();
        }

        /// <summary>
        /// Remove all duplicate rows from datatable
        /// </summary>
        /// <param name="dTable">DataTable</param>
        /// <param name="colName">Key column</param>
        /// <returns>Table without duplicate rows</returns>
        private static DataTable RemoveDuplicateRows(DataTable dTable, string colName)
        {
            // Keeps the first row for each colName value and removes later rows in place, so the
            // table passed in is changed and returned. Duplicates are collected first because
            // removing rows during the foreach would break the enumeration.
            Hashtable hTable = new Hashtable();
            ArrayList duplicateList = new ArrayList();

            foreach (DataRow drow in dTable.Rows)
            {
                if (hTable.Contains(drow[colName]))
                    duplicateList.Add(drow);
                else
                    hTable.Add(drow[colName], string.Empty);
            }

            foreach (DataRow dRow in duplicateList)
                dTable.Rows.Remove(dRow);

            return dTable;
        }
    }
}
