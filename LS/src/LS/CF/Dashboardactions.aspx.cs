/*
 * Handles dashboard report configuration requests, choosing what to do from the "action" request
 * value. Load first fills the caller's DataTable for the two actions that need data to display. It
 * then sends first-time requests to handlers that change settings, rename or delete pages, reorder
 * or remove reports, and sends postbacks to the handlers that add reports or pages. Handlers read
 * their inputs from the current HttpContext request and write through DB, most of them also
 * logging the change through LoggingController. Several write their result as JSON straight into
 * the page response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Script.Serialization;
using System.Linq;
using System.Data.SqlServerCe;
using LS;
using LS.Controllers;
using LS.Exceptions;
using LS.Enums;
using LS.WS;
using LS.WS.Exclude;


namespace LS.CF
{
    public static class Dashboardactions
    {
        /// <summary>
        /// results is replaced only for "addreport" and "showdashboarddetails"; for any other
        /// action the caller's table is left as passed in.
        /// </summary>
        public static void Load(ref DataTable results)
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string action = context.Request["action"];

            // This switch matches the action case-sensitively, while the two switches below
            // lower-case it first.
            switch (action)
            {
                case "addreport":
                    results = DB.ExecuteDataset("SELECT * FROM tsysreports ORDER BY Reporttitle");
                    break;
                case "showdashboarddetails":
                    // int.Parse throws if "id" is missing or not numeric; the LEFT OUTER JOIN
                    // keeps report rows whose query has no matching entry in tsysreports.
                    results = DB.ExecuteDataset("SELECT * FROM tsysreportpages LEFT OUTER JOIN tsysreports ON tsysreportpages.HomepageQuery = tsysreports.Reportquery WHERE PageID=@id", DB.NewDBParameter("@id", int.Parse(context.Request["id"])));
                    break;
            }

            // A request that is not a postback can only update or remove; adding is left to
            // postbacks in the else branch.
            if (!p.IsPostBack)
            {
                switch (context.Request["action"].ToLower())
                {
                    case "removereport": Removereport();
                        break;
                    case "saveprior": Saveprior();
                        break;
                    case "showcolor": Showcolor();
                        break;
                    case "dashboardtable":
                        Dashboardtable();
                        break;
                    case "deltsyspages":
                        Deltsyspages();
                        break;
                    case "advancedreportoptions":
                        Advancedreportoptions();
                        break;
                    case "advancedreportoptions2":
                        Advancedreportoptions2();
                        break;
                    case "advancedreportoptions3":
                        Advancedreportoptions3();
                        break;
                }
            }
            else
            {
                switch (context.Request["action"].ToLower())
                {
                    case "addreport":AddReport();
                        break;
                    case "addpage":Addpage();
                        break;
                }
            }
        }

        private static void Advancedreportoptions2()
        {
            HttpContext context = HttpContext.Current;
            int assetdashboard = int.Parse(context.Request["assetdash"]);
            // The old value is read before the UPDATE so the log entry can record both the before
            // and after states.
            bool oldValue = (bool)DB.ExecuteScalar("Select assetdashboard from tsysconfig WHERE Config='LSW'");
            string description = "";
            if (context.Request["description"] != null)
                description = context.Request["description"];
            DB.ExecuteNonQuery("UPDATE tsysConfig SET assetdashboard=@assetdashboard WHERE Config='LSW'", DB.NewDBParameter("@assetdashboard", assetdashboard));
            LS.Controllers.UpdateController.Update(
                UpdateItem.TsysConfig
                );
            // assetdash arrives as an integer; Convert.ToBoolean maps 0 to false and any other
            // value to true, so "1" is logged as true.
            LS.Controllers.LoggingController.InsertLogItem(LogAction.Changed, "Altered '" + description + "' checkbox. (Advanced report settings)", oldValue, Convert.ToBoolean(assetdashboard), User.Current(), "checkbox");
        }

        private static void Advancedreportoptions()
        {
            HttpContext context = HttpContext.Current;
            int refreshreports = int.Parse(context.Request["refreshreports"]);
            ConfigController cc = new ConfigController();
            // Rows[0] throws if no "Reportrefresh" config row exists; the old value must be read
            // before UpdateConfigItem overwrites it.
            int oldValue = Convert.ToInt32(cc.GetConfig("Reportrefresh").Rows[0][0].ToString());
            cc.UpdateConfigItem("Reportrefresh", refreshreports);
            // The application-wide copy is updated together with the database so readers of
            // Application["Reportrefresh"] see the new interval.
            context.Application["Reportrefresh"] = refreshreports;
            LS.Controllers.LoggingController.InsertLogItem(LogAction.Changed, "Altered 'Refresh report totals every X minutes' textbox. (Advanced Report settings)", oldValue, refreshreports, User.Current());
        }

        private static void Advancedreportoptions3()
        {
            HttpContext context = HttpContext.Current;
            int alertreportrefresh = int.Parse(context.Request["alertreportrefresh"]);
            ConfigController cc = new ConfigController();
            // Same pattern as Advancedreportoptions, applied to the "AlertReportRefresh" setting
            // and its application-wide copy.
            int oldValue = Convert.ToInt32(cc.GetConfig("AlertReportRefresh").Rows[0][0].ToString());
            cc.UpdateConfigItem("AlertReportRefresh", alertreportrefresh);
            context.Application["AlertReportRefresh"] = alertreportrefresh;
            LS.Controllers.LoggingController.InsertLogItem(LogAction.Changed, "Altered 'Refresh alert reports every X minutes' textbox. (Advanced Report settings)", oldValue, alertreportrefresh, User.Current());
        }

        private static void Deltsyspages()
        {
            HttpContext context = HttpContext.Current;
            int id = int.Parse(context.Request["PageID"]);
            // Page IDs up to 7 are refused with a CustomException; for example PageID 7 throws,
            // while PageID 8 is deleted.
            if (id > 7)
            {
                // The report rows linked to the page are deleted before the page row itself.
                DB.ExecuteNonQuery("DELETE tsysreportpages WHERE PageID=@PageID", DB.NewDBParameter("@PageID", id));
                DB.ExecuteNonQuery("DELETE tsyspages WHERE PageID=@PageID", DB.NewDBParameter("@PageID", id));
                
                LS.Controllers.LoggingController.InsertLogItem(LogAction.Deleted, "Deleted dashboard report page: '" + context.Request["pagename"] + "'. (Dashboard reports)", User.Current());

                // Tab control states that had the deleted page selected are reset to page 1.
                // Because the tags surround the number, deleting page 12 matches
                // "<SelectPage>12</SelectPage>" but not "<SelectPage>112</SelectPage>".
                DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET [State] = '<state><SelectPage>1</SelectPage></state>'\n                                        WHERE [State] Like ('%<SelectPage>' + CAST(@id as nvarchar(50)) + '</SelectPage>%') AND ControlID = 1", DB.NewDBParameter("@id", id));
            }
            else
                throw new CustomException("You are not allowed to delete this page!", "");
        }

        private static void Addpage()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject returnvalue = new JsReturnObject();
            string pagename = context.Request["pagename"];
            string image = context.Request["pageimage"];
            General.CheckForSpecialSigns(image);
            // An empty page name writes no response at all; a null name is not equal to "" and so
            // goes on to the checksum check.
            if (pagename != "")
            {
                try
                {
                    // The checksum is checked against the page name joined with the image name. If
                    // it fails, an empty JsReturnObject with no error flag is still written.
                    if (General.ValidChecksum(context.Request["chksm"], pagename + image))
                    {
                        // The new ID is one more than the current maximum, so a maximum of 12
                        // gives 13. On an empty table MAX returns DBNull, the cast throws, and the
                        // catch below reports the error.
                        int newid = (int)DB.ExecuteScalar("select MAX(PageID) from tsyspages");
                        newid++;
                        DB.ExecuteNonQuery("INSERT INTO tsyspages(Pagename,image,PageID) VALUES(@Pagename,@image,@PageID)", DB.NewDBParameter("@Pagename", pagename), DB.NewDBParameter("@image", image), DB.NewDBParameter("@PageID", newid));
                        // The row cells are, in order: the image tag, the new ID, the encoded
                        // name, the encoded image name and a details link. The user-supplied
                        // values are HTML-encoded before they go into markup.
                        string[] rows = { "<img src='" + General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(image) + "'/>", newid.ToString(), HttpUtility.HtmlEncode(pagename), HttpUtility.HtmlEncode(image), "<a href='"+General.PathPrefix()+"Configuration/Reports/Dashboardactions.aspx?action=showdashboarddetails&id=" + newid + "' class='showdetailsP showdetails'><img width='9' height='9' src='" + General.PathPrefix() + "images/expand.gif' style='padding-top:1px'/>&nbsp;Show details</a>" };
                        returnvalue.AddedRows.Add(rows);

                        LS.Controllers.LoggingController.InsertLogItem(LogAction.Added, "Added new dashboard report page: '" + pagename + "'. (Dashboard reports)", User.Current());
                    }
                }
                catch (Exception ex)
                {
                    // The type is compared exactly, so only a plain CustomException skips the file
                    // log; its message is still returned to the client.
                    if (ex.GetType() != typeof(CustomException))
                        ErrorLogging.LogToFile(ex, "");
                    returnvalue.Error = true;
                    returnvalue.Emsg = ex.Message;
                    // The client's "originalvalue" is sent back encoded so the edited cell can be
                    // put back the way it was.
                    returnvalue.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(context.Request["originalvalue"])
                    });
                }
                p.Response.Write(returnvalue.GetJson());
            }
        }

        /// <summary>
        /// Renames a page in place and echoes the new value back, using the same JSON error shape
        /// as Addpage.
        /// </summary>
        private static void Dashboardtable()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject returnvalue = new JsReturnObject();
            try
            {
                int pageid = int.Parse(context.Request["PageID"]);
                // If no image is posted, the stored image is read and written back, so a rename
                // leaves the image unchanged.
                string image = context.Request["image"] ?? Convert.ToString(DB.ExecuteScalar("SELECT image FROM tsyspages WHERE PageID=@PageID", DB.NewDBParameter("@PageID", pageid)));
                // The name comes from "Pagename" if it is present, and otherwise from the edited
                // cell's "value".
                string pagename = context.Request["Pagename"] ?? context.Request["value"];
                DB.ExecuteNonQuery("UPDATE tsyspages SET Pagename=@Pagename,image=@image WHERE PageID=@PageID", DB.NewDBParameter("@PageID", pageid), DB.NewDBParameter("@Pagename", pagename), DB.NewDBParameter("@image", image));
                string[] rows = { HttpUtility.HtmlEncode(context.Request["value"]) };
                returnvalue.AddedRows.Add(rows);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");
                returnvalue.Error = true;
                returnvalue.Emsg = ex.Message;
                returnvalue.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(context.Request["originalvalue"])
                    });
            }
            p.Response.Write(returnvalue.GetJson());
        }

        private static void Showcolor()
        {
            HttpContext context = HttpContext.Current;
            int homepageid = int.Parse(context.Request["id"]);
            // bool.Parse accepts "true" or "false" in any letter case and throws on anything else,
            // including a missing value.
            bool boolean = bool.Parse(context.Request["value"]);

            bool oldValue = (bool)DB.ExecuteScalar("Select Showcolor from tsysreportpages where HomepageID = @homepageid", DB.NewDBParameter("@homepageid", homepageid));
            // The report title is fetched only so the log entry can name the row that changed.
            string reportTitle = (string)DB.ExecuteScalar("Select reporttitle FROM tsysreportpages join tsysreports t on tsysreportpages.HomepageQuery = t.Reportquery where HomepageID = @homepageid", DB.NewDBParameter("@homepageid", homepageid));
            DB.ExecuteNonQuery("UPDATE tsysreportpages SET Showcolor=@Showcolor WHERE HomepageID=@HomepageID", DB.NewDBParameter("@HomepageID", homepageid), DB.NewDBParameter("@Showcolor", boolean));

            LS.Controllers.LoggingController.InsertLogItem(LogAction.Changed, "Altered 'Color' checkbox in Pages table, row '" + reportTitle + "'. (Dashboard reports)", oldValue, Convert.ToBoolean(boolean), User.Current(), "checkbox");
        }

        private static void Saveprior()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int i = 1;
            // Every posted form field is treated as a homepageID, in form key order, and i gives
            // the sort positions 1, 2, 3 and so on. For example, fields a=5 and b=9 give row 5
            // sortorder 1 and row 9 sortorder 2.
            foreach (string s in context.Request.Form)
            {
                int id = int.Parse(context.Request.Form.GetValues(s)[0]);
                // Writes one "position:id" line per row, for example "1:5<br />".
                p.Response.Write(i + ":" + id + "<br />");
                DB.ExecuteNonQuery("UPDATE tsysreportpages SET sortorder=@sortorder WHERE homepageID=@homepageID", DB.NewDBParameter("@homepageID", id), DB.NewDBParameter("@sortorder", i++));
            }

            // The reorder is logged only when "reportadded" is present and parses to false; if it
            // is missing, nothing is logged.
            if (context.Request["reportadded"] != null && !bool.Parse(context.Request["reportadded"]))
                LS.Controllers.LoggingController.InsertLogItem(LogAction.Changed, "Altered order of dashboard priorities. (Dashboard reports)", User.Current());

        }

        private static void Removereport()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject returnvalue = new JsReturnObject();
            try
            {
                // Only the part before the first underscore is used, so "42_x" gives homepageID
                // 42.
                int id = int.Parse(context.Request["id"].Split('_')[0]);
                // The title has to be read before the delete, because the join needs the
                // tsysreportpages row to still exist.
                string reporttitle = (string)DB.ExecuteScalar("SELECT reporttitle FROM tsysreports join tsysreportpages on tsysreports.Reportquery = tsysreportpages.HomepageQuery where tsysreportpages.homepageid =@p1", DB.NewDBParameter("@p1", id));
                DB.ExecuteDataset("DELETE tsysreportpages WHERE homepageID=@p1", DB.NewDBParameter("@p1", id));
                LS.Controllers.LoggingController.InsertLogItem(LogAction.Deleted, "Deleted dashboard report: '" + reporttitle + "'. (Dashboard reports)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                    ErrorLogging.LogToFile(ex, "");
                returnvalue.Error = true;
                returnvalue.Emsg = ex.Message;
            }
            // The JSON is always written; Error and Emsg are set only when an exception was
            // caught.
            p.Response.Write(returnvalue.GetJson());
        }

        private static void AddReport()
        {
            // Make the report
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string to = context.Request["to"];
            // "to" has the form "xxxxP_G": the first four characters of the first segment are
            // dropped to get the priority, and the second segment is the page. For example,
            // "abcd3_5" gives priority 3 on page 5.
            int priority = int.Parse(to.Split('_')[0].Remove(0, 4));
            int page = int.Parse(to.Split('_')[1]);

            JavaScriptSerializer jss = new JavaScriptSerializer();
            // "selected" is a JSON array of report query strings; the foreach casts each element
            // to string, so any element that is not a string throws.
            System.Array selected = (System.Array)jss.Deserialize(context.Request["selected"], typeof(object[]));
            List<string[]> ret = new List<string[]>();
            foreach (string s in selected)
            {
                int newhomepageid;
                // Each report is inserted with sortorder 1000 and Showcolor 1, and newhomepageid
                // receives the generated key.
                DB.ExecuteInsert("INSERT INTO tsysreportpages(HomepageQuery,Priority,PageID,Sortorder,Showcolor) VALUES(@p1,@p2,@p3,1000, 1)", out newhomepageid, DB.NewDBParameter("@p1", s), DB.NewDBParameter("@p2", priority), DB.NewDBParameter("@p3", page));

                // Rows[0] throws if no tsysreports row has this query, after the insert above has
                // already been made.
                string reportname = DB.ExecuteDataset("SELECT Reporttitle FROM tsysreports WHERE ReportQuery=@p1", DB.NewDBParameter("@p1", s)).Rows[0]["Reporttitle"].ToString();

                ret.Add(new string[] { newhomepageid.ToString(), reportname });
               
                LS.Controllers.LoggingController.InsertLogItem(LogAction.Added, "Added dashboard report: '" + reportname + "'. (Dashboard reports)", User.Current());

            }
            // The response is a JSON list of [homepageID, report title] pairs, one pair for each
            // selected report.
            p.Response.Write(JSONHelper.ToJSON(ret));
        }
    }
}
