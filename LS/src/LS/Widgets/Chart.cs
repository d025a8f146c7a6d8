/*
 * Builds a chart widget from a report the current user may see and turns its rows into the strings
 * a jqPlot chart is built from. Load fills the chart-type and legend-position choices. It then
 * either saves the posted settings as XML state or loads the stored state, and in both cases hands
 * over to ShowWidget. ShowWidget lists the permitted reports, runs the chosen one, reshapes or
 * trims its rows, and picks a data formatter from the chart type. getPieData, GetBarData and
 * GetHorBarData serialize the table into chartdata, ticks and legend. Every result goes back to
 * the caller through ref parameters, and any problem is reported in the error string rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace LS.Widgets
{
    /// <summary>
    /// Holds no state of its own. Every input and output passes through ref parameters, and
    /// persisted settings live in the current handler's BaseControl.State.
    /// </summary>
    public static class Chart
    {
        /// <summary>
        /// Expects the current HTTP handler to be a BaseControl, because the cast below throws
        /// otherwise. The radio and dropdown lists are cleared and refilled on every call, so the
        /// selections that ShowWidget later sets always refer to these values.
        /// </summary>
        public static void Load(ref HtmlForm WidgetForm, ref string MyCount, ref string MyUrl, ref List<string> chartdata, ref string chartoptions, ref string charttypeselected,
            ref DataTable data, ref string error, ref int height, ref string legend, ref string legendposition, ref bool showdata, ref bool showlegend, ref string ticks, ref string title,
            ref CheckBox chkdatatable, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref DropDownList report, ref TextBox txtheight, ref RadioButtonList charttype, ref DataGrid tabledata, ref TextBox txtshowtop)
        {
            HttpContext context = HttpContext.Current;
            BaseControl control = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = control.FormAction;
            // Each chart-type item's text is an icon image tag followed by the HTML-encoded
            // translated name. The item value (Pie, Column, Bar or Line) is what gets stored and
            // later matched case-insensitively in ShowWidget.
            charttype.Items.Clear();
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/chart_pie.png\" width=\"16\" height=\"16\" /> " + Tr.Do("Pie", Tr.TranslationEncoding.Html), "Pie"));
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/chart_column.png\" width=\"16\" height=\"16\" /> " + Tr.Do("Column", Tr.TranslationEncoding.Html), "Column"));
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/bar.png\" width=\"16\" height=\"16\" /> " + Tr.Do("Bar", Tr.TranslationEncoding.Html), "Bar"));
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/chart_line.png\" width=\"16\" height=\"16\" /> " + Tr.Do("Line", Tr.TranslationEncoding.Html), "Line"));
            // Legend positions use compass codes, such as "ne" for Top-Right, which is also the
            // default chosen when no report is selected.
            drplegendposition.Items.Clear();
            drplegendposition.Items.Add(new ListItem(Tr.Do("Top-Left", Tr.TranslationEncoding. None), "nw"));
            drplegendposition.Items.Add(new ListItem(Tr.Do("Top", Tr.TranslationEncoding. None), "n"));
            drplegendposition.Items.Add(new ListItem(Tr.Do("Top-Right", Tr.TranslationEncoding. None), "ne"));
            drplegendposition.Items.Add(new ListItem(Tr.Do("Right", Tr.TranslationEncoding. None), "e"));
            drplegendposition.Items.Add(new ListItem(Tr.Do("Bottom-Right", Tr.TranslationEncoding. None), "se"));
            drplegendposition.Items.Add(new ListItem(Tr.Do("Bottom", Tr.TranslationEncoding. None), "s"));
            drplegendposition.Items.Add(new ListItem(Tr.Do("Bottom-Left", Tr.TranslationEncoding. None), "sw"));
            drplegendposition.Items.Add(new ListItem(Tr.Do("Left", Tr.TranslationEncoding. None), "w"));
            // On a save request, the posted values replace the whole state element before it is
            // persisted, so a setting missing from the post is stored empty rather than kept from
            // before.
            if (control.IsSaveState())
            {
                // Report, chart type and height are taken as raw posted strings by form field
                // name. Nothing is validated here; ShowWidget parses them later and falls back
                // where parsing fails.
                control.State = new XElement("bc.State", "");
                control.State.Add(new XElement("chartreport", context.Request["report"]));
                control.State.Add(new XElement("charttype", context.Request["charttype"]));
                control.State.Add(new XElement("txtheight", context.Request["txtheight"]));
                // The "show top" text is stored as posted. ShowWidget falls back to 100 when it
                // does not parse.
                control.State.Add(new XElement("txtshowtop", context.Request["txtshowtop"]));
                // The checkbox values come from the server controls and are stored as "True" or
                // "False", which is the form bool.Parse reads back in ShowWidget.
                control.State.Add(new XElement("showdata", chkdatatable.Checked));
                control.State.Add(new XElement("showlegend", chkShowlegend.Checked));
                control.State.Add(new XElement("legendposition", HttpContext.Current.Request["drplegendposition"]));
                // State must be saved before ShowWidget runs, because ShowWidget reads every
                // setting back from control.State rather than from the request.
                control.SaveState();

                ShowWidget(ref chartdata, ref chartoptions, ref charttypeselected,
                        ref data, ref error, ref height, ref legend, ref legendposition, ref showdata, ref showlegend, ref ticks, ref title,
                        ref chkdatatable, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight, ref charttype,
                        ref tabledata, ref txtshowtop);
            }
            else
            {
                // Fills control.State from storage, or leaves it null when nothing is stored. The
                // null case makes ShowWidget show the report picker with default settings.
                control.LoadState();

                ShowWidget(ref chartdata, ref chartoptions, ref charttypeselected,
                             ref data, ref error, ref height, ref legend, ref legendposition, ref showdata, ref showlegend, ref ticks, ref title,
                             ref chkdatatable, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight, ref charttype,
                             ref tabledata, ref txtshowtop);
            }
        }

        /// <summary>
        /// Runs in several stages: list permitted reports, restore settings from state, fetch and
        /// post-process the report data, then format it for the chart and size it. Any exception is
        /// caught at the end and turned into an HTML-encoded error message. Early returns leave the
        /// error set and chartdata untouched.
        /// </summary>
        private static void ShowWidget(ref List<string> chartdata, ref string chartoptions, ref string charttypeselected,
            ref DataTable data, ref string error, ref int height, ref string legend, ref string legendposition, ref bool showdata, ref bool showlegend, ref string ticks, ref string title,
            ref CheckBox chkdatatable, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref DropDownList report, ref TextBox txtheight, ref RadioButtonList charttype,
            ref DataGrid tabledata, ref TextBox txtshowtop)
        {

            try
            {
                BaseControl control = (BaseControl)HttpContext.Current.CurrentHandler;
                DataTable dt;

                //Show chart reports if user has assets access, show helpdesk charts if user is agent
                DataTable dt1 = new DataTable();

                // Agents with asset access get both sources. Report titles containing "chart:" are
                // merged with helpdesk objects whose name contains chartHD, and names containing
                // timechart are excluded. A user with neither permission keeps the empty table,
                // which leads to the "No chart reports available" message.
                if (User.Current().IsInRole(LS.Enums.Permission.AccessAssetManagement) && User.Current().IsAgent())
                {   //show all charts
                    dt1 = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports WHERE Reporttitle LIKE '%chart:%' UNION " +
                                            "SELECT DBobjName AS Reportquery, Displayname AS Reporttitle FROM tsysDBobjects WHERE DBobjName LIKE '%chartHD%' AND DBobjName NOT LIKE '%timechart%' ", true);
                    // The UNION query has no ORDER BY, so sorting is done on a DataView and copied
                    // back into a new table. The two single-source queries sort in SQL instead.
                    DataView dv = dt1.DefaultView;
                    dv.Sort = "Reporttitle ASC";
                    dt1 = dv.ToTable();
                }
                else if (User.Current().IsInRole(LS.Enums.Permission.AccessAssetManagement))
                {   //show asset charts
                    dt1 = DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports WHERE Reporttitle LIKE '%chart:%' order by reporttitle asc", true);
                }
                else if (User.Current().IsAgent())
                {   //show helpdesk charts
                    dt1 = DB.ExecuteDataset("SELECT DBobjName AS Reportquery, Displayname AS Reporttitle FROM tsysDBobjects WHERE DBobjName LIKE '%chartHD%' AND DBobjName NOT LIKE '%timechart%' order by Displayname asc", true);
                }

                dt = dt1;

                // dt is the list of reports this user may pick, and it is also used below to check
                // that a stored report is still allowed.
                if (dt.Rows.Count == 0)
                {
                    error = HttpUtility.HtmlEncode("No chart reports available in database");
                }
                else
                {
                    // chartreport holds the report's Reportquery value, which is a helpdesk object
                    // name for chartHD reports.
                    XElement chartreportelem = control.State == null ? null : control.State.Element("chartreport");
                    string myreport;

                    // A stored helpdesk report is treated as unselected for a user who is no
                    // longer an agent. They see the picker with defaults instead of a chart built
                    // from data they may no longer access.
                    if (control.State == null || (chartreportelem != null && chartreportelem.Value.Contains("chartHD") && !User.Current().IsAgent()))
                    {
                        error = Tr.Do("Please select a report to show.", Tr.TranslationEncoding.Html);
                        report.DataSource = dt;
                        report.DataTextField = "Reporttitle";
                        report.DataValueField = "Reportquery";
                        report.DataBind();
                        txtheight.Text = "auto";
                        txtshowtop.Text = "100";
                        charttype.SelectedValue = "Pie";
                        drplegendposition.SelectedValue = "ne";

                    }
                    else
                    {
                        // When state exists but has no chartreport element, none of the restore,
                        // query or formatting steps below run.
                        if (chartreportelem != null)
                        {
                            myreport = chartreportelem.Value;
                            XElement charttypeelem = control.State.Element("charttype");
                            if (charttypeelem != null)
                            {
                                charttypeselected = charttypeelem.Value;
                            }
                            XElement showdataelem = control.State.Element("showdata");
                            if (showdataelem != null)
                            {
                                // bool.Parse accepts the "True"/"False" text written by Load. Any
                                // other text throws, and the outer catch reports that exception's
                                // message as the error.
                                showdata = bool.Parse(showdataelem.Value);
                            }
                            XElement showlegendelem = control.State.Element("showlegend");
                            if (showlegendelem != null)
                            {
                                showlegend = bool.Parse(showlegendelem.Value);
                            }
                            XElement legendpositionelem = control.State.Element("legendposition");
                            if (legendpositionelem != null)
                            {
                                legendposition = legendpositionelem.Value;
                            }

                            // Default row limit is 100. It applies when the element is missing or
                            // its text is not a valid integer, because the parse exception is
                            // swallowed.
                            int intshowtop = 100;
                            try
                            {
                                XElement txtshowtopelem = control.State.Element("txtshowtop");
                                if (txtshowtopelem != null)
                                {
                                    intshowtop = int.Parse(txtshowtopelem.Value);
                                }
                            }
                            catch { }

                            // Controls are set from the restored values so the settings form shows
                            // what is being charted. Setting SelectedValue to a value not among
                            // the items can throw, which ends in the outer catch.
                            chkShowlegend.Checked = showlegend;
                            chkdatatable.Checked = showdata;
                            drplegendposition.SelectedValue = legendposition;
                            report.DataSource = dt;
                            report.DataTextField = "Reporttitle";
                            report.DataValueField = "Reportquery";
                            report.DataBind();
                            charttype.SelectedValue = charttypeselected;

                            if (control.State.Element("txtheight") != null)
                            {
                                txtheight.Text = control.State.Element("txtheight").Value;
                            }

                            // Shows the stored "show top" text as saved, even when it did not
                            // parse and the limit used is 100.
                            try
                            {
                                if (control.State.Element("txtshowtop") != null)
                                {
                                    txtshowtop.Text = control.State.Element("txtshowtop").Value;
                                }
                            }
                            catch
                            {
                                txtshowtop.Text = "100";
                            }

                            // Stays empty unless the team limitation adds parameters, so plain
                            // helpdesk queries run with no parameters.
                            List<IDbDataParameter> paramlist = new List<IDbDataParameter>();

                            // The stored report must still be one of the reports this user is
                            // allowed to see. Single quotes are doubled for the DataTable filter
                            // expression, so a value like O'Neil is matched as O''Neil instead of
                            // breaking the filter.
                            if (dt.Select("Reportquery='" + myreport.Replace("'", "''") + "'").Length == 0)
                            {
                                error = HttpUtility.HtmlEncode("Report cannot be found.");
                            }
                            else if (myreport.Contains("chartHD"))
                            {
                                // Protection against Sql Injection

                                string myreportquery = "";

                                try
                                {
                                    // The object name is passed as a parameter to look up the
                                    // stored query text. A missing row makes ToString on the null
                                    // result throw; the catch swallows that and leaves the query
                                    // empty, which leads to the not-found error below.
                                    myreportquery = DB.ExecuteScalar("SELECT [Query] FROM tsysDBobjects WHERE DBobjName = @p1", true, DB.NewDBParameter("@p1", myreport)).ToString();
                                }
                                catch { }

                                if (String.IsNullOrEmpty(myreportquery))
                                {
                                    error = HttpUtility.HtmlEncode("Report cannot be found.");
                                }
                                else
                                {
                                    // Teamlimitation for helpdesk users
                                    string teamlimit = "";

                                    // The restriction is added only for agents without
                                    // AccessAllTickets, and only when the query touches ticket
                                    // columns (text containing "htblticket.").
                                    if (User.Current().IsAgent()
                                        && !User.Current().IsInRole(LS.Enums.Permission.AccessAllTickets)
                                        && myreportquery.Contains("htblticket."))
                                    {
                                        Int32 forceddepartments = 0;
                                        // GetTeamLimitation returns an SQL fragment in slot 0 and
                                        // its parameter list in slot 1. The user and agent ids are
                                        // then added under both short and long names, so the query
                                        // text may refer to either.
                                        object[] tmp = LS.WS.HelpdeskActions.GetTeamLimitation(ref forceddepartments, null);
                                        teamlimit = tmp[0].ToString();
                                        paramlist = (List<IDbDataParameter>)tmp[1];

                                        paramlist.Add(DB.NewDBParameter("@uid", User.Current().UserID));
                                        paramlist.Add(DB.NewDBParameter("@aid", User.Current().AgentID));
                                        paramlist.Add(DB.NewDBParameter("@userid", User.Current().UserID));
                                        paramlist.Add(DB.NewDBParameter("@agentid", User.Current().AgentID));
                                    }

                                    // The placeholder is always replaced, with an empty fragment
                                    // for unrestricted users, so the literal "[teamrestriction]"
                                    // token never reaches the database.
                                    myreportquery = myreportquery.Replace("[teamrestriction]", teamlimit + " ");

                                    data = DB.ExecuteDataset(myreportquery, true, paramlist.ToArray());

                                    // Id columns are matched by lowercase name before the rename
                                    // at the end of this loop. For each row, a companion name
                                    // column (typename, name, teamname, statename) is filled from
                                    // the translated cache. The query must supply those companion
                                    // columns, or the assignment throws.
                                    foreach (DataColumn column in data.Columns)
                                    {
                                        if (column.ColumnName.ToLower() == "tickettypeid")
                                        {
                                            foreach (DataRow row in data.Rows)
                                            {
                                                row["typename"] = LS.Controllers.CacheController.GetItemFromCache(Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Name, row["tickettypeid"].ToString(), null);
                                            }
                                        }
                                        else if (column.ColumnName.ToLower() == "priority")
                                        {
                                            foreach (DataRow row in data.Rows)
                                            {
                                                row["name"] = LS.Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Priority, LS.Enums.TranslationAttribute.Name, row["priority"].ToString(), null);
                                            }
                                        }
                                        else if (column.ColumnName.ToLower() == "teamid")
                                        {
                                            foreach (DataRow row in data.Rows)
                                            {
                                                // A row with no team id keeps its own teamname text,
                                                // which is run through translation instead of a
                                                // cache lookup.
                                                if (row["teamid"].ToString() != "")
                                                {
                                                    row["teamname"] = LS.Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Team, LS.Enums.TranslationAttribute.Name, row["teamid"].ToString(), null);
                                                }
                                                else
                                                {
                                                    row["teamname"] = Tr.Do(row["teamname"].ToString(), Tr.TranslationEncoding.Html);
                                                }
                                            }
                                        }
                                        else if (column.ColumnName.ToLower() == "ticketstateid")
                                        {
                                            foreach (DataRow row in data.Rows)
                                            {
                                                row["statename"] = LS.Controllers.CacheController.GetItemFromCache(Enums.CacheItem.TicketState, LS.Enums.TranslationAttribute.Name, row["ticketstateid"].ToString(), null);
                                            }
                                        }
                                        else if (column.ColumnName.ToLower() == "source")
                                        {
                                            foreach (DataRow row in data.Rows)
                                            {
                                                row["source"] = Tr.Do(row["source"].ToString(), Tr.TranslationEncoding.Html);
                                            }
                                        }
                                        else if (column.ColumnName.ToLower() == "day")
                                        {
                                            foreach (DataRow row in data.Rows)
                                            {
                                                row["day"] = Tr.Do(row["day"].ToString(), Tr.TranslationEncoding.Html);
                                            }
                                        }
                                        // Capitalizes only the first letter, so "teamname" becomes
                                        // "Teamname". Renaming a column inside this foreach is
                                        // allowed because the collection itself is not changed.
                                        column.ColumnName = column.ColumnName.Substring(0, 1).ToUpper() + column.ColumnName.Substring(1);
                                    }

                                    // REMOVE REDUNDANT COLUMNS
                                    if (data.Columns.Contains("tickettypeid")) data.Columns.Remove("tickettypeid");
                                    if (data.Columns.Contains("priority")) data.Columns.Remove("priority");
                                    if (data.Columns.Contains("teamid")) data.Columns.Remove("teamid");
                                    if (data.Columns.Contains("ticketstateid")) data.Columns.Remove("ticketstateid");
                                }
                            }
                            else
                            {
                                // Runs the asset report by its stored query name. A non-empty
                                // error is rethrown as CustomException, so the outer catch shows
                                // its message without writing it to the log file.
                                data = DB.ExecuteReport(myreport, out error, false);
                                if (!String.IsNullOrWhiteSpace(error))
                                {
                                    throw new LS.Exceptions.CustomException(error, "");
                                }
                            }

                            // Rebinds the report list after the data has been fetched, so the
                            // SelectedValue set further down finds its item.
                            report.DataSource = dt;
                            report.DataTextField = "Reporttitle";
                            report.DataValueField = "Reportquery";
                            report.DataBind();

                            if (String.IsNullOrEmpty(error))
                            {
                                // A limit of zero or less turns truncation off. With 250 rows and
                                // a limit of 100, only the first 100 rows in query order are kept.
                                // The Rows.Count > 1 guard skips the copy for single-row results.
                                if (intshowtop > 0)
                                {
                                    if (data.Rows.Count > 1)
                                    {
                                        DataView dv = new DataView(data);
                                        data = dv.ToTable().AsEnumerable().Take(intshowtop).CopyToDataTable();
                                    }
                                }
                                // Two helpdesk reports return raw assignment and response times.
                                // They are replaced here by one row per agent or team, holding the
                                // average response time in minutes.
                                switch (myreport)
                                {
                                    #region Reply Time Average User

                                    case "web50repchartHDAverageResponseTimePerAgent":
                                        {
                                            //update data
                                            List<string> users = data.AsEnumerable().Select(r => r["username"].ToString()).Distinct().ToList();

                                            DataTable graph = new DataTable();
                                            graph.Columns.Add("Agent", typeof(string));
                                            graph.Columns.Add("Average Minutes", typeof(float));
                                            foreach (string user in users)
                                            {
                                                // Only rows where both dates are present add to the
                                                // sum, but the average divides by every row of that
                                                // agent. For example, 30 and 60 minutes plus one row
                                                // with no response date gives 90 / 3 = 30.
                                                var rows = data.AsEnumerable().Where(urow => urow.Field<string>("username") == user).Select(r => new { starttime = r["assigndate"], endtime = r["responsedate"] }).ToList();
                                                double minutescount = 0;
                                                foreach (var temp in rows)
                                                {
                                                    if (temp.starttime.ToString() != "" && temp.endtime.ToString() != "")
                                                        minutescount = minutescount + (((DateTime)temp.endtime) - (DateTime)temp.starttime).TotalMinutes;
                                                }
                                                double average = minutescount / rows.Count;
                                                DataRow row = graph.NewRow();
                                                row["Agent"] = user;
                                                row["Average Minutes"] = average;
                                                graph.Rows.Add(row);
                                            }
                                            data = graph;
                                            break;
                                        }

                                    #endregion Reply Time Average User

                                    #region Reply Time Average Team

                                    case "web50repchartHDAverageResponseTimePerTeam":
                                        {
                                            //update data
                                            List<string> users = data.AsEnumerable().Select(r => r["teamname"].ToString()).Distinct().ToList();

                                            DataTable graph = new DataTable();
                                            graph.Columns.Add("Team", typeof(string));
                                            graph.Columns.Add("Average Minutes", typeof(float));
                                            foreach (string user in users)
                                            {
                                                // Same averaging as per agent, grouped by teamname.
                                                // For example, a team with rows of 10 and 50 minutes
                                                // gets 30.
                                                var rows = data.AsEnumerable().Where(urow => urow.Field<string>("teamname") == user).Select(r => new { starttime = r["assigndate"], endtime = r["responsedate"] }).ToList();
                                                double minutescount = 0;
                                                foreach (var temp in rows)
                                                {
                                                    if (temp.starttime.ToString() != "" && temp.endtime.ToString() != "")
                                                        minutescount = minutescount + (((DateTime)temp.endtime) - (DateTime)temp.starttime).TotalMinutes;
                                                }
                                                double average = minutescount / rows.Count;
                                                DataRow row = graph.NewRow();
                                                row["Team"] = user;
                                                row["Average Minutes"] = average;
                                                graph.Rows.Add(row);
                                            }
                                            data = graph;
                                            break;
                                        }

                                        #endregion Reply Time Average Team
                                }

                                // The title is the Reporttitle of the matched report, minus its
                                // first six characters.
                                title = dt.Select("Reportquery='" + myreport.Replace("'", "''") + "'")[0]["Reporttitle"].ToString().Remove(0, 6); //6 = len(chart:)

                                if (showdata)
                                {
                                    tabledata.DataSource = Utils.HtmlEncodeDataTable(data);
                                    tabledata.DataBind();
                                }
                                report.SelectedValue = myreport;
                            }
                        }
                    }

                    // Checks that need data run only if no earlier step set an error. A chart
                    // needs a label column plus at least one value column, and at least one row.
                    if (String.IsNullOrEmpty(error))
                    {
                        if (data.Columns.Count < 2)
                        {
                            error = Tr.Do("This report has less than 2 columns...", Tr.TranslationEncoding.Html);
                            return;
                        }
                        if (data.Rows.Count == 0)
                        {
                            error = Tr.Do("This report has no results...", Tr.TranslationEncoding.Html);
                            return;
                        }

                        // Compared in lowercase, so stored values like "Pie" match. Any value
                        // other than pie, bar or column, including an empty one, draws a line
                        // chart with the column formatter.
                        switch (charttypeselected.ToLower())
                        {
                            case "pie":     //pie chart
                                // chartoptions is a renderer option fragment with a leading comma.
                                // The empty string for line charts adds no renderer.
                                chartoptions = ",renderer: jQuery.jqplot.PieRenderer";
                                getPieData(ref data, ref chartdata, ref ticks, ref legend);
                                break;

                            case "bar":     //horizontal bar chart
                                chartoptions = ",renderer:$.jqplot.BarRenderer";
                                GetHorBarData(ref data, ref chartdata, ref ticks, ref legend);
                                break;

                            case "column":  //bar chart
                                chartoptions = ",renderer:$.jqplot.BarRenderer";
                                GetBarData(ref data, ref chartdata, ref ticks, ref legend);
                                break;

                            default:        //line chart
                                // Line charts share the column formatter because both need one
                                // array of values per series plus tick labels.
                                chartoptions = "";
                                GetBarData(ref data, ref chartdata, ref ticks, ref legend);
                                break;
                        }
                        if (showdata)
                        {
                            // encode to protect against scripting attacks
                            tabledata.DataSource = Utils.HtmlEncodeDataTable(data);
                            tabledata.DataBind();
                        }

                        try
                        {
                            // "auto" gives 20 pixels per cell: 5 rows by 3 columns is 300. Text
                            // that is not a number falls back to the same formula through the
                            // catch.
                            if (txtheight.Text.ToLowerInvariant() == "auto")
                            {
                                height = data.Rows.Count * data.Columns.Count * 20;
                            }
                            else
                            {
                                height = int.Parse(txtheight.Text);
                            }
                        }
                        catch (Exception)
                        {
                            height = data.Rows.Count * data.Columns.Count * 20;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // CustomException carries messages meant for the user, such as report errors, so
                // only other exceptions are written to the log file. Either way, the message
                // reaches the page HTML-encoded.
                if (ex.GetType() != typeof(LS.Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                error = HttpUtility.HtmlEncode(ex.Message);
            }
        }

        /// <summary>
        /// Builds horizontal bar data. Each value column from 1 onward becomes a series of [value,
        /// position] pairs, and column 0 gives the axis labels. All series are joined into one
        /// string stored as chartdata's only element. Non-numeric cells are plotted as 0.
        /// </summary>
        private static void GetHorBarData(ref DataTable data, ref List<string> chartdata, ref string ticks, ref string legend)
        {

            StringBuilder sb;
            int i, j, d, row;
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
            sb = new StringBuilder();
            // THIS IS FOR BARCHARTS
            string[] labels = new string[data.Rows.Count];
            //THIS IS FOR BARCHART LEGEND
            string[] legends = new string[data.Columns.Count - 1];
            // Legend entries are the HTML-encoded names of every column after the first, one per
            // series.
            for (i = 1; i < data.Columns.Count; i++)
            {
                legends[i - 1] = HttpUtility.HtmlEncode(data.Columns[i].ColumnName);
            }
            chartdata = new List<string>();
            for (j = 1; j < data.Columns.Count; j++)
            {
                d = 0;
                sb.Append('[');
                // Rows are walked from last to first, so for rows A, B, C the positions are C=1,
                // B=2, A=3. The labels array is filled in that same reversed order, keeping labels
                // aligned with the positions.
                for (row = data.Rows.Count - 1; row > -1; row--)
                // Bar-chart Horizontal
                {
                    // Each value goes through float parsing and the serializer. A null or text
                    // cell throws, and the catch writes it as 0 at the same position.
                    try { sb.Append("[" + js.Serialize(float.Parse(data.Rows[row][j].ToString())) + "," + (d + 1) + "],"); }
                    catch (Exception) { sb.Append("[0," + (d + 1) + "],"); }
                    if (j == 1)
                        labels[d] = HttpUtility.HtmlEncode(data.Rows[row][0].ToString());
                    d++;
                }
                // Drops the trailing comma of the last pair before closing the series. This relies
                // on at least one row, which ShowWidget checks before calling.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("],");
            }
            // Drops the comma after the last series, leaving "[[..],[..]],[[..],[..]]" with one
            // bracketed list per value column.
            sb.Remove(sb.Length - 1, 1);
            chartdata.Add(sb.ToString());
            ticks = js.Serialize(labels);
            legend = js.Serialize(legends);
        }

        /// <summary>
        /// Builds pie data from only the first two columns as [label, value] pairs, so any later
        /// columns are ignored. The pair labels are HTML-encoded before serialization, and the
        /// ticks array gets the raw label text. The legend string is left as it was passed in.
        /// </summary>
        private static void getPieData(ref DataTable data, ref List<string> chartdata, ref string ticks, ref string legend)
        {
            StringBuilder sb;
            System.Web.Script.Serialization.JavaScriptSerializer js;
            string[] labels = new string[data.Rows.Count];
            js = new System.Web.Script.Serialization.JavaScriptSerializer();

            sb = new StringBuilder();             // change the data into the correct format
            sb.Append('[');
            Int32 i = 0;
            foreach (DataRow row in data.Rows)
            {
                // The value cell is serialized as is, without float parsing, so its JSON form
                // follows the column's data type.
                sb.Append("[" + js.Serialize(HttpUtility.HtmlEncode(row[0].ToString())) + "," + js.Serialize(row[1]) + "],");
                labels[i++] = row[0].ToString();
            }
            // Replaces the trailing comma with the closing bracket, giving one array of pairs such
            // as [["A",3],["B",5]].
            sb.Remove(sb.Length - 1, 1);
            sb.Append(']');
            chartdata = new List<string>();
            chartdata.Add(sb.ToString());
            ticks = js.Serialize(labels);
        }

        /// <summary>
        /// Builds column and line data. Each value column from 1 onward becomes a float array with
        /// one entry per row, column 0 supplies the tick labels, and the column names form the
        /// legend.
        /// </summary>
        private static void GetBarData(ref DataTable data, ref List<string> chartdata, ref string ticks, ref string legend)
        {
            StringBuilder sb;
            int i, j, d;
            System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
            float[] tempfloat;

            // THIS IS FOR BARCHART LABELS
            string[] stringarr = new string[data.Rows.Count];
            // THIS IS FOR BARCHART LEGEND
            string[] stringarr2 = new string[data.Columns.Count - 1];
            for (i = 1; i < data.Columns.Count; i++)
            {
                stringarr2[i - 1] = HttpUtility.HtmlEncode(data.Columns[i].ColumnName);
            }
            chartdata = new List<string>();
            // Column 0 is skipped because it holds the labels; a table with columns Name, Open,
            // Closed gives two series.
            for (i = 1; i < data.Columns.Count; i++)
            {
                d = 0;
                tempfloat = new float[data.Rows.Count];

                foreach (DataRow row in data.Rows)
                {
                    // Cells that do not parse as float become 0, so the series keeps one entry per
                    // row and stays aligned with the tick labels.
                    try { tempfloat[d] = float.Parse(row[i].ToString()); }
                    catch (Exception) { tempfloat[d] = 0; }

                    // Tick labels come from column 0 and are filled only during the first series
                    // pass. They are HTML-encoded here, like the legend.
                    if (i == 1)
                        stringarr[d] = HttpUtility.HtmlEncode(row[0].ToString());

                    d++;
                }
                // Each series is serialized separately, so chartdata temporarily holds one JSON
                // array per value column.
                chartdata.Add(js.Serialize(tempfloat));
            }
            sb = new StringBuilder();
            foreach (string temp in chartdata)
            {
                sb.Append(temp);
                sb.Append(',');
            }
            sb.Remove(sb.Length - 1, 1);
            // After this, chartdata[0] holds all series joined by commas, for example
            // "[1,2],[3,4]", while the later elements still hold single series.
            chartdata[0] = sb.ToString();
            ticks = js.Serialize(stringarr);
            legend = js.Serialize(stringarr2);
        }
    }
}
