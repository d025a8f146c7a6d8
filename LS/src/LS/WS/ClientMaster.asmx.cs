/*
 * Holds the server-side logic for several ASP.NET pages and one asset service as static helpers,
 * and each page passes its controls and values in through parameters. ClientMaster.Init first
 * enforces access: it redirects to the first-run page while setup is active, and it signs out
 * agents who are no longer active. It then fills the master page's outputs from application state
 * and from queries. Default.Load resolves the tab, checks it against the user's page, saves a
 * changed template, builds the widget picker, and then calls BuildTemplate, which places each
 * widget box from GetDiv into a column and collects jQuery loader script. Echo.GetAllAssets turns
 * request filters, sorting and paging into a LIKE-based query, with BuildOrderBy and
 * GroupOrderList supplying the ORDER BY text.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI.HtmlControls;
using LS.Controllers;
using LS.Models;
using LS.WS.Exclude;
using System.Collections.Generic;
using LS.Controllers.Helpdesk;

namespace LS.WS
{
    #region Client.aspx.cs
    /// <summary>
    /// The constructor does nothing, and all of the class's work is in the static Init.
    /// </summary>
    public class ClientMaster
    {
        #region Page Functions

        public ClientMaster(){}
        #endregion

        #region Page Functions
        /// <summary>
        /// Response.Redirect(url) ends the response by throwing ThreadAbortException, so each
        /// redirect below stops Init. hdlogo is only assigned when a logo file exists and hdcache
        /// only for agents, so in other cases the caller's values are left unchanged.
        /// </summary>
        public static void Init(object sender, EventArgs e, ref DataTable hdheader, ref string hdlogo, ref DataTable user, ref Dictionary<int, HDShortcut> hdshortcuts, ref DataTable hdSettings, ref JsHelpdeskCache hdcache)
        {
            var current = HttpContext.Current;
            General.CheckWebsiteAccess();

            // The session entry must exist, because ToString is called on it. Once it is "OK",
            // later requests in the session skip the config lookup. While first-run stays active
            // the flag is never set, so every request checks the config again and redirects.
            if (User.Current().SessionObjects["firstrun"].ToString() == "") 
            {
                bool active;
                // Rows[0] needs at least one TsysConfig row. If the value does not parse as a
                // bool, TryParse leaves active false, so there is no redirect and the session is
                // marked "OK".
                bool.TryParse(DB.ExecuteDataset("SELECT TOP 1 Firstrun FROM TsysConfig").Rows[0]["Firstrun"].ToString(), out active);
                if (active)
                   current.Response.Redirect(General.PathPrefix() + "Firstrun/Default.aspx");
                else
                    User.Current().SessionObjects["firstrun"] = "OK";
            }

            // An agent whose AgentID has no row with active = 1 has the session cleared and
            // abandoned before being sent to login.aspx, so the stale session cannot be reused.
            if (User.Current().IsAgent() && DB.ExecuteDataset("SELECT agentid FROM htblagents WHERE agentid = @p1 AND active = 1", true, new[] { DB.NewDBParameter("@p1", User.Current().AgentID) }).Rows.Count == 0)
            {
                current.Session.Clear();
                current.Session.Abandon();
                current.Response.Redirect(General.PathPrefix() + "login.aspx");
            }

            //HDLOGO
            var info = new DirectoryInfo(Enums.FolderMethods.GetPath(Enums.LSFolder.HelpdeskLogo));

            // Only the first file's name is used. .NET does not guarantee the order GetFiles
            // returns, so if several files are present, any one of them can be picked.
            if (info.Exists && info.GetFiles().Count() > 0)
            {
                hdlogo = info.GetFiles()[0].Name;
            }

            // hdheader and hdSettings are cast straight from application state. A missing entry
            // gives null, not an exception.
            hdheader = (DataTable)current.Application["hdlook"];
            user = DB.ExecuteDataset("SELECT * FROM htblusers WHERE userdomain = @p1 AND username = @p2", true, new[] { DB.NewDBParameter("@p1", User.Current().UserDomain), DB.NewDBParameter("@p2", User.Current().UserName) });
            hdshortcuts = HDShortcutController.GetClonedCachedShortcuts();
            hdSettings = (DataTable)(current.Application["hdsetup"]);

            if (User.Current().IsAgent())
            {
                // Only for agents. The BuildingIndex flag and the mail server error list are
                // copied from application state into the user's cache on each request. Missing
                // entries become false and an empty list.
                hdcache = User.Current().Cache;
                hdcache.BuildingIndex = (bool)(current.Application["BuildingIndex"] ?? false);
                hdcache.SetMailservers((List<string[]>)(current.Application["mailservererrors"] ?? new List<string[]>()));
            }
        }
        #endregion
    } 
    #endregion

    #region CompileCheck.aspx.cs
    public static class CompileCheck
    {
        /// <summary>
        /// Produces no page output. It only records a value through Tracker.SetValue.
        /// </summary>
        public static void Load()
        {
            //CHECK COMPILATION
            LS.WS.Exclude.Tracker.SetValue("Inno Setup CodeFile: CH", "1");
        }
    } 
    #endregion

    #region Default.aspx.cs
    public static class Default
    {
        /// <summary>
        /// tabID is chosen in this order: the query string first, then the first row of dsTabs if
        /// it is still 0. A tab that does not exist throws. A tab from another page that is not
        /// global logs the attempt and redirects. On postback, a template selection that differs
        /// from the stored one is saved before the layout is built.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref int tabID, ref int templateID, out int numberOfWidgets, ref string loadertext, ref DataTable dsTabs, System.Web.UI.WebControls.RadioButtonList template, System.Web.UI.HtmlControls.HtmlGenericControl pageHeader, System.Web.UI.HtmlControls.HtmlGenericControl mainWidgets, System.Web.UI.WebControls.DataList listDiv, ref bool isGlobal)
        {
            System.Web.UI.Page p = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;

            // Convert.ToInt32 throws FormatException if tabID in the query string is not numeric.
            if (current.Request.QueryString["tabID"] != null)
                tabID = System.Convert.ToInt32(current.Request.QueryString["tabID"]);

            // If dsTabs has no rows, tabID stays 0 and is looked up as it is.
            if (tabID == 0)
            {
                if (dsTabs.Rows.Count > 0)
                    tabID = Convert.ToInt32(dsTabs.Rows[0]["tabid"]);
            }

            //OF GLOBALS CHECKBOX IS UNCHECKED GET VALUE "" OTHERWISE PARSE
            if (DB.ExecuteScalar("select GlobalTabs from TsysWebTabs where TabID = @tabid", true, DB.NewDBParameter("@tabid", tabID)).ToString().Equals(""))
                isGlobal = false;
            else
                isGlobal = Boolean.Parse(DB.ExecuteScalar("select GlobalTabs from TsysWebTabs where TabID = @tabid", true, DB.NewDBParameter("@tabid", tabID)).ToString());

            DataTable ds = DB.ExecuteDataset("select templateID,PageID from TsysWebTabs where tabid = @p1", true, DB.NewDBParameter("@p1", tabID));
            //raise exception when tab not found
            if (ds.Rows.Count == 0)
            {
                throw new Exception("The tab you requested does not exist.");
            }
            //raise exception when page of tab doesnt match the current user page
            if ((int)ds.Rows[0]["PageID"] != User.Current().PageID && !isGlobal)
            {
                ErrorLogging.LogToFile(new Exception("This user is not allowed to see this tab (" + tabID + ")."), "");
                current.Response.Redirect(General.PathPrefix() + "Default.aspx");
            }

            if (ds.Rows.Count > 0)
                templateID = ((int)ds.Rows[0]["templateID"]);

            //SET POSTBACK VALUE WITH TEMPLATE
            if (!p.IsPostBack)
                template.SelectedValue = templateID.ToString();
            else
            {
                if (template.SelectedValue != templateID.ToString())
                {
                    templateID = Convert.ToInt32(template.SelectedValue);
                    SaveTemplate(tabID, templateID);

                    //RESET THE CSS
                    pageHeader.Style.Clear();
                }
            }

            // BuildTemplate runs after SaveTemplate and reads templateID from the database again,
            // so a template change shows up on the same postback.
            BuildWidgetsList(listDiv, User.Current().IsAgent());

            BuildTemplate(tabID, p, out numberOfWidgets, mainWidgets, ref loadertext);

            // Check compilation
            LS.WS.Exclude.Tracker.SetValue("Inno Setup CodeFile: DE", "1");
        }

        /// <summary>
        /// Reflows the tab's widgets row by row into the new column count, keeping their current
        /// RowID and ColumnID order. For a 3-column template, j++ &gt;= 3 first fires on the fourth
        /// widget, which resets j to 1 and n to 2. Seven widgets end up at (col,row)
        /// (1,1),(2,1),(3,1),(1,2),(2,2),(3,2),(1,3).
        /// </summary>
        private static void SaveTemplate(int tabID, int templateID)
        {
            String _tabid = tabID.ToString();
            String _templateId = templateID.ToString();

            int n = 1, j = 0, i;

            DataTable dtWidgetsInTab = DB.ExecuteDataset("SELECT * FROM tsysWebTabControls WHERE TabID=@tid ORDER BY RowID,ColumnID", DB.NewDBParameter("@tid", tabID));

            // The column count per template matches the column divs BuildTemplate attaches: 1→1,
            // 2–4→2, 5–7→3, 8→4. An unknown id throws before any row is updated.
            switch (templateID)
            {
                case 1:
                    i = 1;
                    break;
                case 2:
                case 3:
                case 4:
                    i = 2;
                    break;
                case 5:
                case 6:
                case 7:
                    i = 3;
                    break;
                case 8:
                    i = 4;
                    break;
                default:
                    throw new Exception("This template id doesn't exist");
            }

            foreach (DataRow dr in dtWidgetsInTab.Rows)
            {
                if (j++ >= i)
                {
                    j = 1;
                    n++;
                }
                DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET ColumnID=@ColumnID, RowID=@RowID WHERE TabControlID=@TabControlID", DB.NewDBParameter("@TabControlID", (int)dr["TabControlID"]), DB.NewDBParameter("@ColumnID", j), DB.NewDBParameter("@RowID", n));
            }

            // The template id is stored only after every widget row has been moved. The ids are
            // passed as strings.
            DB.ExecuteNonQuery("update tsysWebTabs set templateID=@templateid where tabid=@tabid", DB.NewDBParameter("@templateid", _templateId), DB.NewDBParameter("@tabid", _tabid));
        }

        /// <summary>
        /// Reads the tab again to set the page title and template, then loads its widgets in
        /// row-then-column order. It creates four column divs but attaches only as many as the
        /// template uses, with widths that add up to 100%. Each widget box from GetDiv goes into
        /// the div that matches its columnID. A box placed in a column div the template does not
        /// attach is not rendered.
        /// </summary>
        private static void BuildTemplate(int tabID, System.Web.UI.Page p, out int numberOfWidgets, HtmlGenericControl mainWidgets, ref string loadertext)
        {
            HtmlGenericControl div, div2, div3;
            System.Web.UI.Control divb;
            HtmlGenericControl div4;
            bool loaded;
            DataTable dsDiv, dsLocal;

            DataTable DsTab = DB.ExecuteDataset("select * from tsysWebTabs where TabID=@p1", true, DB.NewDBParameter("@p1", tabID));

            p.Header.Title = DsTab.Rows[0]["tabname"] + " - Ralvorix";
            int templateID = Convert.ToInt32(DsTab.Rows[0]["templateID"]);

            //BINDS WIDGETS TO COLUMNS & ORDER WIDGETS IN COLUMN
            string userquery = (!User.Current().IsAgent()) ? "AND ControlID NOT BETWEEN 32 AND 45 " : "";

            dsLocal = DB.ExecuteDataset("select * from TsysWebTabControls where tabID=@p1 " + userquery + "order by RowID,columnID", true, DB.NewDBParameter("@p1", tabID));
            numberOfWidgets = dsLocal.Rows.Count;

            //SET UP COLUMNS
            div = new HtmlGenericControl("div");
            // Each column div carries its column number (1–4) in xml:lang, and each widget box
            // from GetDiv carries its TabControlID in xml:lang.
            div.ID = "column1";
            div.Attributes.Add("class", "column");
            div.Attributes.Add("xml:lang", "1");

            div2 = new HtmlGenericControl("div");
            div2.ID = "column2";
            div2.Attributes.Add("class", "column");
            div2.Attributes.Add("xml:lang", "2");

            div3 = new HtmlGenericControl("div");
            div3.ID = "column3";
            div3.Attributes.Add("class", "column");
            div3.Attributes.Add("xml:lang", "3");

            div4 = new HtmlGenericControl("div");
            div4.ID = "column4";
            div4.Attributes.Add("class", "column");
            div4.Attributes.Add("xml:lang", "4");

            // A templateID outside 1–8 matches none of these branches, so no columns are attached
            // and no widgets show.
            if (templateID.Equals(1))
            {
                div.Attributes.Add("style", "width:100%;float:left");
                mainWidgets.Controls.Add(div);
            }
            else if (templateID.Equals(2))
            {
                div.Attributes.Add("style", "width:50%;float:left");
                // Properties prefixed with "*" are read only by old Internet Explorer versions,
                // which then get a slightly narrower last column.
                div2.Attributes.Add("style", "width:50%;float:left;*width:48%;");
                mainWidgets.Controls.Add(div);
                mainWidgets.Controls.Add(div2);
            }
            else if (templateID.Equals(3))
            {
                div.Attributes.Add("style", "width:25%;float:left");
                div2.Attributes.Add("style", "width:75%;float:left");
                mainWidgets.Controls.Add(div);
                mainWidgets.Controls.Add(div2);
            }
            else if (templateID.Equals(4))
            {
                div.Attributes.Add("style", "width:75%;float:left");
                div2.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(div);
                mainWidgets.Controls.Add(div2);
            }
            else if (templateID.Equals(5))
            {
                div.Attributes.Add("style", "width:33%;float:left");
                div2.Attributes.Add("style", "width:34%;float:left");
                div3.Attributes.Add("style", "width:33%;float:left;*width:23%;");
                mainWidgets.Controls.Add(div);
                mainWidgets.Controls.Add(div2);
                mainWidgets.Controls.Add(div3);
            }
            else if (templateID.Equals(6))
            {
                div.Attributes.Add("style", "width:25%;float:left");
                div2.Attributes.Add("style", "width:50%;float:left");
                div3.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(div);
                mainWidgets.Controls.Add(div2);
                mainWidgets.Controls.Add(div3);
            }
            else if (templateID == 7)
            {
                div.Attributes.Add("style", "width:50%;float:left");
                div2.Attributes.Add("style", "width:25%;float:left");
                div3.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(div);
                mainWidgets.Controls.Add(div2);
                mainWidgets.Controls.Add(div3);
            }
            else if (templateID == 8)
            {
                div.Attributes.Add("style", "width:25%;float:left");
                div2.Attributes.Add("style", "width:25%;float:left");
                div3.Attributes.Add("style", "width:25%;float:left");
                div4.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(div);
                mainWidgets.Controls.Add(div2);
                mainWidgets.Controls.Add(div3);
                mainWidgets.Controls.Add(div4);
            }

            //ADD DINAMICALLY CREATED DIV'S
            if (dsLocal.Rows.Count > 0)
            {
                // loadertext is reset only when the tab has widgets. For an empty tab the caller's
                // value is left as it was.
                loadertext = "";
                foreach (DataRow dr in dsLocal.Rows)
                {
                    // loaded becomes true only when GetDiv returned a box and columnID is 1 to 4.
                    // Only such widgets get loader script.
                    loaded = false;
                    divb = GetDiv(Convert.ToString(dr["TabControlID"]), Convert.ToInt32(dr["ControlID"]), Convert.ToString(dr["RowID"]));
                    // object.Equals on the boxed cell is true only for a boxed Int32 with that
                    // value. A column value of another numeric type would match no branch.
                    if (dr["columnID"].Equals(1))
                    {
                        if (divb != null)
                        {
                            div.Controls.Add(divb);
                            loaded = true;
                        }
                    }
                    else if (dr["columnID"].Equals(2))
                    {
                        if (divb != null)
                        {
                            div2.Controls.Add(divb);
                            loaded = true;
                        }
                    }
                    else if (dr["columnID"].Equals(3))
                    {
                        if (divb != null)
                        {
                            div3.Controls.Add(divb);
                            loaded = true;
                        }
                    }
                    else if (dr["columnID"].Equals(4))
                    {
                        if (divb != null)
                        {
                            div4.Controls.Add(divb);
                            loaded = true;
                        }
                    }

                    //ADD JSCRIPT
                    if (loaded)
                    {
                        // Queried again for the Path and Preload values. Internet Explorer below
                        // version 11 has Preload forced off, so every widget loads through the
                        // script.
                        dsDiv = DB.ExecuteDataset("select * from TsysWebControls where ControlID=@p1", true, DB.NewDBParameter("@p1", Convert.ToString(dr["ControlID"])));

                        if (HttpContext.Current.Request.Browser.Browser == "IE" && HttpContext.Current.Request.Browser.MajorVersion < 11)
                        {
                            dsDiv.Rows[0]["Preload"] = false;
                        }

                        if (dsDiv.Rows.Count > 0 && (!(bool)dsDiv.Rows[0]["Preload"]))
                        {
                            // For TabControlID 12 the script GETs the widget's Path with {
                            // TabControlID : 12 }, replaces the contents of #drbox12 (the body div
                            // GetDiv created) and calls WidgetLoaded(12). If the request fails,
                            // the response text is put into the box instead.
                            loadertext += "$.get('" + Strings.StripLeftSlash(Convert.ToString(dsDiv.Rows[0]["Path"])) + "', { TabControlID : " + dr["TabControlID"] + "}, function(data) {\r\n";
                            loadertext += "$('#drbox" + dr["TabControlID"] + "').html('');\r\n";
                            loadertext += "$('#drbox" + dr["TabControlID"] + "').append(data);\r\n";
                            loadertext += "WidgetLoaded(" + dr["TabControlID"] + ");\r\n";
                            loadertext += "}).fail(function (xhr, status, error) {$('#drbox" + dr["TabControlID"] + "').html(xhr.responseText);});;\r\n";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one draggable widget box: a title bar with icon, title and action icons, plus a
        /// body div with id "drbox" + tabControlID. It returns null when the control row is missing
        /// or when any step in the try throws, and BuildTemplate then skips the widget.
        /// </summary>
        private static System.Web.UI.Control GetDiv(string tabControlID, int controlID, string row)
        {
            DataTable ds;
            HtmlGenericControl divbuild, div2, div3;
            string sTitle = "";

            ds = DB.ExecuteDataset("select * from TsysWebControls where ControlID=@p1", true, DB.NewDBParameter("@p1", controlID));

            if (ds.Rows.Count > 0 && HttpContext.Current.Request.Browser.Browser == "IE" && HttpContext.Current.Request.Browser.MajorVersion < 11)
            {
                ds.Rows[0]["Preload"] = false;
            }

            if (ds.Rows.Count > 0)
            {
                try {
                sTitle = ds.Rows[0]["ControlName"].ToString().Trim();

                //bouw een div op.
                divbuild = new HtmlGenericControl("div");
                divbuild.Attributes.Add("class", "dragbox drbox");
                divbuild.Attributes.Add("xml:lang", tabControlID);
                // The box carries the widget's TabControlID in xml:lang and its row number in
                // lang.
                divbuild.Attributes.Add("lang", row);

                //bouw een titelbalk op.
                div2 = new HtmlGenericControl("div");
                div2.Attributes.Add("class", "box_top");
                div2.Attributes.Add("style", "padding-left:4px;");

                // The edit icon is added only when CanEdit is true. The title is HTML-encoded, but
                // the icon path is inserted after only having a leading slash stripped.
                if ((bool)ds.Rows[0]["CanEdit"])
                    div2.InnerHtml = " <div><img id='WIcon" + tabControlID + "' src='" + Strings.StripLeftSlash(ds.Rows[0]["Icon"].ToString()) + "' style='margin-bottom:-4px;' height='16' width='16'/></div><span id='WTitle" + tabControlID + "'> " + HttpUtility.HtmlEncode(sTitle) + " </span><img class='DeleteWidget' src='images/close.png' height='16' width='16' title='Delete'/><img class='arrow-4' src='images/move.png'  title='Move' height='16' width='16' /><img class='editb' src='images/edit.png' title='Edit' height='16' width='16'/>";
                else
                    div2.InnerHtml = " <div><img id='WIcon" + tabControlID + "' src='" + Strings.StripLeftSlash(ds.Rows[0]["Icon"].ToString()) + "' style='margin-bottom:-4px;' height='16' width='16'/></div><span id='WTitle" + tabControlID + "'> " + HttpUtility.HtmlEncode(sTitle) + " </span><img class='DeleteWidget' src='images/close.png' height='16' width='16' title='Delete'/><img class='arrow-4' src='images/move.png'  title='Move' height='16' width='16'/>";

                divbuild.Controls.Add(div2);

                //bouw een main done div op.
                div3 = new HtmlGenericControl("div");
                div3.Attributes.Add("class", "box_main");
                div3.Attributes.Add("id", "drbox" + tabControlID);

                // Preloaded widgets are rendered on the server. Others get a loading image that
                // the loader script from BuildTemplate replaces later.
                if ((bool)ds.Rows[0]["Preload"])
                {
                    try
                    {
                        StringWriter _stringWriter = new StringWriter();
                        // Server.Execute runs the widget page in-process with TabControlID in the
                        // query string and writes its output into the writer. The true argument
                        // keeps the current Form and QueryString collections available to it.
                        HttpContext.Current.Server.Execute(Strings.StripLeftSlash(ds.Rows[0]["Path"].ToString()) + "?TabControlID=" + tabControlID, _stringWriter, true);
                        div3.InnerHtml = _stringWriter.ToString();

                        _stringWriter.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // A failure while rendering the widget shows up inside its box as text, so
                        // the rest of the page still loads.
                        div3.InnerHtml = "ERROR: " + ex.Message;
                    }
                }
                else
                {
                    div3.InnerHtml = "<div style='text-align:center'><img src='" + General.PathPrefix() + "images/loading.gif' width='32' heigth='32'/></div>";
                }
                divbuild.Controls.Add(div3);

                return divbuild;

                }
                catch {
                    // Any other failure, such as a CanEdit or Preload value that is not a bool,
                    // drops the whole widget from the page.
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Agents get every widget and everyone else gets the asset-management set. Each icon path
        /// is split on "/", with empty parts dropped, and every part is URL-encoded. For example,
        /// "/images/my icon.png" becomes "images/my+icon.png". ControlName is HTML-encoded before
        /// DataBind.
        /// </summary>
        private static void BuildWidgetsList(System.Web.UI.WebControls.DataList listDiv, bool isAgent)
        {
            WidgetController controller = new WidgetController(new LS.DAL.WidgetRepository());
            bool isHelpdeskDisabled = (bool)(((DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0]["disablehelpdesk"]);
            DataTable dt;
            if (isAgent)
            {
                dt = controller.GetAllWidgets();
            }
            else
            {
                dt = controller.GetAllWidgetsForAssetManagement();
            }

            foreach (DataRow dr in dt.Rows)
            {
                dr["icon"] = string.Join("/", dr["icon"].ToString().Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries).Select(HttpUtility.UrlEncode));
                dr["ControlName"] = HttpUtility.HtmlEncode(dr["ControlName"].ToString());

            }
            listDiv.DataSource = dt;
            listDiv.DataBind();
        }
    } 
    #endregion

    #region echo.asmx.cs
    /// <summary>
    /// Has no instance state. Its members are static.
    /// </summary>
    public class Echo
    {
        public Echo()
        {
        }


        /// <summary>
        /// Maps the numeric sort code to a fixed ORDER BY expression. Only these strings, never
        /// request text, are put into the ORDER BY clause.
        /// </summary>
        private static readonly Dictionary<int, string> GroupOrderList = new Dictionary<int, string>
	{
		{
		2,
		"tblDalteLorAsset.Status"
		},
		{
		3,
		"Computer"
		},
		{
		4,
		"tblDalteLorGroup.Name"
		},
		{
		5,
		"LastDalteLor"
		},
		{
		6,
		"Domain"
		},
		{
		7,
		"Username"
		},
		{
		8,
		"LastknownIP"
		},
		{
		9,
		"OScode"
		},
		{
		10,
		"SP"
		},
		{
		11,
		"Description"
		}
	};

        /// <summary>
        /// The user's date format selects a SQL Server CONVERT style code, and any format not
        /// listed here falls back to 103. sort, top and page default to 3, 100 and 1. They are
        /// parsed before the try, so non-numeric values throw to the caller instead of being caught
        /// below.
        /// </summary>
        public static DalteLorAssetList GetAllAssets(out string message)
        {
            HttpContext current = HttpContext.Current;
            string dateformat = "103";
            switch (User.Current().DateFormat)
            {
                case "MM'/'dd'/'yyyy":
                    dateformat = "101";
                    break;
                case "yyyy'-'MM'-'dd":
                    dateformat = "120";
                    break;
            }

            List<DalteLorAsset> cusList = new List<DalteLorAsset>();
            message = string.Empty;
            int totalCount = 0;

            //get request form
            string order = current.Request["order"];
            int sort = Int32.Parse((String.IsNullOrEmpty(current.Request["sort"]) ? "3" : current.Request["sort"]));
            int top = Int32.Parse((String.IsNullOrEmpty(current.Request["top"]) ? "100" : current.Request["top"]));
            int page = Int32.Parse((String.IsNullOrEmpty(current.Request["page"]) ? "1" : current.Request["page"]));

            bool searchyes = false;
            
            try
            {
                string[] search = new string[15];
                // Filters s3 to s11 land in search[2] to search[10]. % and _ are bracketed so LIKE
                // matches them literally: "50%" becomes "50[%]" and then the parameter "%50[%]%".
                // Any non-empty filter sets searchyes.
                for (int i = 3; i < 12; i++)
                {
                    search[i - 1] = (current.Request["s" + i] ?? "").Replace("%", "[%]").Replace("_", "[_]");
                    if (!String.IsNullOrEmpty(current.Request["s" + i]))
                    {
                        searchyes = true;
                    }                   
                }

                string extra = "";
                // s1 (PartofDomain) and s2 (Status) are exact-match filters where empty or "-1"
                // means "no filter". Int32.Parse means only an integer reaches the SQL text, and
                // non-numeric input throws into the catch below.
                if ((!String.IsNullOrEmpty(current.Request["s1"])) && (current.Request["s1"] != "-1"))
                {
                    extra = " AND tblDalteLorAsset.PartofDomain = " + Int32.Parse(current.Request["s1"]);
                    searchyes = true;
                }

                if ((!String.IsNullOrEmpty(current.Request["s2"])) && (current.Request["s2"] != "-1"))
                {
                    extra += " AND tblDalteLorAsset.Status = " + Int32.Parse(current.Request["s2"]);
                    searchyes = true;
                }
                //look for corresponding interface in database
                var sqlParams = new[]
                                {
                                    DB.NewDBParameter("@computer", "%" + search[2] + "%"),
                                    DB.NewDBParameter("@group", "%" + search[3] + "%"), 
                                    DB.NewDBParameter("@lastDalteLor", "%" + search[4] + "%"),
                                    DB.NewDBParameter("@domain", "%" + search[5] + "%"), 
                                    DB.NewDBParameter("@userName", "%" + search[6] + "%"),
                                    DB.NewDBParameter("@lastKnownIP", "%" + search[7] + "%"), 
                                    DB.NewDBParameter("@oscode", "%" + search[8] + "%"),
                                    DB.NewDBParameter("@sp", "%" + search[9] + "%"), 
                                    DB.NewDBParameter("@description", "%" + search[10] + "%")
                                };
                // CONVERT style codes are SQL Server formats: 101 is mm/dd/yyyy, 103 is
                // dd/mm/yyyy, 120 is yyyy-mm-dd and 108 is hh:mi:ss. LastDalteLor is therefore
                // searched as text in the user's own date format plus the time. COALESCE turns
                // NULL columns from the outer joins into '' so that "%%" still matches them. Rows
                // with Status 2 are always excluded.
                string where = String.Concat
                                (
                                    " WHERE \n                                        COALESCE(tblDalteLorGroup.Name,'') LIKE @group AND\n                                        COALESCE(CONVERT(nvarchar(24),tblAssets.LastDalteLor,", dateformat, ") + ' ' + CONVERT(nvarchar(24),tblAssets.LastDalteLor,108),'') LIKE @lastDalteLor AND COALESCE(tblAssets.AssetName,'') LIKE @computer AND \n                                        COALESCE(tblAssets.Domain,'') LIKE @domain AND \n                                        COALESCE(tblAssets.UserName,'') LIKE @userName  AND \n                                        COALESCE(tblAssets.IPAddress,'') LIKE @lastKnownIP AND                                         \n                                        COALESCE(tblOperatingsystem.Caption,'') LIKE @oscode AND \n                                        COALESCE(Cast(tblAssets.SP as nvarchar),'') LIKE @sp AND \n                                        COALESCE(tblAssets.Description,'') LIKE @description", extra, @" AND tblDalteLorAsset.Status <> ", 2
                                );
                // The offset passed is (page * top) - top, and the count passed is top. For page 3
                // with top 100 these are 200 and 100.
                DataTable dt = DB.ExecuteDataset
                    (String.Concat("SELECT tblDalteLorAsset.DalteLorAssetID,\n                                        tblDalteLorAsset.AssetID,\n                                        tblDalteLorAsset.DalteLorGroupID,\n                                        tblDalteLorAsset.Status, \n                                        tblAssets.AssetName AS Computer,\n                                        tblDalteLorGroup.Name AS DalteLorGroupName,\n                                        tblDalteLorAsset.ComputerUnique AS ComputerUnique,\n                                        tblAssets.Domain,\n                                        tblAssets.UserName,\n                                        tblAssets.IPAddress AS LastknownIP,\n                                        tblOperatingsystem.Caption AS OScode,\n                                        tblAssets.SP,\n                                        tblAssets.Description,\n                                        tblAssets.LastDalteLor\n                            FROM tblDalteLorAsset \n                                LEFT OUTER JOIN tblDalteLorGroup ON tblDalteLorGroup.DalteLorGroupID = tblDalteLorAsset.DalteLorGroupID \n                                LEFT JOIN tblAssets on tblAssets.AssetID = tblDalteLorAsset.AssetID \n                                LEFT OUTER JOIN tblOperatingsystem ON tblDalteLorAsset.AssetID = tblOperatingsystem.AssetID " + where + " ORDER BY ", BuildOrderBy(sort, order)), (page * top) - top, top, sqlParams);

                // Uses the same joins, WHERE clause and parameters as the page query, so
                // totalCount is the number of all matching rows, not the size of the page.
                totalCount = int.Parse(DB.ExecuteScalar("SELECT COUNT(tblDalteLorAsset.DalteLorAssetID) FROM tblDalteLorAsset \n                                                    LEFT OUTER JOIN tblDalteLorGroup ON tblDalteLorGroup.DalteLorGroupID = tblDalteLorAsset.DalteLorGroupID\n                                                    LEFT JOIN tblAssets on tblAssets.AssetID = tblDalteLorAsset.AssetID\n                                                    LEFT OUTER JOIN tblOperatingsystem ON tblDalteLorAsset.AssetID = tblOperatingsystem.AssetID" + where, sqlParams).ToString());

                // Convert Datatable to List
                if (dt.Rows.Count > 0)
                {
                    cusList = Utils.DataTableToList<DalteLorAsset>(dt);
                }
                else if (!searchyes)
                {
                    cusList.Add(new DalteLorAsset() { DalteLorAssetID = new Guid() });
                }

                DalteLorAssetList ret = new DalteLorAssetList(cusList, totalCount, sort, order, page );

                return ret;
            }
            catch(Exception ex) 
            {
                JsReturnObject ret = new JsReturnObject();
                // The type check is exact, so subclasses of CustomException are still logged. The
                // message goes out through the out parameter, and the list returned holds whatever
                // cusList and totalCount had when the exception was thrown.
                if (ex.GetType() != typeof(LS.Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
                message = ex.Message;
                DalteLorAssetList ret2 = new DalteLorAssetList(cusList, totalCount, sort, order, page);
                return ret2;

            }

        }

        /// <summary>
        /// Turns a sort code and an order string into an ORDER BY list. An unknown code uses key 3
        /// ("Computer"). For sort 7 with "desc" the result is "Username DESC, dalteLorAssetID
        /// DESC".
        /// </summary>
        private static string BuildOrderBy(int sort, string order)
        {
            string sortColumn = GroupOrderList.ContainsKey(sort) ? GroupOrderList[sort] : GroupOrderList[3];
            string direction = "ASC";
            // The match is case-sensitive after trimming, so only "asc" or "desc" set the
            // direction, and anything else, including "DESC" or null, gives ASC.
            switch ((order ?? "").Trim())
            {
                case "asc":
                    direction = "ASC";
                    break;
                case "desc":
                    direction = "DESC";
                    break;
            };

            sortColumn += " " + direction;

            // None of the GroupOrderList columns contains "dalteLorAssetID", so this tiebreaker is
            // always appended. It gives rows with equal sort values a fixed order, which keeps
            // paging stable.
            if (!sortColumn.Contains("dalteLorAssetID"))
            {
                sortColumn += ", dalteLorAssetID " + direction;
            }

            return sortColumn;
        }


    }
    #endregion
}
