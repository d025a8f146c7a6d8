using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using LS;
using LS.Controllers;
using LS.Enums;

namespace ASP
{
    /// <summary>
    /// The site's application class (Global.asax). The precompiled pages cast
    /// Context.ApplicationInstance to it; the start script registers it in bin/App_global_asax.compiled.
    /// It fills the application state and cache entries that the pages and LS read but nothing else sets.
    /// </summary>
    public class global_asax : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            ConnectionStringSettings db = ConfigurationManager.ConnectionStrings["ralvorix"];
            bool isSqlServer = !(db.ProviderName ?? "").StartsWith("System.Data.SqlServerCe", StringComparison.OrdinalIgnoreCase);
            string version = typeof(global_asax).Assembly.GetName().Version.ToString();

            Application["connectionstring"] = db.ConnectionString;
            Application["IsSqlServer"] = isSqlServer;
            Application["webversion"] = version;
            Application["banner"] = "";
            Application["showbanner"] = "";
            // The queries of tsysDBObjects that DB.ExecuteObject has read, by lower-cased name (the requests add to it).
            Application["DBObjects"] = Hashtable.Synchronized(new Hashtable());
            CacheController.SetCacheItem(CacheItem.ConnectionString, db.ConnectionString);
            CacheController.SetCacheItem(CacheItem.IsSqlServer, isSqlServer);
            CacheController.SetCacheItem(CacheItem.WebVersion, version);
            CacheController.SetCacheItem(CacheItem.WebUsers, new Dictionary<string, WebUser>());
            // The page each signed-out session asked for, by session id (SetLoginReturn), which the sign-in returns to.
            CacheController.SetCacheItem(CacheItem.LoginReturn, new Dictionary<string, string>());
            // Lock objects that the code takes with lock(GetFromCache(..._lock)) and lock(Application["lock_..."]).
            foreach (CacheItem item in Enum.GetValues(typeof(CacheItem)))
                if (item.ToString().EndsWith("_lock")) CacheController.SetCacheItem(item, new object());
            foreach (string name in new[] { "userpictures", "hduserpictures", "metropictures", "ticketmozaiek", "ticketSLAfinals", "ticketAssets", "ticketNotes", "ticketCCusers", "ClearIndexRecord" })
                Application["lock_" + name] = new object();
            // The thumbnails' picture caches (ThumbImage, Thumbnail.aspx), by user or asset and size.
            foreach (string name in new[] { "userpictures", "hduserpictures", "metropictures", "assetpictures" })
                Application[name] = new System.Collections.Hashtable();
            // The helpdesk: the signed-in users as the agents online (runningSessions), and the per-ticket caches its
            // grid and pages fill on demand.
            Application["runningSessions"] = CacheController.GetFromCache(CacheItem.WebUsers);
            Application["ticketAssets"] = new Dictionary<int, List<string[]>>();
            Application["ticketCCusers"] = new Dictionary<int, List<LS.Models.Client>>();
            Application["ticketNotes"] = new Dictionary<int, Dictionary<int, int>>();
            Application["ticketSLAfinals"] = new Dictionary<int, string[]>();
            Application["ticketmozaiek"] = new Dictionary<int, string[]>();
            // The tickets' search index is not in memory yet (HelpdeskActions.RefreshData builds it; TicketSearch reads it).
            Application["HdLuceneRamReady"] = 0;
            CacheController.SetCacheItem(CacheItem.TicketCustomField, new System.Runtime.Caching.MemoryCache("TicketCustomField"));

            // Settings kept in the database: without it they stay unset and the failure is logged.
            try
            {
                Application["CredentialEncryption"] = new CredentialEncryption();
                Application["hdsetup"] = DB.ExecuteDataset("SELECT * FROM htblsetup");
                Application["hdlook"] = DB.ExecuteDataset("SELECT * FROM htbllook");
                Application["showrolechange"] = (bool)DB.ExecuteScalar("SELECT showrolechanges FROM tsysconfig");
                // The count of default-language changes, which the main master passes to ralvorix.js.aspx (TranslationController raises it).
                Application["LanguageUpdate"] = Utils.FixDbNull<int>(DB.ExecuteDataset("SELECT LanguageUpdate FROM TsysConfig").Rows[0][0]);
                // The cached tables that the pages read with GetFromCache and nothing fills on demand (the licence of the key
                // in tsysconfig, the web roles the sign-in maps the user to, the helpdesk's lists, ...): every item FillCache
                // knows; each that fails is logged and left empty.
                CacheController.FillCache(((CacheItem[])Enum.GetValues(typeof(CacheItem))).ToList());
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "Application_Start");
            }
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            // The main master offers the deprecated-browser notice until GlobalActions marks it shown for the session.
            Session["browserdeprecationshown"] = false;
            // ASP.NET stores a new session that a page with read-only session state (ViewPage) starts, as the application
            // handles Session_Start; Mono's session module stores none from such a page: there the new session is made writable.
            object container = Session.IsReadOnly ? typeof(HttpSessionState).GetField("container", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(Session) : null;
            if (container is HttpSessionStateContainer)
                typeof(HttpSessionStateContainer).GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(container, false);
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            // The console's error log (App_Data/web_errorlog.txt); customErrors then shows 500.aspx.
            ErrorLogging.LogToFile(Server.GetLastError().GetBaseException());
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // The web server's name, which MainMaster and FirstRun compare with "iis server".
            if (CacheController.GetFromCache(CacheItem.IISVersion) == null)
                CacheController.SetCacheItem(CacheItem.IISVersion, Request.ServerVariables["SERVER_SOFTWARE"] ?? "");
        }
    }
}
