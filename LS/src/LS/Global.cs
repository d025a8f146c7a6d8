using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using LS.Controllers;
using LS.Enums;

namespace LS
{
    /// <summary>Session start and end of the console: ties the session to its WebUser in the session and in the WebUsers cache.</summary>
    public static class Global
    {
        /// <summary>
        /// Makes the session's user: the Windows-authenticated one when no name is given, else
        /// the one signing in with the login form (or the built-in admin).
        /// </summary>
        public static void ContinueSessionStart(string userdomain, string username, string pass)
        {
            HttpContext context = HttpContext.Current;
            WebUser webUser = userdomain == null && username == null ? new WebUser() : new WebUser(userdomain, username, pass);
            context.Session["Webuser"] = webUser;
            var webUsers = (Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers);
            lock (webUsers) webUsers[context.Session.SessionID] = webUser;
            // The knowledge base categories the user may read (Session["kbcategories"]), which the helpdesk start page and
            // the knowledge base pages read.
            CF.KnowledgebaseActions.SetKBAccess();
        }

        /// <summary>Forgets the session's user; loggedOut is false when the session ended without an explicit log-out.</summary>
        public static void Session_End(object sender, EventArgs e, HttpSessionState session, HttpApplicationState application, bool loggedOut)
        {
            var webUsers = CacheController.GetFromCache(CacheItem.WebUsers) as Dictionary<string, WebUser>;
            if (webUsers != null) lock (webUsers) webUsers.Remove(session.SessionID);
        }
    }
}
