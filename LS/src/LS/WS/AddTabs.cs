/*
 * Handles the add-tab page. It checks site access and shows an existing tab's name when a tabid is
 * in the query string. On postback it inserts a new tab for the current user's page and writes the
 * new tab ID, or 0, as the whole response. The sort order puts a global tab first and a personal
 * tab after every existing local and global tab. The two UPDATEs that follow shift all tabs on the
 * page by one, the new row included.
 */
using System;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;

namespace LS.WS
{
    public static class AddTabs
    {
        public static void Load(object sender, EventArgs e, HtmlInputText txtTabs, CheckBox isGlobalParam)
        {
            var page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            var context = System.Web.HttpContext.Current;
            General.CheckWebsiteAccess();
            if (context.Request.QueryString["tabid"] != null)
            {
                // A non-numeric tabid throws FormatException from Convert.ToInt32.
                int tabId = Convert.ToInt32(context.Request.QueryString["tabid"]);
                var dt = DB.ExecuteDataset("select * from tsysWebTabs where TabID=@p1",
                                           DB.NewDBParameter("@p1", tabId));
                if (dt.Rows.Count > 0)
                {
                    txtTabs.Value = (dt.Rows[0]["TabName"].ToString());
                }
                dt.Dispose();
            }

            if (page.IsPostBack)
            {
                var postTabs = context.Request["txtTabs"];
                var checksum = context.Request["chksm"];
                int isGlobal = Convert.ToInt32(isGlobalParam.Checked);
                int tabid = 0;

                // Nothing is inserted when the name is empty or the checksum does not validate it,
                // and tabid stays 0 for the response.
                if (postTabs.Length > 0 && General.ValidChecksum(checksum, postTabs))
                {
                    int sortorder = 0;
                    if (isGlobalParam.Checked)
                    {
                        sortorder = -1;
                    }
                    else
                    {
                        int localSortOrder = 0;
                        int globalSortOrder = 0;

                        // Both queries share one try, so a failure in the first also skips the
                        // second. Any failed query or unparsable result leaves the affected sort
                        // order at 0.
                        try
                        {
                            localSortOrder = int.Parse(DB.ExecuteScalar("SELECT max(Sortorder) FROM tsyswebTabs WHERE PageID=@p1",
                                                                        DB.NewDBParameter("@p1", User.Current().PageID)).ToString()) + 1;
                            globalSortOrder = int.Parse(DB.ExecuteScalar("SELECT max(Sortorder) FROM tsysWebUsersGlobalTabs WHERE PageID=@p1",
                                                                         DB.NewDBParameter("@p1", User.Current().PageID)).ToString()) + 1;
                        }
                        catch { }
                        // Example: a local max of 4 and a global max of 2 give 5 and 3, so the new
                        // tab gets 5. After the increments below it becomes 6, behind the old
                        // tabs, which now reach 5.
                        sortorder = (localSortOrder > globalSortOrder ? localSortOrder : globalSortOrder);
                    }

                    DB.ExecuteInsert("INSERT INTO tsyswebTabs (TabName,PageID, TemplateID, Sortorder, GlobalTabs) VALUES (@TabName,@PageID,6,@p3, @globaltabs)",
                                     out tabid, DB.NewDBParameter("@TabName", postTabs),
                                     DB.NewDBParameter("@PageID", User.Current().PageID),
                                     DB.NewDBParameter("@p3", sortorder),
                                     DB.NewDBParameter("@globaltabs", isGlobal));
                    // increment tabs
                    DB.ExecuteNonQuery("UPDATE tsysWebTabs SET Sortorder = Sortorder + 1 WHERE PageID = @PageID",
                                                DB.NewDBParameter("@PageID", User.Current().PageID));
                    DB.ExecuteNonQuery("UPDATE tsysWebUsersGlobalTabs SET Sortorder = Sortorder + 1 WHERE PageID = @PageID",
                                                DB.NewDBParameter("@PageID", User.Current().PageID));
                }
                context.Response.Write(tabid.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
