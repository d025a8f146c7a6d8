/*
 * Drives the login page. Load runs on every request: it prepares the shared picture tables, skips
 * the form for first-run, built-in admin or already authenticated visits, and fills the ref values
 * the page renders, such as the remembered user from the custauth cookie. LoginBtnClick splits the
 * typed name into domain and user, resolves an empty or "." domain, checks the credentials with
 * CheckNTUser and logs each attempt. Both hand a successful login to Continue, which starts the
 * session, rewrites the cookie and redirects either to a stored return URL or to a default page
 * chosen by permission.
 */
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.WS.Exclude;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security.Principal;
using System.Web;
using System.Web.UI.WebControls;

namespace LS.WS
{
    /// <summary>
    /// Code for Login.aspx
    /// </summary>
    public partial class Login
    {
        /// <summary>
        /// When login.aspx loads
        /// </summary>
        /// <param name="sender">Login.aspx</param>
        /// <param name="e">EventArgs</param>
        /// <param name="adminlogin">Admin login allowed</param>
        /// <param name="customlayout">Custom layout settings</param>
        /// <param name="previouslogin">Username and domain of last login</param>
        /// <param name="thisdomain">Current domain of this computer</param>
        /// <param name="indomain">Admin is in a domain</param>
        /// <param name="hostname">technical name of this computer</param>
        /// <param name="oldwebbrowser">Outdated IE version</param>
        public static void Load(object sender, EventArgs e, ref bool adminlogin, ref DataRow customlayout, ref string[] previouslogin, ref string thisdomain, ref bool indomain, ref string hostname, ref bool oldwebbrowser)
        {
            // While the first-run flag in tsysconfig is set, every visit is signed in as the
            // built-in admin without a password prompt. Rows[0] requires tsysconfig to hold at
            // least one row.
            if ((bool)DB.ExecuteDataset("SELECT Firstrun FROM tsysconfig", true).Rows[0][0])
            {
                Continue(sender, e, "admin", "admin", "admin");
            }

            HttpContext context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            // Each Application picture table is created lazily under its own lock object, which
            // must already be stored in Application, because lock throws on null. Checking and
            // creating inside the lock keeps two first requests from replacing a table that
            // another request already filled.
            object applock = context.Application["lock_userpictures"];
            lock (applock)
            {
                if (context.Application["userpictures"] == null)
                {
                    context.Application["userpictures"] = new Hashtable();
                }
            }
            applock = context.Application["lock_hduserpictures"];
            lock (applock)
            {
                if (context.Application["hduserpictures"] == null)
                {
                    context.Application["hduserpictures"] = new Hashtable();
                }
            }

            applock = context.Application["lock_metropictures"];
            lock (applock)
            {
                if (context.Application["metropictures"] == null)
                {
                    context.Application["metropictures"] = new Hashtable();
                }
            }

            // A user who is already authenticated never sees the form and is sent to Default.aspx.
            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                context.Response.Redirect(General.PathPrefix() + "Default.aspx");
            }

            // bool.Parse accepts only "True" or "False" text, so the stored adminlogin value must
            // be a non-null bit.
            adminlogin = bool.Parse(DB.ExecuteScalar("SELECT TOP 1 adminlogin FROM TsysConfig", true).ToString());

            // With admin login enabled, any request value admin=1, from the query string or a form
            // field, skips the form and signs in as the built-in admin.
            if (adminlogin && context.Request["admin"] != null && context.Request["admin"] == "1")
            {
                Continue(sender, e, "admin", "admin", "admin");
            }

            if (!page.IsPostBack)
            {
                // On a first GET, the remembered domain and user come from the custauth cookie
                // that Continue writes. A missing cookie is replaced by an empty one, so the reads
                // below yield null instead of failing.
                HttpCookie cookie = context.Request.Cookies["custauth"];
                cookie = cookie ?? new HttpCookie("custauth");
                // previouslogin holds [0] domain, [1] username, [2] display name and [3] user id.
                // Slots 2 and 3 stay null when htblusers has no match, and any failure in the
                // lookup is swallowed so the page still loads.
                previouslogin = new string[4];
                try
                {
                    previouslogin[0] = cookie.Values["userdomain"];
                    previouslogin[1] = cookie.Values["username"];
                    DataTable tbl = DB.ExecuteDataset("SELECT htblusers.userid, htblusers.name FROM htblusers" + 
                                                      @" WHERE htblusers.userdomain = @p1 AND htblusers.username = @p2", true, 
                                                      DB.NewDBParameter("@p1", previouslogin[0]), 
                                                      DB.NewDBParameter("@p2", previouslogin[1]));
                    if (tbl.Rows.Count > 0)
                    {
                        previouslogin[2] = tbl.Rows[0]["name"].ToString();
                        previouslogin[3] = tbl.Rows[0]["userid"].ToString();
                    }
                }
                catch { }

                // newSession is false once a request has already passed through here. Coming back
                // to the login page with such a session clears it and runs Global.Session_End; its
                // last argument is false only when the request carries lo=1.
                if (context.Session["newSession"] != null && !(bool)context.Session["newSession"])
                {
                    context.Session.RemoveAll();
                    Global.Session_End(sender, e, context.Session, context.Application, !(context.Request["lo"] != null &&
                                                                                          context.Request["lo"] == "1"));
                }
            }
                
            // Marking the session here is what lets the next GET of the login page recognise it as
            // a session to end.
            context.Session["newSession"] = false;
            indomain = NetUtil.IsInDomain();
            try
            {
                // thisdomain is the NetBIOS domain when the machine is joined to a domain, and the
                // machine name otherwise. If the domain lookup throws, thisdomain keeps the value
                // that was passed in.
                thisdomain = indomain ? NetUtil.GetMachineNetBiosDomain() : Environment.MachineName;
            }
            catch { }
        
            // Rows[0] requires TsysCustomLayout to hold at least one row.
            customlayout = DB.ExecuteDataset("SELECT * FROM TsysCustomLayout", true).Rows[0];
            hostname = Environment.MachineName;
            var mode = General.GetIEBrowserMode();
            // Only the IE 8 and IE 9 mode strings set oldwebbrowser; any other text, including
            // other IE versions, leaves it false.
            oldwebbrowser = mode.Contains("Internet Explorer 9") || mode.Contains("Internet Explorer 8");
        }

        /// <summary>
        /// Login button was clicked
        /// </summary>
        /// <param name="sender">Login.aspx</param>
        /// <param name="e">EventArgs</param>
        /// <param name="NameTextBox">Username textbox</param>
        /// <param name="CustomValidator1">Validation control</param>
        /// <param name="adminlogin">Admin login allowed</param>
        public static void LoginBtnClick(object sender, EventArgs e, TextBox NameTextBox, CustomValidator CustomValidator1, bool adminlogin)
        {
            //determine the actual username and domain
            string username, userdomain;

            var context = HttpContext.Current;
            var page = (System.Web.UI.Page)context.Handler;
            string clientAddress = HttpContext.Current.Request.UserHostAddress;
            // Text before the first backslash is the domain and the next piece is the user.
            // DOM\bob gives domain DOM and user bob, while plain bob gives an empty domain. With
            // extra backslashes only the first two pieces count, and only the user name is
            // trimmed.
            userdomain = (NameTextBox.Text.Split(new[] { '\\' }).Length == 1) ? "" : NameTextBox.Text.Split(new[] { '\\' })[0];
            username = ((NameTextBox.Text.Split(new[] { '\\' }).Length == 1) ? NameTextBox.Text.Split(new[] { '\\' })[0] : NameTextBox.Text.Split(new[] { '\\' })[1]).Trim();

            //local admin login
            if ((userdomain == "." || userdomain == "") && username == "admin" && adminlogin)
            {
                // The built-in admin is accepted by name alone, with no password check, whenever
                // admin login is enabled and the domain is empty or ".". The attempt is logged
                // first.
                Controllers.LoggingController.InsertLogin(true, clientAddress, "Built-in admin");
                Continue(sender, e, "admin", "admin", "admin");
            }

            // page.IsValid reflects the page's validators, so the credential check runs only after
            // they pass.
            if (page.IsValid)
            {
                //if there is no domain chosen
                if (userdomain == "")
                {
                    //take the admin domain
                    if (NetUtil.IsInDomain())
                    {
                        // An empty domain falls back to the machine's NetBIOS domain, or to "." in
                        // a workgroup. The next step turns "." into the machine name, so the
                        // account is checked as a local one.
                        userdomain = NetUtil.GetMachineNetBiosDomain();
                    }
                    else
                    {
                        //in a workgroup ?
                        userdomain = ".";
                    }
                }

                if (userdomain == ".")
                {
                    userdomain = Environment.MachineName;
                }

                // The password is read straight from the request field PasswordTextBox, and the
                // domain is passed twice. Emsg must carry a numeric code, or int.Parse throws.
                JsReturnObject result = CheckNTUser.Check(username, context.Request["PasswordTextBox"], userdomain, userdomain);
                int error = int.Parse(result.Emsg);

                //no error or domain account locked out
                if (error == 0 || error == 1 || error == 2 || error == 4)
                {
                    // For a UPN such as bob@corp, row 1 of AddedRows is read as [domain,
                    // username]. It replaces the typed values when that name contains no @.
                    if (NameTextBox.Text.Contains("@") && !result.AddedRows[1][1].Contains("@"))
                    {
                        username = result.AddedRows[1][1];
                        userdomain = result.AddedRows[1][0];
                    }

                    // A name that still holds @ could not be mapped to an account, so validation
                    // fails with a message instead of signing in.
                    if (username.Contains("@"))
                    {
                        CustomValidator1.IsValid = false;
                        context.Session["loginerror"] = "Unable to match UPN to username.";
                    }
                    else
                    {
                        Controllers.LoggingController.InsertLogin(true, clientAddress, userdomain + "\\" + username);
                        Continue(sender, e, userdomain, username, context.Request["PasswordTextBox"]);
                        context.Session["loginerror"] = "";
                    }
                    
                }
                else
                {
                    CustomValidator1.IsValid = false;
                    // On any other code, the first cell of AddedRows becomes the error message
                    // shown to the user.
                    context.Session["loginerror"] = result.AddedRows[0][0];
                }

                // Each checked attempt is logged, counted as a success only when loginerror is
                // empty.
                Controllers.LoggingController.InsertLogin((string)context.Session["loginerror"] == "", clientAddress, userdomain + "\\" + username);
            }

            // A message longer than two characters that doesn't end in ., ? or ! gets a full stop,
            // so "Access denied" is shown as "Access denied.".
            if (context.Session["loginerror"] != null && ((string)context.Session["loginerror"]).Length > 2 && ((string)context.Session["loginerror"])[((string)context.Session["loginerror"]).Length - 1] != '.' && 
                ((string)context.Session["loginerror"])[((string)context.Session["loginerror"]).Length - 1] != '?' && ((string)context.Session["loginerror"])[((string)context.Session["loginerror"]).Length - 1] != '!')
            {
                context.Session["loginerror"] = ((string)context.Session["loginerror"]) + '.';
            }
        }

        /// <summary>
        /// Completes a login for the given account. Global.ContinueSessionStart receives the plain
        /// password, then the user is remembered in a cookie and redirected.
        /// </summary>
        private static void Continue(object sender, EventArgs e, string userdomain, string username, string pass)
        {
            HttpContext context = HttpContext.Current;

            context.Session["newSession"] = false;
            
            Global.ContinueSessionStart(userdomain, username, pass);

            // The custauth cookie stores only the domain and user name, for Load to prefill, and
            // lasts 15 days. It is HttpOnly and is marked Secure on HTTPS requests.
            var cookie = new HttpCookie("custauth");
            cookie.HttpOnly = true;
            if (context.Request.IsSecureConnection)
            {
                cookie.Secure = true;
            }
            cookie.Values["username"] = username;
            cookie.Values["userdomain"] = userdomain;
            cookie.Expires = DateTime.Now.AddDays(15);
            context.Response.Cookies.Add(cookie);

            string ret;
            bool redirect = false;
            // Return URLs are kept by session ID in one cached dictionary shared by all sessions,
            // so it is read under its cached lock object. A session with no entry gets an empty
            // string.
            lock (CacheController.GetFromCache(CacheItem.LoginReturn_lock))
            {
                ret = ((Dictionary<string, string>)CacheController.GetFromCache(CacheItem.LoginReturn)).ContainsKey(context.Session.SessionID) ? ((Dictionary<string, string>)CacheController.GetFromCache(CacheItem.LoginReturn))[context.Session.SessionID] : "";
            }

            if (ret != "")
            {
                // A stored return URL is followed only if IsLocalUrl accepts it and, once
                // lowercased, it contains none of these fragments. For example,
                // /Asset.aspx?AssetID=5 passes, while /helpdesk/Login.aspx or anything under /js
                // is dropped.
                string[] restricted = { "login.aspx", "?action=", ".ashx", "/actions", "/cleditor", "/css", "/customdata", "/datadictionary", "fullcalendar", "/images", "/img", "/js", "/lang", "/templates", "/userpictures", "/vendors", "/widgets", "/widgetscustom", "usersettings.aspx", "upgradeinprogress.aspx", "hoverasset.aspx", "thumbnail.aspx", "refreshcache.aspx", "reportjson.aspx", "custompages", "scanstatus.aspx", "scanningqueueactions.aspx" };
                bool goodreturn = IsLocalUrl(ret);
                foreach (string s in restricted)
                {
                    if (!ret.ToLower().Contains(s)) continue;
                    goodreturn = false;
                    break;
                }
                if (goodreturn)
                {
                    context.Response.Redirect(ret);
                    redirect = true;
                }
            }

            if (!redirect)
            {
                // Without a usable return URL, users with AccessAssetManagement land on
                // Default.aspx and everyone else on helpdesk/Default.aspx.
                context.Response.Redirect(General.PathPrefix() + (User.Current().IsInRole(Permission.AccessAssetManagement) ? "Default.aspx" : "helpdesk/Default.aspx"));
            }
        }

        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            foreach (char c in url)
            {
                if (char.IsControl(c)) return false;
            }
            if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\")) return false;
            Uri uri;
            return Uri.TryCreate(url, UriKind.Relative, out uri);
        }


    }
}
