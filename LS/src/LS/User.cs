/*
 * Keeps one WebUser per ASP.NET session, stored both in session state and in a cached dictionary
 * keyed by session ID that every method locks before use. Create registers a new WebUser. Current
 * returns the cached one; if the entry is gone it reruns session start for an authenticated user,
 * and otherwise it saves the return URL and throws LoggedOutException.
 */
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using LS.WS;

namespace LS
{
    public class User
    {
        public static WebUser Current()
        {
            if (HttpContext.Current.Session == null ||
                HttpContext.Current.Session["Webuser"] == null ||
                !IsCached(HttpContext.Current.Session.SessionID))
            {
                if (HttpContext.Current.User.Identity.IsAuthenticated)
                {
                    // Session start must leave an entry for this session ID, or the dictionary
                    // indexer below throws KeyNotFoundException.
                    Global.ContinueSessionStart(null, null, null);
                }
                else
                {
                    if (HttpContext.Current.Session != null)
                        HelpdeskActions.SetLoginReturn(HttpContext.Current.Request.Url.AbsoluteUri);
                    throw new LoggedOutException("You have been logged out.");
                }
            }
            var cachedUsers = (System.Collections.Generic.Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers);
            lock (cachedUsers) return cachedUsers[HttpContext.Current.Session.SessionID];
        }

        public static void Create()
        {
            // A repeat call keeps the existing WebUser and its cache entry.
            if (HttpContext.Current.Session["Webuser"] != null) return;
            var webUser = new WebUser();
            HttpContext.Current.Session["Webuser"] = webUser;
            var webUsers = (System.Collections.Generic.Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers);
            lock (webUsers) webUsers[HttpContext.Current.Session.SessionID] = webUser;
        }

        private static bool IsCached(string sessionId)
        {
            var webUsers = (System.Collections.Generic.Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers);
            lock (webUsers) return webUsers.ContainsKey(sessionId);
        }
    }
}
