/*
 * Reads and saves the current user's settings for a settings page. On a postback it either saves
 * agent email and shortcut flags plus the NoMailAsUser flag (action "agentmails") or saves date
 * format, language, sort order, first day of week and ticket sort. These changes go to the
 * database, the session, a cookie and the cached user map. On a normal request it can rearrange a
 * tab's controls to match a layout template or set a cookie that turns off the browser check. Each
 * call then fills the ref outputs with agent config from the session, enabled-template counts per
 * reply type and the application-level setup table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Exceptions;
using LS.Controllers;
using System.Web;
using System.Web.UI;

namespace LS.WS {
    public static class Usersettings {
        /// <summary>
        /// The out values start from the stored user settings and are changed only when a postback
        /// saves new ones. hdSettings and templatetypes are replaced on every call, and agconf only
        /// for agents. Because it casts the current handler to Page, Load must run inside a page
        /// request.
        /// </summary>
        public static void Load(object sender, EventArgs e, out string dateformat, out string webusername, out Language lang, ref DataTable agconf, ref Dictionary<int, int> templatetypes, ref DataTable hdSettings) {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            WebUser webuser = User.Current();
            // Stored formats may quote their separators, so "dd'/'MM'/'yyyy" is returned as
            // "dd/MM/yyyy".
            dateformat = webuser.DateFormat.Replace("'/'", "/").Replace("'-'", "-");
            webusername = webuser.Displayname;
            lang = webuser.Lang;

            // On postback the "action" field picks which group of settings to save.
            if(page.IsPostBack) {
                switch(context.Request["action"]) {
                    case "agentmails":
                        if(User.Current().IsAgent()) {
                            DB.ExecuteNonQuery("UPDATE htblagentconfig SET emailonassigned = @p1, emailonagentupdate = @p2, " +
                                "emailonclientupdate = @p3, emailonstatechange = @p4, emailonmyupdate = @p6, shortcuts = @p7, " +
                                "emailoncreation = @p8, emailonteamchange = @p9 WHERE agentid = @p5",
                                DB.NewDBParameter("@p1", context.Request["emailonassigned"] == "on" ? 1 : 0),
                                DB.NewDBParameter("@p2", context.Request["emailonagentupdate"] == "on" ? 1 : 0),
                                DB.NewDBParameter("@p3", context.Request["emailonclientupdate"] == "on" ? 1 : 0),
                                DB.NewDBParameter("@p4", context.Request["emailonstatechange"] == "on" ? 1 : 0),
                                DB.NewDBParameter("@p5", User.Current().AgentID),
                                DB.NewDBParameter("@p6", context.Request["emailonmyupdate"] == "on" ? 1 : 0),
                                DB.NewDBParameter("@p7", context.Request["shortcuts"] == "on" ? 1 : 0),
                                DB.NewDBParameter("@p8", context.Request["emailoncreation"] == "on" ? 1 : 0),
                                DB.NewDBParameter("@p9", context.Request["emailonteamchange"] == "on" ? 1 : 0));

                            // The session copy is reloaded after the update so the agconf read
                            // near the end of Load shows the flags just saved.
                            context.Session["agentconfig"] = DB.ExecuteDataset("SELECT * FROM htblagentconfig WHERE agentid = @p1",
                                DB.NewDBParameter("@p1", User.Current().AgentID));
                        }

                        DB.ExecuteNonQuery("UPDATE htblusers SET NoMailAsUser = @NoMailAsUser WHERE userid = @userid",
                            DB.NewDBParameter("@NoMailAsUser", context.Request["NoMailAsUser"] == "on" ? 1 : 0),
                            DB.NewDBParameter("@userid", User.Current().UserID));
                        // A ticked checkbox posts "on" and an unticked one posts nothing, so an
                        // absent field saves 0 and sets the in-memory flag to false.
                        User.Current().NoMailAsUser = context.Request["NoMailAsUser"] == "on";
                        break;
                    default:
                        switch(context.Request["dateformat"]) {
                            case "1":
                                dateformat = "dd/MM/yyyy";
                                break;
                            case "2":
                                dateformat = "MM/dd/yyyy";
                                break;
                            case "3":
                                dateformat = "yyyy-MM-dd";
                                break;
                            default:
                                // A missing or unknown choice throws before any setting is
                                // written.
                                throw new Exception("dateformat not found");
                        }

                        //Language
                        webuser.Lang = (Language)int.Parse(context.Request["language"]);
                        // int.Parse on the language field throws if it is missing, after the date
                        // format has been picked but before any database write.
                        lang = webuser.Lang;

                        var cookie = new HttpCookie("UserSettings");
                        cookie["language"] = context.Request["language"];
                        // MaxValue expiry keeps the language cookie until it is replaced. It is
                        // HttpOnly, and marked Secure only when the request itself came over
                        // HTTPS.
                        cookie.Expires = DateTime.MaxValue;
                        if(context.Request.IsSecureConnection)
                        {
                        	cookie.Secure = true;	
                        }
                        cookie.HttpOnly = true;
                        context.Response.Cookies.Add(cookie);

                        webuser.DateFormat = "";
                        webuser.LanguageCulture = "";

                        webuser.SortAscending = context.Request["sortascending"] == "1";
                        // The DateFormat column gets the plain format chosen above, not the
                        // cleared webuser.DateFormat. sortascending is parsed again here, so a
                        // non-numeric value throws after the in-memory user and the cookie have
                        // already changed.
                        DB.ExecuteNonQuery("UPDATE tsysWebUsers SET DateFormat=@DateFormat, sortascending = @sortascending WHERE PageID=@PageID", DB.NewDBParameter("@DateFormat", dateformat),
                            DB.NewDBParameter("@PageID", webuser.PageID), DB.NewDBParameter("@sortascending", int.Parse(context.Request["sortascending"])));

                        //First day of the week
                        webuser.Firstdayofweek = int.Parse(context.Request["firstdayoftheweek"]);
                        DB.ExecuteNonQuery("UPDATE htblusers SET firstdayofweek = @p1, language=@p3 WHERE userid = @p2",
                            DB.NewDBParameter("@p1", webuser.Firstdayofweek), DB.NewDBParameter("@p2", User.Current().UserID), DB.NewDBParameter("@p3", (int)webuser.Lang));

                        if(webuser.IsAgent()) {
                            // Only agents have a ticket sort. The raw request value is stored
                            // unchanged.
                            DB.ExecuteNonQuery("UPDATE htblusers SET ticketssort = @p3 WHERE userid = @p2", DB.NewDBParameter("@p2", User.Current().UserID), DB.NewDBParameter("@p3", context.Request["ticketssort"]));
                            User.Current().TicketsSort = context.Request["ticketssort"];
                        }

                        // The updated user is stored in the session and also in the shared cache
                        // dictionary keyed by session id. The lock guards that dictionary, which
                        // other requests also use.
                        context.Session["Webuser"] = webuser;
                        var webUsers = (Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers);
                        lock (webUsers) webUsers[context.Session.SessionID] = webuser;
                        webuser.Cache.RefreshReminders();
                        break;
                }

            // Runs after either postback action, but only for agents.
            if(User.Current().IsAgent())
                UpdateController.Update(UpdateItem.AgentOptions);
            } else {
                switch(context.Request["action"]) {
                    case "savetemplate":
                        // Convert.ToInt32 turns a missing query value into 0. Template 0 then
                        // throws in SaveTemplate, unless the tab check returns first.
                        int tabID = Convert.ToInt32(context.Request.QueryString["tabID"]);
                        int templateID = Convert.ToInt32(context.Request.QueryString["template"]);
                        SaveTemplate(tabID, templateID);
                        break;
                    case "disablebrowsercheck":
                        Disablebrowsercheck();
                        break;
                }
            }

            // For non-agents agconf keeps whatever the caller passed in.
            if(User.Current().IsAgent())
                agconf = ((DataTable)context.Session["agentconfig"]);

            var tpls = DB.ExecuteDataset("SELECT replytype, COUNT(name) AS Expr1 FROM  htblemailtemplates WHERE enabled = 1 GROUP BY replytype");
            // Reply types become keys and their enabled-template counts become values. For
            // example, rows (1,3) and (2,5) give {1:3, 2:5}. A reply type with no enabled template
            // does not appear.
            templatetypes = tpls.AsEnumerable().ToDictionary(row => row.Field<int>(0), row => row.Field<int>(1));

            hdSettings = (DataTable)context.Application["hdsetup"];
        }

        private static void Disablebrowsercheck() {
            // The cookie value "0" lasts ten years from now.
            HttpContext.Current.Response.Cookies["browsercheck"].Value = "0";
            HttpContext.Current.Response.Cookies["browsercheck"].Expires = DateTime.Now.AddYears(10);
        }

        /// <summary>
        /// Reflows a tab's controls into the number of columns its template allows, filling each
        /// row in the controls' current row/column order, then saves the template id on the tab.
        /// </summary>
        private static void SaveTemplate(int tabID, int templateID) {

            int x, y, z;
            string idTab = tabID.ToString();
            string idTpl = templateID.ToString();
            z = 1;
            y = 0;
            x = 1;

            // Returns without changes unless the tab belongs to the user's page, or is global and
            // the user has the GlobalTabs permission.
            if(DB.ExecuteDataset("SELECT TabID FROM tsysWebTabs WHERE TabID=@tid AND (PageID=@pageid OR (GlobalTabs = 1 AND @globaltabs = 1))", DB.NewDBParameter("@tid", tabID),
                DB.NewDBParameter("@pageid", User.Current().PageID), DB.NewDBParameter("@globaltabs", User.Current().IsInRole(Permission.GlobalTabs) ? 1 : 0)).Rows.Count == 0)
                return;

            DataTable dt = DB.ExecuteDataset("SELECT * FROM tsysWebTabControls WHERE TabID=@tid ORDER BY RowID,ColumnID", DB.NewDBParameter("@tid", tabID));

            // Template ids map to columns per row: 1 gives one, 2–4 give two, 5–7 give three and 8
            // gives four.
            switch(templateID) {
                case 1:
                    x = 1;
                    break;
                case 2:
                case 3:
                case 4:
                    x = 2;
                    break;
                case 5:
                case 6:
                case 7:
                    x = 3;
                    break;
                case 8:
                    x = 4;
                    break;
                default:
                    throw new Exception("This template id doesn't exist");
            }

            foreach(DataRow dr in dt.Rows) {
                // y is the column within the current row and z is the row. With x=2, five controls
                // get (column,row) (1,1), (2,1), (1,2), (2,2), (1,3): once y reaches x it resets
                // to 1 and the row advances.
                if(y++ >= x) {
                    y = 1;
                    z++;
                }
                DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET ColumnID=@ColumnID, RowID=@RowID WHERE TabControlID=@TabControlID",
                    DB.NewDBParameter("@TabControlID", (int)dr["TabControlID"]), DB.NewDBParameter("@ColumnID", y), DB.NewDBParameter("@RowID", z));
            }
            // The tab's template id is saved only after every control has been moved.
            DB.ExecuteNonQuery("update tsysWebTabs set templateID=@templateid where tabid=@tabid",
                DB.NewDBParameter("@templateid", idTpl), DB.NewDBParameter("@tabid", idTab));

        }
    }
}
