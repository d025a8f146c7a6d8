/*
 * Serves small web requests for a user's dashboard of tabs and widgets. Each method reads ids from
 * the query string, and some also read the page id from the session's WebUser. It then runs
 * parameterised SQL through DB and writes plain text or JSON back to the response. Global tabs
 * (GlobalTabs = 1) are shared across pages, and changing or filling them checks the
 * Permission.GlobalTabs role. ChangeTabOrder keeps each page's order for global tabs in a separate
 * table. The methods share only the database and session, so no call order is required.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.WS.Exclude;
using System.Collections.Generic;
using LS.Exceptions;

namespace LS.WS {
    public static class WidgetHandler {
        public static void DeleteTabs(HttpContext context) {
            int tabID = int.Parse(context.Request.QueryString["tabID"]);
            // The PageID is formatted to a string and parsed back to an int; a missing "Webuser"
            // session entry makes the cast null and the property access throws.
            int pageID = int.Parse(((WebUser)context.Session["Webuser"]).PageID.ToString(CultureInfo.InvariantCulture));

            // Holders of the role may delete a shared tab, while others only match non-global tabs
            // of their own page, so a foreign or global tab id deletes nothing.
            if(User.Current().IsInRole(Permission.GlobalTabs))
                DB.ExecuteNonQuery("delete from tsyswebtabs where tabid=@tabid AND (PageID=@pageid OR GlobalTabs = 1)", DB.NewDBParameter("@tabid", tabID), DB.NewDBParameter("@pageid", pageID));
            else
                DB.ExecuteNonQuery("delete from tsyswebtabs where tabid=@tabid AND PageID=@pageid AND (GlobalTabs IS NULL OR GlobalTabs <> 1)", DB.NewDBParameter("@tabid", tabID), DB.NewDBParameter("@pageid", pageID));
            // After the delete, the first remaining tab by Sortorder is sent so the client can
            // switch to it; when no tabs remain, nothing is written.
            DataTable dt = DB.ExecuteDataset("SELECT * FROM tsysWebTabs where PageID=@pageid OR GlobalTabs = 1 ORDER BY Sortorder", DB.NewDBParameter("@pageid", pageID));
            if(dt.Rows.Count > 0) {
                // Rows[0][0] is the first column of SELECT *, and the boxed Equals(0) is true only
                // for an Int32 zero.
                if(dt.Rows[0][0].Equals(0)) {
                    context.Response.Write("0");
                } else {
                    context.Response.Write(dt.Rows[0]["TabID"]);
                }
            }
        }

        public static void AddTabs(HttpContext context) {
            int pageID = int.Parse(((WebUser)context.Session["Webuser"]).PageID.ToString(CultureInfo.InvariantCulture));
            string tabName = context.Request.QueryString["tabName"];
            int lastinsertedtabid = 0;
            // New tabs belong to the session page and get template 6; ExecuteInsert returns the
            // new id through the out parameter.
            DB.ExecuteInsert("INSERT INTO tsyswebTabs (TabName,PageID, TemplateID) VALUES (@tabName,@pageid,6)", out lastinsertedtabid, DB.NewDBParameter("@tabName", tabName), DB.NewDBParameter("@pageid", pageID));
            context.Response.Write(lastinsertedtabid.ToString(CultureInfo.InvariantCulture));
        }

        public static void DeleteWidgets(HttpContext context) {
            int tabControlID = int.Parse(context.Request.QueryString["ID"]);
			// Deletes only when both lookups are empty: the widget must not sit on a global tab
			// unless the user has the role, and must not sit on another page's own tab. Example: a
			// widget on a global tab and a user without the role gives count 1 and false, so
			// nothing is deleted. No response is written either way.
			if((DB.ExecuteDataset("SELECT wtc.TabID, GlobalTabs FROM tsysWebTabs wt JOIN tsysWebTabControls wtc ON wt.TabID = wtc.TabID WHERE GlobalTabs = 1 AND wtc.TabControlID = @p1", DB.NewDBParameter("@p1", tabControlID)).Rows.Count == 0 || User.Current().IsInRole(Permission.GlobalTabs))
                && DB.ExecuteDataset("SELECT wtc.TabID FROM tsysWebTabs wt JOIN tsysWebTabControls wtc ON wt.TabID = wtc.TabID WHERE wtc.TabControlID = @p1 AND wt.PageID <> @p2 AND (wt.GlobalTabs IS NULL OR wt.GlobalTabs <> 1)", DB.NewDBParameter("@p1", tabControlID), DB.NewDBParameter("@p2", User.Current().PageID)).Rows.Count == 0)
                DB.ExecuteNonQuery("delete from tsysWebTabControls where TabControlID=@TabControlID", DB.NewDBParameter("@TabControlID", tabControlID));
        }

        /// <summary>
        /// The "pageID" query value is used as the tab id in every statement here.
        /// </summary>
        public static void SaveTemplate(HttpContext context) {
            int pageID = int.Parse(context.Request.QueryString["pageID"]);
            int templateID = int.Parse(context.Request.QueryString["templateID"]);
            // Template 1 folds column 3 into column 2 by raising each column-3 RowID by one, then
            // moving it. Example: row 2, column 3 ends as row 3, column 2.
            if(templateID == 1) {
                DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET RowID=t.RowID+ 1 FROM tsysWebTabControls t WHERE TabID = @tabId AND ColumnID=3",
                    DB.NewDBParameter("@tabId", pageID));
                DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET ColumnID=2 WHERE TabID = @tabId AND ColumnID=3", DB.NewDBParameter("@tabId", pageID));
            }
            DB.ExecuteNonQuery("UPDATE tsysWebTabs set templateID = @templateId WHERE tabid = @tabId", DB.NewDBParameter("@templateId", templateID),
                DB.NewDBParameter("@tabId", pageID));
        }

        /// <summary>
        /// Stores the position exactly as sent; other widgets in the column are not renumbered.
        /// </summary>
        public static void Sort(HttpContext context) {
            int TabControlID = int.Parse(context.Request.QueryString["ID"]);
            int row = int.Parse(context.Request.QueryString["row"]);
            int column = int.Parse(context.Request.QueryString["column"]);
            DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET RowID = @RowID, ColumnID = @ColumnID WHERE TabControlID = @TabControlID",
                DB.NewDBParameter("@RowID", row), DB.NewDBParameter("@ColumnID", column), DB.NewDBParameter("@TabControlID", TabControlID));
        }
        
        public static void GetWidgets(HttpContext context) {
            int controlID = int.Parse(context.Request.QueryString["ID"]);
            int selectedTabID = int.Parse(context.Request.QueryString["tabID"]);
            string selectedColumn = context.Request.QueryString["column"];

            DataTable dt = DB.ExecuteDataset("select * from tsysWebControls where ControlID=@controlID", DB.NewDBParameter("@controlID", controlID));

            // Placing a widget on a global tab needs the role; the check runs before any insert.
            if(DB.ExecuteDataset("SELECT * FROM tsyswebTabs WHERE TabID = @p1 AND GlobalTabs = 1", DB.NewDBParameter("@p1", selectedTabID)).Rows.Count > 0 && !User.Current().IsInRole(Permission.GlobalTabs)) {
                context.Response.Write("nopermissions");
                return;
            }
            if(dt.Rows.Count > 0) {
                string path = General.PathPrefix() + Strings.StripLeftSlash(dt.Rows[0]["Path"].ToString());
                // The widget is added only if its control file exists under the mapped path.
                if(File.Exists(context.Server.MapPath(path))) {
                    int lastinsertedtabid = 0;
                    DB.ExecuteInsert("insert into tsyswebTabControls(TabID,ControlID,ColumnID,RowID) values(@TabID,@ControlID,@ColumnID,1)", out lastinsertedtabid,
                        DB.NewDBParameter("@TabID", selectedTabID), DB.NewDBParameter("@ControlID", controlID),
                        DB.NewDBParameter("@ColumnID", selectedColumn));
                    // The reply is pipe-separated: new TabControlID | ControlName | prefix plus
                    // URL-encoded icon | CanEdit lowercased, e.g. "true" | prefix plus path.
                    context.Response.Write(lastinsertedtabid.ToString(CultureInfo.InvariantCulture) + "|" + dt.Rows[0]["ControlName"] + "|" + General.PathPrefix() + HttpUtility.UrlEncode(Strings.StripLeftSlash(dt.Rows[0]["Icon"].ToString())) + "|" + dt.Rows[0]["CanEdit"].ToString().ToLower() + "|" + General.PathPrefix() + Strings.StripLeftSlash(dt.Rows[0]["Path"].ToString()));
                } else {
                    context.Response.Write("error");
                }
            } else {
                context.Response.Write("0 | No Widget found");
            }
        }

        public static void ChangeTabOrder(HttpContext context) {
            JsReturnObject ro = new JsReturnObject();
            try {
                // The ids are comma-separated and empty entries are dropped, so "3,,7" yields two
                // ids; a missing "order" throws and is answered as error JSON.
                string[] tabIDs = context.Request["order"].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                DataTable dt_globalTabs = DB.ExecuteDataset("SELECT tabID FROM tsysWebTabs WHERE GlobalTabs = 1");
                // Global tab ids are keyed by their string form so they match the raw ids from the
                // request.
                Dictionary<string, int> d_globalTabs = new Dictionary<string, int>();
                foreach(DataRow dr in dt_globalTabs.Rows) {
                    d_globalTabs.Add(dr["tabid"].ToString(), 0);
                }

                // The page's global-tab order is cleared and rebuilt. One Sortorder counter spans
                // both branches: for "5,9,2" with 9 global, tab 5 gets 0, tab 9 gets a page row
                // with 1, and tab 2 gets 2.
                DB.ExecuteNonQuery("DELETE FROM tsysWebUsersGlobalTabs WHERE PageID = @PageID", DB.NewDBParameter("@PageID", ((WebUser)context.Session["Webuser"]).PageID));
                int Sortorder = 0;
                foreach(string tabID in tabIDs) {
                    if(d_globalTabs.ContainsKey(tabID)) {
                        DB.ExecuteNonQuery("INSERT tsysWebUsersGlobalTabs (Sortorder, TabID, PageID) VALUES (@Sortorder,@TabID,@PageID)",
                            DB.NewDBParameter("@Sortorder", Sortorder++), DB.NewDBParameter("@TabID", tabID),
                            DB.NewDBParameter("@PageID", ((WebUser)context.Session["Webuser"]).PageID));
                    } else
                        DB.ExecuteNonQuery("UPDATE tsysWebTabs SET Sortorder = @Sortorder WHERE TabID = @TabID",
                            DB.NewDBParameter("@Sortorder", Sortorder++), DB.NewDBParameter("@TabID", tabID));
                }

                ro.AddedRows.Add(new string[] { "ok" });
            } catch(Exception ex) {
                // The exact-type check skips logging only for CustomException itself, so its
                // subclasses are still logged.
                if(ex.GetType() != typeof(CustomException)) {
                    ErrorLogging.LogToFile(ex, string.Empty);
                }
                ro.Error = true;
                ro.Emsg = ex.Message;
            }
            // The JSON is written on success and on error alike.
            context.Response.Write(ro.GetJson());
        }
    }
}
