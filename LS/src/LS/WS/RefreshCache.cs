using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using LS.Models.ViewModels;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.WS
{
    /// <summary>
    /// Code for helpdesk/RefreshCache.aspx, the heartbeat every console page's script asks each minute (main.master.js,
    /// Client.master.js): the session user's helpdesk cache refreshed (what is new since the last refresh), the ticket
    /// count of each of the user's filter tabs, and the top bar's server state (scan servers, licence asset limit,
    /// cloud configurations, index building). The first request starts the console's background loops
    /// (HelpdeskActions.RefreshCacheData, RefreshData) on their own threads with that request's HttpContext.
    /// </summary>
    public static class RefreshCache
    {
        private static readonly object startLock = new object();
        private static Thread refreshCacheThread;

        /// <summary>The heartbeat's JSON: the members the master scripts read.</summary>
        public static string Load()
        {
            HttpContext context = HttpContext.Current;
            StartRefreshCacheData(context);

            WebUser user = User.Current();
            JsHelpdeskCache hdcache = user.Cache.RefreshCache(context.Session.SessionID, false);
            hdcache.BuildingIndex = (bool)(context.Application["BuildingIndex"] ?? false);
            hdcache.SetMailservers((List<string[]>)(context.Application["mailservererrors"] ?? new List<string[]>()));
            hdcache.TabTicketCount = user.IsAgent() ? TabTicketCount(user) : new Dictionary<string, int>();
            // The scan servers' notifications, the licence, the asset count and the cloud configurations as the top bar's
            // notification menu reads them (it also sets hdcache.ScanServers/ScanServerNotifications).
            MenuNotificationsViewModel menu = MenuNotifications.Load();
            context.Response.ContentType = "application/json";
            return JsonConvert.SerializeObject(new
            {
                hdcache.Notifications,
                hdcache.Unassigned,
                hdcache.EventReminders,
                hdcache.TabTicketCount,
                hdcache.ScanServerNotifications,
                menu.AssetCount,
                // No licence cached yet (the loop's first pass caches it): nothing is above its limit.
                AboveAssetLimit = menu.License != null && menu.License.AboveAssetLimit(menu.AssetCount),
                Above10PercentOfAssetLimitMargin = menu.License != null && menu.License.Above10PercentOfAssetLimitMargin(menu.AssetCount),
                menu.DsCloudConfig,
                hdcache.BuildingIndex
            });
        }

        /// <summary>The tickets each of the user's filter tabs holds (tab id -> count), counted by the ticket grid's own
        /// query (HelpdeskActions.AllTickets: "count,unanswered" in Emsg); a tab whose count fails is left out.</summary>
        private static Dictionary<string, int> TabTicketCount(WebUser user)
        {
            List<int> tabIds;
            lock (user.TabsLock)
                tabIds = user.Tabs.Keys.ToList();
            var counts = new Dictionary<string, int>();
            foreach (int tabId in tabIds)
            {
                JsReturnObject result = HelpdeskActions.AllTickets(user, tabId);
                if (!result.Error && int.TryParse(result.Emsg.Split(',')[0], out int count))
                    counts[tabId.ToString()] = count;
            }
            return counts;
        }

        /// <summary>Starts HelpdeskActions.RefreshCacheData and RefreshData once per application, each on a background thread
        /// given this request's HttpContext (the loops' methods read HttpContext.Current).</summary>
        private static void StartRefreshCacheData(HttpContext context)
        {
            lock (startLock)
            {
                if (refreshCacheThread != null)
                    return;
                refreshCacheThread = new Thread(HelpdeskActions.RefreshCacheData) { IsBackground = true, Name = "RefreshCacheData" };
                refreshCacheThread.Start(context);
                // The second loop, the search indexes of tickets and knowledge base articles, takes the context the same way.
                new Thread(HelpdeskActions.RefreshData) { IsBackground = true, Name = "RefreshData" }.Start(context);
            }
        }
    }
}
