/*
 * Builds the helpdesk start page for the current user. Load picks the tab to show from the query
 * string or the user's first helpdesk tab, checks that the tab belongs to the user's page, and
 * keeps the layout template in step with the radio list, saving a changed choice through
 * SaveTemplate. For agents, BuildWidgetsList fills the widget picker and BuildTemplate lays out
 * column divs, asking GetDiv for each widget box and collecting jQuery loader script for widgets
 * that are not preloaded. For other users it gathers their ticket lists, ticket-type counts, type
 * icons and, when the knowledge base is open to them, the latest articles. Results go back to the
 * page through the ref and out parameters.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using LS.Controllers;
using LS.Models;
using LS.DAL;
using LS.WS.Exclude;
using LS.WS;
using System.Web.UI.WebControls.WebParts;

namespace LS.CF
{
    /// <summary>
    /// Holds no state of its own; per-request data comes from HttpContext.Current, User.Current()
    /// and the caller's ref and out arguments.
    /// </summary>
    public static class HelpdeskDefault
    {
        
        /// <summary>
        /// sender and e are not read. tabID and templateID come in with the caller's values and
        /// leave with the resolved ones. numberOfWidgets is 0 for non-agents. The ticket, type,
        /// icon and knowledge-base outputs are only assigned for non-agents, so agents get them
        /// back unchanged.
        /// </summary>
        public static void Load(object sender, EventArgs e,
            ref int tabID, ref int templateID, out int numberOfWidgets, ref string loadertext, ref DataTable dsTabs, 
            RadioButtonList template, HtmlGenericControl pageHeader, HtmlGenericControl mainWidgets, DataList listDiv, 
            ref JsReturnObject mytickets, ref JsReturnObject recentchanges, 
            ref DataTable clienttickettypes, ref DataTable tickettypeicons,
            ref bool kbenabled, ref Dictionary<int, KBArticle> lastkb)
        {
            // The user's helpdesk tabs in sort order. The first row is the fallback tab when none
            // is requested, and the table is also returned to the caller through dsTabs.
            dsTabs = DB.ExecuteDataset("SELECT TabID, TabName, TemplateID, Sortorder FROM tsysWebTabs WHERE (PageID = @pageID) AND Helpdesk = 1 ORDER BY Sortorder"
                , true, DB.NewDBParameter("@pageID", User.Current().PageID));

            var page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            // If tabid is not given, try to use first page
            if (context.Request.QueryString["tabID"] != null)
            {
                // A query-string value overrides the incoming tabID. A non-numeric value makes
                // Convert.ToInt32 throw.
                tabID = Convert.ToInt32(context.Request.QueryString["tabID"]);
            }
            
            // Example: there is no tabID in the query, the incoming value is 0, and the sorted
            // rows are tabs 12 and 7, so tabID becomes 12. With no helpdesk tabs, tabID stays 0
            // for the lookup below.
            if(tabID == 0 && dsTabs.Rows.Count > 0) { tabID = Convert.ToInt32(dsTabs.Rows[0]["tabid"]); }

            // Looks the tab up by id alone, without the Helpdesk filter used above, to get its
            // template and owning page.
            DataTable dsel3 = DB.ExecuteDataset("select templateID,PageID from TsysWebTabs where tabid = @p1", true, DB.NewDBParameter("@p1", tabID));

            if (dsel3.Rows.Count == 0)
            {
                throw new Exception("The tab you requested does not exist.");
            }
            else if ((int)dsel3.Rows[0]["PageID"] != User.Current().PageID)
            {
                // A tab from another page is logged and the user is sent to Default.aspx.
                // Response.Redirect(url) ends the response by default, so the steps below run only
                // for an allowed tab.
                ErrorLogging.LogToFile(new Exception("This user is not allowed to see this tab (" + tabID + ")."), "");
                context.Response.Redirect(General.PathPrefix() + "Default.aspx");
            }

            if (dsel3.Rows.Count > 0)
            {
                // The stored template is the starting value. On postback the radio list may
                // replace it.
                templateID = (int)dsel3.Rows[0]["templateID"];
            }

            if (!page.IsPostBack)
            {
                // On the first request, the radio list shows the saved template as selected.
                template.SelectedValue = templateID.ToString();
            }
            else
            {
                // On postback, a different selection means a new layout was picked. It is saved
                // before BuildTemplate runs, because BuildTemplate reads the template id back from
                // the database; this way the new layout renders on this same request.
                if (template.SelectedValue != templateID.ToString())
                {
                    templateID = Convert.ToInt32(template.SelectedValue);
                    SaveTemplate(tabID, templateID);
                    pageHeader.Style.Clear();
                }
            }

            // Only agents get the customizable widget dashboard.
            if (User.Current().IsAgent()) //Agents
            {
                BuildWidgetsList(listDiv);
                BuildTemplate(tabID, page, out numberOfWidgets, mainWidgets, ref loadertext);
            }
            else
                numberOfWidgets = 0;

            // Create default query filter
            lock (User.Current().TabsLock)
            {
                // Checking and adding happen inside the lock on the user's TabsLock, so two
                // requests from the same user can't both add the default entry under key 0.
                if (User.Current().Tabs.Count == 0)
                {
                    // An empty tab set gets one default session filter under key 0, and the tab
                    // set is then saved.
                    User.Current().Tabs.Add(0, HelpdeskActions2.AddSessionFilter(0, 0, 0, false, 0, 0, 0, 0, 0, 0, "", "", "", "", false, null));
                    HelpdeskActions2.SaveFilterTabs(null);
                }
            }

            if (!User.Current().IsAgent()) //Not an agent
            {
                // Both calls fill the caller's JsReturnObjects in place through ref.
                HelpdeskActions.GetMainMyTickets(ref mytickets, true);
                HelpdeskActions.GetRecentChanges(ref recentchanges, true);

                // This counts the user's tickets per type, whether sent by the user or related to
                // them, with a replaced type counted under its replacement id. The UNION adds a
                // zero-count row for every type that has no replacement, so unused types are
                // listed too. Results are ordered by total, highest first, and the zero-count row of
                // a type that also has a counted row is removed after the query.
                clienttickettypes = DB.ExecuteDataset(@"SELECT DISTINCT CASE WHEN htbltickettypes.replacementid IS NULL THEN htbltickettypes.tickettypeid ELSE htbltickettypes.replacementid END AS tid, COUNT(htblticket.ticketid) AS total 
                                                        FROM htbltickettypes LEFT OUTER JOIN htblticket ON htblticket.tickettypeid = htbltickettypes.tickettypeid WHERE (htblticket.fromuserid = @p1 OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @p1))
                                                        GROUP BY CASE WHEN htbltickettypes.replacementid IS NULL THEN htbltickettypes.tickettypeid ELSE htbltickettypes.replacementid END
                                                        UNION
                                                        SELECT DISTINCT CASE WHEN htbltickettypes.replacementid IS NULL THEN htbltickettypes.tickettypeid ELSE htbltickettypes.replacementid END AS tid, 0 AS total FROM htbltickettypes LEFT OUTER JOIN 
                                                        htblticket ON htblticket.tickettypeid = htbltickettypes.tickettypeid WHERE htbltickettypes.replacementid IS NULL
                                                        GROUP BY CASE WHEN htbltickettypes.replacementid IS NULL THEN htbltickettypes.tickettypeid ELSE htbltickettypes.replacementid END
                                                        ORDER BY total DESC", true, DB.NewDBParameter("@p1", User.Current().UserID));
                var listedTypes = new HashSet<string>();
                // ToList takes a snapshot of the rows, so Rows.Remove inside the loop doesn't
                // change the collection being enumerated.
                foreach (DataRow type in clienttickettypes.Rows.Cast<DataRow>().ToList())
                {
                    // HashSet.Add returns false for a tid already seen. Rows are sorted by total
                    // with the highest first, so the row kept for each tid is its highest one.
                    // Example: rows (tid 5, total 3), (2, 0), (5, 0) keep (5, 3) and (2, 0).
                    if (!listedTypes.Add(type["tid"].ToString()))
                        clienttickettypes.Rows.Remove(type);
                }

                // Returns one row per distinct icon among the types that have no replacement.
                tickettypeicons = DB.ExecuteDataset("SELECT DISTINCT icon FROM htbltickettypes WHERE replacementid IS NULL", true);

                // hdsetup is an application-wide table whose first row holds the settings. A
                // missing row or a null flag makes these casts throw. Clients see the knowledge
                // base only when it is enabled and not limited to agents.
                var setupTable = (DataTable)context.Application["hdsetup"];
                kbenabled = (bool)setupTable.Rows[0]["kbenabled"] && !(bool)setupTable.Rows[0]["kbagentonly"];
                // The kbcategories session entry must already be set. Articles are fetched only if
                // the user has at least one category; otherwise lastkb keeps the caller's value.
                if (kbenabled && ((Dictionary<int, bool>)context.Session["kbcategories"]).Count > 0)
                {
                    lastkb = KBArticleController.GetLatestKBArticles();
                }
            }
        }

        /// <summary>
        /// Saves a new layout. It first moves the tab's widgets into the template's column count,
        /// keeping their current row-then-column order, and then stores the template id. An unknown
        /// template id throws before anything is written.
        /// </summary>
        private static void SaveTemplate(int tabID, int templateID)
        {
            string tabsid = tabID.ToString();
            string template = templateID.ToString();

            int rowId = 1;
            int columnId = 0;
            int maxColumnsId;

            var dTable = DB.ExecuteDataset("SELECT * FROM tsysWebTabControls WHERE TabID=@tid ORDER BY RowID,ColumnID", DB.NewDBParameter("@tid", tabID));

            // Number of columns per template: 1 has one, 2 to 4 have two, 5 to 7 have three, and 8
            // has four.
            switch (templateID)
            {
                case 1:
                    maxColumnsId = 1;
                    break;
                case 2:
                case 3:
                case 4:
                    maxColumnsId = 2;
                    break;
                case 5:
                case 6:
                case 7:
                    maxColumnsId = 3;
                    break;
                case 8:
                    maxColumnsId = 4;
                    break;
                default:
                    throw new Exception("This template id doesn't exist");
            }

            foreach (DataRow crow in dTable.Rows)
            {
                // Fills each row from left to right. Example with maxColumnsId 2 and five widgets,
                // as (row, column): (1,1), (1,2), (2,1), (2,2), (3,1).
                if (++columnId > maxColumnsId)
                {
                    columnId = 1;
                    ++rowId;
                }

                DB.ExecuteNonQuery("UPDATE tsysWebTabControls SET ColumnID=@ColumnID, RowID=@RowID WHERE TabControlID=@TabControlID", DB.NewDBParameter("@TabControlID", crow["TabControlID"]), DB.NewDBParameter("@ColumnID", columnId), DB.NewDBParameter("@RowID", rowId));
            }

            // Stored after the widgets have been moved to fit the new column count. Both ids are
            // passed as strings.
            DB.ExecuteNonQuery("update tsysWebTabs set templateID=@templateid where tabid=@tabid", DB.NewDBParameter("@templateid", template), DB.NewDBParameter("@tabid", tabsid));
        }

        /// <summary>
        /// Renders the agent dashboard from the tab's saved template, not from the radio value. It
        /// adds the template's column divs to mainWidgets, places each widget box in its column,
        /// and writes the fetch script for late-loaded widgets into loadertext. numberOfWidgets
        /// counts every configured row, including rows that end up not placed.
        /// </summary>
        private static void BuildTemplate(int tabID, Page p, out int numberOfWidgets, HtmlGenericControl mainWidgets, ref string loadertext)
        {
            HtmlGenericControl column1Div, column2Div, column3Div, column4Div;
            System.Web.UI.Control FDiv;
            bool added;
            DataTable windows;

            var tab = DB.ExecuteDataset("select * from tsysWebTabs where TabID=@p1", true, DB.NewDBParameter("@p1", tabID));
            // Sets the browser title from the tab name. If the tab has no row, this line throws.
            p.Header.Title = tab.Rows[0]["tabname"] + " - Ralvorix";

            var templateID = Convert.ToInt32(tab.Rows[0]["templateID"]);

            windows = DB.ExecuteDataset("select * from TsysWebTabControls where tabID=@p1 order by RowID,columnID", true, DB.NewDBParameter("@p1", tabID));
            numberOfWidgets = windows.Rows.Count;


            // Create columns for each template
            column1Div = new HtmlGenericControl("div");
            // All four columns are built, but only the ones the template uses are added to the
            // page. Each column keeps its number in the xml:lang attribute.
            column1Div.ID = "column1";
            column1Div.Attributes.Add("class", "column");
            column1Div.Attributes.Add("xml:lang", "1");

            column2Div = new HtmlGenericControl("div");
            column2Div.ID = "column2";
            column2Div.Attributes.Add("class", "column");
            column2Div.Attributes.Add("xml:lang", "2");

            column3Div = new HtmlGenericControl("div");
            column3Div.ID = "column3";
            column3Div.Attributes.Add("class", "column");
            column3Div.Attributes.Add("xml:lang", "3");

            column4Div = new HtmlGenericControl("div");
            column4Div.ID = "column4";
            column4Div.Attributes.Add("class", "column");
            column4Div.Attributes.Add("xml:lang", "4");

            // Add columns depending on template
            if (templateID.Equals(1))
            {
                // Templates 1 to 8 give one to four floated columns with the widths set here. For
                // any other template no column is added, so no widget appears.
                column1Div.Attributes.Add("style", "width:100%;float:left");
                mainWidgets.Controls.Add(column1Div);
            }
            else if (templateID.Equals(2))
            {
                column1Div.Attributes.Add("style", "width:50%;float:left");
                column2Div.Attributes.Add("style", "width:50%;float:left;*width:48%;");
                mainWidgets.Controls.Add(column1Div);
                mainWidgets.Controls.Add(column2Div);
            }
            else if (templateID.Equals(3))
            {
                column1Div.Attributes.Add("style", "width:25%;float:left");
                column2Div.Attributes.Add("style", "width:75%;float:left");
                mainWidgets.Controls.Add(column1Div);
                mainWidgets.Controls.Add(column2Div);
            }
            else if (templateID.Equals(4))
            {
                column1Div.Attributes.Add("style", "width:75%;float:left");
                column2Div.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1Div);
                mainWidgets.Controls.Add(column2Div);
            }
            else if (templateID.Equals(5))
            {
                column1Div.Attributes.Add("style", "width:33%;float:left");
                column2Div.Attributes.Add("style", "width:34%;float:left");
                column3Div.Attributes.Add("style", "width:33%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1Div);
                mainWidgets.Controls.Add(column2Div);
                mainWidgets.Controls.Add(column3Div);
            }
            else if (templateID.Equals(6))
            {
                column1Div.Attributes.Add("style", "width:25%;float:left");
                column2Div.Attributes.Add("style", "width:50%;float:left");
                column3Div.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1Div);
                mainWidgets.Controls.Add(column2Div);
                mainWidgets.Controls.Add(column3Div);
            }
            else if (templateID == 7)
            {
                column1Div.Attributes.Add("style", "width:50%;float:left");
                column2Div.Attributes.Add("style", "width:25%;float:left");
                column3Div.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1Div);
                mainWidgets.Controls.Add(column2Div);
                mainWidgets.Controls.Add(column3Div);
            }
            else if (templateID == 8)
            {
                column1Div.Attributes.Add("style", "width:25%;float:left");
                column2Div.Attributes.Add("style", "width:25%;float:left");
                column3Div.Attributes.Add("style", "width:25%;float:left");
                column4Div.Attributes.Add("style", "width:25%;float:left;*width:23%;");
                mainWidgets.Controls.Add(column1Div);
                mainWidgets.Controls.Add(column2Div);
                mainWidgets.Controls.Add(column3Div);
                mainWidgets.Controls.Add(column4Div);
            }

            if (windows.Rows.Count > 0)
            {
                // loadertext is reset only when the tab has widgets; with none, the caller's value
                // is kept.
                loadertext = "";
                foreach (DataRow drow in windows.Rows)
                {
                    added = false;
                    // GetDiv returns null for an unknown control or a failed build. Such rows are
                    // skipped, as are rows whose column is outside 1 to 4, and neither gets any
                    // script.
                    FDiv = GetDiv(drow["TabControlID"].ToString(), Convert.ToInt32(drow["ControlID"]), drow["RowID"].ToString());

                    // Equals compares the boxed cell value with a boxed int, so it matches only
                    // when the column value is read as an int equal to 1.
                    if (drow["columnID"].Equals(1))
                    {
                        if (FDiv != null)
                        {
                            column1Div.Controls.Add(FDiv);
                            added = true;
                        }
                        else
                            continue;
                    }
                    else if (drow["columnID"].Equals(2))
                    {
                        if (FDiv != null)
                        {
                            column2Div.Controls.Add(FDiv);
                            added = true;
                        }
                        else
                            continue;
                    }
                    else if (drow["columnID"].Equals(3))
                    {
                        if (FDiv != null)
                        {
                            column3Div.Controls.Add(FDiv);
                            added = true;
                        }
                        else
                            continue;
                    }
                    else if (drow["columnID"].Equals(4))
                    {
                        if (FDiv != null)
                        {
                            column4Div.Controls.Add(FDiv);
                            added = true;
                        }
                        else
                            continue;
                    }
                    else
                        continue;
                    
                    if (added)
                    {
                        // Check if this windows needs to preload in script or in div
                        var webControl = DB.ExecuteDataset("select * from TsysWebControls where ControlID=@p1", DB.NewDBParameter("@p1", drow["ControlID"].ToString()));
                        // Internet Explorer below version 11 never preloads. The flag is changed
                        // only on this in-memory row, which matches what GetDiv does, so the two
                        // stay in agreement.
                        if (webControl.Rows.Count > 0 && HttpContext.Current.Request.Browser.Browser == "IE" && HttpContext.Current.Request.Browser.MajorVersion < 11)
                            webControl.Rows[0]["Preload"] = false;

                        // A widget that is not preloaded gets a jQuery GET of its control path
                        // with its TabControlID. On success, the placeholder in #drbox plus the id
                        // is replaced and WidgetLoaded is called; on failure, the response text is
                        // shown there. Example for id 42: the request passes { TabControlID : 42 }
                        // and targets #drbox42.
                        if (webControl.Rows.Count > 0 && !(bool)webControl.Rows[0]["Preload"])
                        {
                            loadertext += "$.get('../" + Strings.StripLeftSlash(webControl.Rows[0]["Path"].ToString()) + "', { TabControlID : " + drow["TabControlID"] + "}, function(data) {\r\n";
                            loadertext += "$('#drbox" + drow["TabControlID"] + "').html('');\r\n";
                            loadertext += "$('#drbox" + drow["TabControlID"] + "').append(data);\r\n";
                            loadertext += "WidgetLoaded(" + drow["TabControlID"] + ");\r\n";
                            loadertext += "}).fail(function (xhr, status, error) {$('#drbox" + drow["TabControlID"] + "').html(xhr.responseText);});;\r\n";
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one widget box. The outer dragbox div carries TabControlID in xml:lang and the
        /// row in lang. A header holds the icon, the title and the action images, and the body div
        /// has the id drbox plus TabControlID, which the loader script targets. Returns null when
        /// the control id isn't found.
        /// </summary>
        private static System.Web.UI.Control GetDiv(string tabControlID, int controlID, string row)
        {
            DataTable window;
            HtmlGenericControl divUserControl, InternalDiv, divTopBox;
            string controlName = "";
            window = DB.ExecuteDataset("select * from TsysWebControls where ControlID=@p1", DB.NewDBParameter("@p1", controlID));
            if (window.Rows.Count > 0 && HttpContext.Current.Request.Browser.Browser == "IE" && HttpContext.Current.Request.Browser.MajorVersion < 11)
                window.Rows[0]["Preload"] = false;

            if (window.Rows.Count > 0)
            {
                try
                {
                    controlName = window.Rows[0]["ControlName"].ToString().Trim();
                    divUserControl = new HtmlGenericControl("div");
                    divUserControl.Attributes.Add("class", "dragbox drbox");
                    divUserControl.Attributes.Add("xml:lang", tabControlID);
                    divUserControl.Attributes.Add("lang", row);
                    divTopBox = new HtmlGenericControl("div");
                    divTopBox.Attributes.Add("class", "box_top");
                    divTopBox.Attributes.Add("style", "padding-left:4px;");
                    // CanEdit adds the edit image; both header variants have the delete and move
                    // images. The title is HTML-encoded, and tooltips are translated and then
                    // HTML-encoded.
                    if ((bool)window.Rows[0]["CanEdit"])
                    {
                        divTopBox.InnerHtml =
                        " <div><img id='WIcon" + tabControlID + "' src='../" + Strings.StripLeftSlash(window.Rows[0]["Icon"].ToString()) + "' style='margin-bottom:-4px;' height='16' width='16'/></div><span id='WTitle" + tabControlID + "'> " + HttpUtility.HtmlEncode(controlName) + " </span>" +
                        "<img class='DeleteWidget' src='" + General.PathPrefix() + "images/close.png' height='16' width='16' title='" + HttpUtility.HtmlEncode(Tr.Do("Delete", Tr.TranslationEncoding.Javascript)) + "'/>" +
                        "<img class='arrow-4' src='" + General.PathPrefix() + "images/move.png'  title='" + HttpUtility.HtmlEncode(Tr.Do("Move", Tr.TranslationEncoding.Javascript)) + "' height='16' width='16' />" +
                        "<img class='editb' src='" + General.PathPrefix() + "images/edit.png' title='" + HttpUtility.HtmlEncode(Tr.Do("Edit", Tr.TranslationEncoding.Javascript)) + "' height='16' width='16'/>";
                    }
                    else
                    {
                        divTopBox.InnerHtml =
                        " <div><img id='WIcon" + tabControlID + "' src='../" + Strings.StripLeftSlash(window.Rows[0]["Icon"].ToString()) + "' style='margin-bottom:-4px;' height='16' width='16'/></div><span id='WTitle" + tabControlID + "'> " + HttpUtility.HtmlEncode(controlName) + " </span>" +
                        "<img class='DeleteWidget' src='" + General.PathPrefix() + "images/close.png' height='16' width='16' title='" + HttpUtility.HtmlEncode(Tr.Do("Delete", Tr.TranslationEncoding.Javascript)) + "'/>" +
                        "<img class='arrow-4' src='" + General.PathPrefix() + "images/move.png'  title='" + HttpUtility.HtmlEncode(Tr.Do("Move", Tr.TranslationEncoding.Javascript)) + "' height='16' width='16'/>";
                    }

                    divUserControl.Controls.Add(divTopBox);
                    InternalDiv = new HtmlGenericControl("div");
                    InternalDiv.Attributes.Add("class", "box_main");
                    InternalDiv.Attributes.Add("id", "drbox" + tabControlID);


                    // A preloaded widget runs its page on the server now through Server.Execute,
                    // with the form preserved and the TabControlID in the query, and its output
                    // becomes the body. An exception shows its message in the body and does not
                    // drop the box.
                    if ((bool)window.Rows[0]["Preload"])
                    {
                        try
                        {
                            using (StringWriter sw = new StringWriter())
                            {
                                HttpContext.Current.Server.Execute("../" + Strings.StripLeftSlash(window.Rows[0]["Path"].ToString()) + "?TabControlID=" + tabControlID, sw, true);
                                InternalDiv.InnerHtml = sw.ToString();
                            }
                        }
                        catch (Exception o)
                        {
                            InternalDiv.InnerHtml = "ERROR: " + o.Message;
                        }
                    }
                    else
                        InternalDiv.InnerHtml = "<div style='text-align:center'><img src='" + General.PathPrefix() + "images/loading.gif' width='32' heigth='32'/></div>";


                    divUserControl.Controls.Add(InternalDiv);

                    return divUserControl;
                }
                catch
                {
                    // Any other error while building drops the widget, and the caller skips it.
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Fills the agent's widget picker. Each icon path is split on '/', empty segments are
        /// dropped and each segment is URL-encoded; for example, 'img//my icon.png' becomes
        /// 'img/my+icon.png' and a leading slash is removed. Control names are translated for HTML
        /// output before binding.
        /// </summary>
        private static void BuildWidgetsList(DataList listDiv)
        {
            var controlCollection = new WidgetController(new WidgetRepository());
            var disableHelpdesk = (bool)((DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0]["disablehelpdesk"];
            var ds = controlCollection.GetAllWidgetsForAgent();
            foreach (DataRow drow in ds.Rows)
            {
                drow["icon"] = String.Join("/", drow["icon"].ToString().Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries).Select(x => HttpUtility.UrlEncode(x)));
                drow["ControlName"] = Tr.Do(drow["ControlName"].ToString(), Tr.TranslationEncoding.Html);
            }
            listDiv.DataSource = ds;
            listDiv.DataBind();
        }

    }
}
