/*
 * Builds the navigation bar's view model for the current web user: its tab list, asset, location,
 * state, report and change lists, scanning counts, recently viewed tickets, the knowledge base
 * flag, and Office 365 and Exchange entries. Load fills the model in one pass and calls
 * ScanningReportAmounts for the scanning counts. Most tables come through DB.GetDataFromCache or
 * HttpRuntime.Cache, so calls within the expiry window reuse shared data instead of querying
 * again. It also reads the user's viewed-ticket collection under that user's lock and the
 * application-wide "hdsetup" table.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Caching;
using LS.Controllers;
using LS.Controllers.Exchange;
using LS.Controllers.Office365;
using LS.Enums;
using LS.Models.ViewModels;

namespace LS.WS
{
    /// <summary>Code for MainMaster/NavBar.aspx: the menu data, read the way the main master reads it.</summary>
    public static class NavBar
    {
        public static NavBarViewModel Load()
        {
            var model = new NavBarViewModel();
            WebUser user = User.Current();

            // Tabs are fetched for the user's page ID.
            model.DsTabs = DB.ExecuteObject("web50getusertabs", true, DB.NewDBParameter("@pageID", user.PageID));
            // Non-agents keep only rows whose "hd" column is the string "0". CopyToDataTable
            // throws if no row passes, so at least one such tab must exist for these users.
            if (!user.IsAgent())
                model.DsTabs = model.DsTabs.AsEnumerable().Where(tab => tab.Field<string>("hd") == "0").CopyToDataTable();
            // Setting Sort only orders the view, not the table; ToTable then copies the rows out
            // in Sortorder order into a new table.
            DataView tabs = model.DsTabs.DefaultView;
            tabs.Sort = "Sortorder ASC";
            model.DsTabs = tabs.ToTable();

            // The first argument is true where the last argument is a name and false where it is
            // SQL text.
            model.Dsdomains = DB.GetDataFromCache(true, 30, "web50domaincount", "web50domaincount");
            model.Dsdevices = DB.GetDataFromCache(true, 30, "web50assetoverview", "web50assetoverview");
            // Counts only assets with State 1, per non-dynamic group; groups with no such asset
            // produce no row.
            model.Dsassetgroups = DB.GetDataFromCache(false, 30, "web50AssetGroups", @"SELECT tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup, COUNT(tblAssetGroupLink.AssetID) AS Total
                                                            FROM tblAssetGroupLink 
                                                            INNER JOIN tblAssetGroups ON tblAssetGroupLink.AssetGroupID = tblAssetGroups.AssetGroupID 
                                                            LEFT OUTER JOIN tblAssetCustom ON tblAssetGroupLink.AssetID = tblAssetCustom.AssetID
                                                            WHERE (tblAssetCustom.State = 1) AND (tblAssetGroups.Dynamic <> 1)
                                                            GROUP BY tblAssetGroups.AssetGroupID, tblAssetGroups.AssetGroup
                                                            ORDER BY tblAssetGroups.AssetGroup");
            // Dynamic groups are listed without counts and use 60 rather than 30.
            model.DsassetgroupsDynamic = DB.GetDataFromCache(false, 60, "web50AssetGroupsDynamic", @"SELECT AssetGroupID, AssetGroup
                                                            FROM tblAssetGroups
                                                            WHERE (Dynamic = 1)
                                                            ORDER BY AssetGroup");
            // Counts assets with State 1 and a non-empty IP address per IP location.
            model.Dsiplocation = DB.GetDataFromCache(false, 30, "web50getiplocationtotal", @"SELECT        tsysIPLocations.IPLocation, tsysIPLocations.LocationID, COUNT(tblAssets.AssetID) AS Total
            FROM            tblAssets INNER JOIN
                                     tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN
                                     tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID
            WHERE        (tblAssetCustom.State = 1) AND (tblAssets.IPAddress <> '') AND (tblAssets.IPAddress IS NOT NULL)
            GROUP BY tsysIPLocations.IPLocation, tsysIPLocations.LocationID
            ORDER BY tsysIPLocations.IPLocation");
            // Counts assets in every state; a state with no assets is left out by the inner join.
            model.DsStates = DB.GetDataFromCache(false, 30, "web60dsstates", @"SELECT COUNT(tblAssetCustom.AssetID) AS Total, tblState.State, tblState.Statename
                                            FROM tblState INNER JOIN tblAssetCustom ON tblState.State = tblAssetCustom.State
                                            GROUP BY tblState.State, tblState.Statename");

            // The report list is cached under "dsreports" and, on a miss, read and stored with a
            // 5-minute absolute expiry.
            model.Dsreports = HttpRuntime.Cache["dsreports"] as DataTable;
            if (model.Dsreports == null)
            {
                model.Dsreports = DB.ExecuteDataset("SELECT Reporttitle,Reportquery,Total FROM tsysreports order by reporttitle asc", true);
                HttpRuntime.Cache.Insert("dsreports", model.Dsreports, null, DateTime.Now.AddMinutes(5), Cache.NoSlidingExpiration);
            }
            // Change tables are read on every call, with no caching.
            model.Dschanges = DB.ExecuteDataset("SELECT * FROM tsyshisttables ORDER BY Display", true);
            model.ScanServers = DB.GetDataFromCache(false, 30, "web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");
            model.Reportamounts = ScanningReportAmounts();

            model.LastTickets = new OrderedDictionary();
            // Holding the user's lock, the keys are copied first, then each key is paired with the
            // value at the same index, so LastTickets keeps the order of Viewedtickets.
            lock (user.Lock_viewedtickets)
            {
                object[] keys = new object[user.Viewedtickets.Keys.Count];
                user.Viewedtickets.Keys.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                    model.LastTickets.Add(keys[i], user.Viewedtickets[i]);
            }

            // Requires the application's "hdsetup" table to be loaded with at least one row.
            DataRow hdsetup = ((DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0];
            // Example: with kbenabled true and kbagentonly true, an agent gets true and a
            // non-agent false; with kbenabled false the result is false for everyone.
            model.IsKbEnabled = (bool)hdsetup["kbenabled"] && (!(bool)hdsetup["kbagentonly"] || user.IsAgent());

            model.Office365Organizations = Office365OrganizationController.GetAllOrganizations();
            model.ExchangeServers = ExchangeServerController.GetAllServers();
            return model;
        }

        /// <summary>The scanning menu's report counts, kept 5 minutes in the cache (the cache key the main master uses).</summary>
        private static int[] ScanningReportAmounts()
        {
            // The lock object must already be in the cache under this key, since lock on null
            // throws. The lock makes one request rebuild the counts while others wait and then
            // find them cached.
            lock (HttpRuntime.Cache[CacheItemMethods.GetDescription(CacheItem.ScanningMenuReports_lock)])
            {
                // The cached array itself is returned, so every caller shares the same instance.
                if (HttpRuntime.Cache["scanningmenureports"] is int[] cached)
                    return cached;
                // Slots 0 and 1 count assets last seen within 7 days and within 24 hours,
                // excluding Assettype 66; slots 2 to 7 are row counts of the named queries.
                var amounts = new int[8];
                amounts[0] = int.Parse(DB.ExecuteScalar(@"SELECT COUNT(tblAssets.AssetID) FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID 
                                                                    WHERE (tblAssets.Lastseen > DATEADD(day, -7, GETDATE())) AND (tblAssets.Assettype <> 66)", true).ToString());
                amounts[1] = int.Parse(DB.ExecuteScalar(@"SELECT COUNT(tblAssets.AssetID) FROM tblAssets INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID 
                                                            WHERE (tblAssets.Lastseen > DATEADD(hour, -24, GETDATE())) AND (tblAssets.Assettype <> 66)", true).ToString());
                // The out value is not used.
                string dummy;
                amounts[2] = DB.ExecuteObject("web50neverscannedos", out dummy, true).Rows.Count;
                amounts[3] = DB.ExecuteObject("web50dnserrors", out dummy, true).Rows.Count;
                amounts[4] = DB.ExecuteObject("web50accessdeniederrors", out dummy, true).Rows.Count;
                amounts[5] = DB.ExecuteObject("web50offlineorfirewalled", out dummy, true).Rows.Count;
                amounts[6] = DB.ExecuteObject("web50otherscanningerrors", out dummy, true).Rows.Count;
                amounts[7] = DB.ExecuteObject("web50nolocation", out dummy, true).Rows.Count;
                // Inserted while the lock is still held, so waiting requests hit the cache check
                // above.
                HttpRuntime.Cache.Insert("scanningmenureports", amounts, null, DateTime.Now.AddMinutes(5), Cache.NoSlidingExpiration);
                return amounts;
            }
        }
    }
}
