/*
 * Builds an agent-statistics chart widget. Load fills the agent, team, chart-type, legend-position
 * and preset-range controls, then either writes the posted form values into bc.State as XML and
 * saves them, or loads the saved state. In both cases it hands everything to ShowWidget.
 * ShowWidget restores the control values (or defaults), turns the range choice into a start and
 * end DateTime, picks the agents, runs the chosen report query and the optional per-agent
 * statistics, and converts each report table into jqPlot data strings through getPieData,
 * GetBarData or GetHorBarData. Results leave only through ref parameters, and every per-agent list
 * follows agentslist order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.Script.Serialization;
using LS.Controllers;
using LS.Enums;
using LS.WS;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;

namespace LS.Widgets {
    /// <summary>
    /// Holds only static members; the parameterless constructor carries no state.
    /// </summary>
    public class AgentTracker {
        public AgentTracker() { }

        /// <summary>
        /// Entry point for one request. The current HTTP handler must be a BaseControl, because its
        /// FormAction, TabControlID and State are read and written here. Every output list and
        /// string is replaced by ShowWidget, so callers should read them only after this returns.
        /// </summary>
        public static void Load(ref HtmlForm WidgetForm, ref DropDownList selectteams, ref DropDownList selectagent, ref DropDownList selectagent2, ref DropDownList selectreport, ref RadioButtonList charttype,
            ref CheckBox chkdatatable, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref string error, ref List<DataTable> data, ref string chartoptions, ref List<List<string>> chartdata,
            ref List<string> legend, ref List<string> ticks, ref string txtstartdate, ref string txtenddate, ref TextBox txtrange1, ref TextBox txtrange2, ref CheckBox chkagentdata,
            ref List<DataTable> agentdata, ref bool chktoday, ref List<DataTable> subscriptions, ref List<int> avgworked, ref List<string> agentslist, ref List<DataTable> tabledata,
            ref List<Tuple<string, string>> mostworkedon, ref List<Tuple<string, string>> leastworkedon, ref List<int> avgresponse, ref HtmlSelect rangeselect, ref HtmlInputRadioButton rangeTypeAT1,
            ref HtmlInputRadioButton rangeTypeAT2, ref List<Tuple<string, string>> bestresponse, ref List<Tuple<string, string>> worstresponse, ref List<int> avgresolution, ref List<int> slapercentage,
            ref string date1, ref string date2) {
            var context = HttpContext.Current;
            var bc = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = bc.FormAction;
            // Rows of agents' user ids and names for the agent pickers. With AccessAllTickets this
            // lists every agent user with userid above 0; otherwise it lists only agents who share
            // at least one team with the current agent, matched through @p1.
            var ateams = DB.ExecuteDataset("SELECT htblusers.userid, htblusers.name FROM htblusers " +
                                            "INNER JOIN htblagents ON htblagents.userid = htblusers.userid " +
                                            (User.Current().IsInRole(Permission.AccessAllTickets) ? " WHERE htblusers.userid > 0 " : "WHERE htblagents.agentid IN (SELECT agentid FROM htblagentteam WHERE teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @p1)) AND htblusers.userid > 0 ") + 
                                            "ORDER BY htblusers.name", true, DB.NewDBParameter("@p1", User.Current().AgentID));
            // Team list for the team picker: every team with AccessAllTickets, otherwise only the
            // current agent's teams. The ORDER BY belongs to the restricted branch.
            var dTeams = DB.ExecuteDataset("SELECT teamid, teamname FROM htblteams " +
                (User.Current().IsInRole(Permission.AccessAllTickets) ? "" : "WHERE teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @p1) ORDER BY teamname"),
                true, DB.NewDBParameter("@p1", User.Current().AgentID));
            // selectagent is bound before the placeholder row is inserted. DataBind builds its
            // items at bind time, so this list has no "None selected" entry while selectagent2
            // does.
            selectagent.DataSource = ateams;
            selectagent.DataTextField = "name";
            selectagent.DataValueField = "userid";
            selectagent.DataBind();
            // The userid "0" row lets selectagent2 mean "no second agent"; ShowWidget skips the
            // second agent when this value is selected.
            var arow = ateams.NewRow();
            arow["userid"] = "0";
            arow["name"] = Translator.Do("None selected") + "...";
            ateams.Rows.InsertAt(arow, 0);
            selectagent2.DataSource = ateams;
            selectagent2.DataTextField = "name";
            selectagent2.DataValueField = "userid";
            selectagent2.DataBind();

            // Team id "0" means "no team", and ShowWidget then reports on the picked agents
            // instead of a team's members.
            var drow = dTeams.NewRow();
            drow["teamid"] = "0";
            drow["teamname"] = Translator.Do("None selected") + "...";
            dTeams.Rows.InsertAt(drow, 0);
            selectteams.DataSource = dTeams;
            selectteams.DataTextField = "teamname";
            selectteams.DataValueField = "teamid";
            selectteams.DataBind();

            // Item texts carry an icon img tag plus translated text, so they are HTML-encoded
            // translations. The values Pie, Column, Bar and Line are lower-cased and matched in
            // ShowWidget's chart switch.
            charttype.Items.Clear();
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/chart_pie.png\" width=\"16\" height=\"16\" /> " + Translator.Do("Pie", Translator.TranslationEncoding.Html), "Pie"));
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/chart_column.png\" width=\"16\" height=\"16\" /> " + Translator.Do("Column", Translator.TranslationEncoding.Html), "Column"));
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/bar.png\" width=\"16\" height=\"16\" /> " + Translator.Do("Bar", Translator.TranslationEncoding.Html), "Bar"));
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/chart_line.png\" width=\"16\" height=\"16\" /> " + Translator.Do("Line", Translator.TranslationEncoding.Html), "Line"));
            // Values are compass-point codes for where the chart legend is placed; "ne" is the
            // default chosen in ShowWidget.
            drplegendposition.Items.Clear();
            drplegendposition.Items.Add(new ListItem(Translator.Do("Top-Left"), "nw"));
            drplegendposition.Items.Add(new ListItem(Translator.Do("Top"), "n"));
            drplegendposition.Items.Add(new ListItem(Translator.Do("Top-Right"), "ne"));
            drplegendposition.Items.Add(new ListItem(Translator.Do("Right"), "e"));
            drplegendposition.Items.Add(new ListItem(Translator.Do("Bottom-Right"), "se"));
            drplegendposition.Items.Add(new ListItem(Translator.Do("Bottom"), "s"));
            drplegendposition.Items.Add(new ListItem(Translator.Do("Bottom-Left"), "sw"));
            drplegendposition.Items.Add(new ListItem(Translator.Do("Left"), "w"));

            // Values run 1 to 11 in list order, and ShowWidget uses SelectedIndex + 1 as the
            // switch key. Reordering or inserting items changes which date range each entry
            // produces.
            rangeselect.Items.Clear();
            rangeselect.Items.Add(new ListItem(Translator.Do("Last 24 Hours"), "1"));
            rangeselect.Items.Add(new ListItem(Translator.Do("Today"), "2"));
            rangeselect.Items.Add(new ListItem(Translator.Do("Yesterday"), "3"));
            rangeselect.Items.Add(new ListItem(Translator.Do("This Week"), "4"));
            rangeselect.Items.Add(new ListItem(Translator.Do("Last 7 Days"), "5"));
            rangeselect.Items.Add(new ListItem(Translator.Do("This Month"), "6"));
            rangeselect.Items.Add(new ListItem(Translator.Do("Last 30 Days"), "7"));
            rangeselect.Items.Add(new ListItem(Translator.Do("This Year"), "8"));
            rangeselect.Items.Add(new ListItem(Translator.Do("Last 12 Months"), "9"));
            rangeselect.Items.Add(new ListItem(Translator.Do("Previous Year"), "10"));
            rangeselect.Items.Add(new ListItem(Translator.Do("Last 5 years"), "11"));
            // On a save request the posted form values are copied into a fresh XML state and
            // persisted. Otherwise the previously saved state is loaded, which may leave bc.State
            // null and trigger the defaults.
            if (bc.IsSaveState()) {
                // Starts a new root each time, so the saved state holds only the elements added
                // below. ShowWidget reads every one of them, so none may be dropped.
                bc.State = new System.Xml.Linq.XElement("bc.State", "");
                bc.State.Add(new System.Xml.Linq.XElement("agent", context.Request["selectagent"]));
                bc.State.Add(new System.Xml.Linq.XElement("agent2", context.Request["selectagent2"]));
                bc.State.Add(new System.Xml.Linq.XElement("report", context.Request["selectreport"]));
                bc.State.Add(new System.Xml.Linq.XElement("charttype", context.Request["charttype"]));
                bc.State.Add(new System.Xml.Linq.XElement("showdata", chkdatatable.Checked));
                bc.State.Add(new System.Xml.Linq.XElement("showlegend", chkShowlegend.Checked));
                bc.State.Add(new System.Xml.Linq.XElement("legendposition", context.Request["drplegendposition"]));
                // The date field names carry bc.TabControlID, so several instances of the widget
                // on different tabs post distinct fields.
                bc.State.Add(new System.Xml.Linq.XElement("startdate", context.Request["txtstartdate" + bc.TabControlID]));
                // When "today" is ticked, the end date is stored as the current date in the user's
                // format rather than the posted text.
                bc.State.Add(new System.Xml.Linq.XElement("enddate", @context.Request["chktoday" + bc.TabControlID] == "on" ? DateTime.Now.ToString(User.Current().DateFormat) :
                    context.Request["txtenddate" + bc.TabControlID]));
                bc.State.Add(new System.Xml.Linq.XElement("range1", context.Request["txtrange1"]));
                bc.State.Add(new System.Xml.Linq.XElement("range2", context.Request["txtrange2"]));
                // A checkbox posts "on" only when ticked, so this stores true or false for
                // bool.Parse in ShowWidget.
                bc.State.Add(new System.Xml.Linq.XElement("agentdata", context.Request["chkagentdata"] == "on"));
                // Stores the chktoday value passed in by the caller, not a value read from the
                // request.
                bc.State.Add(new System.Xml.Linq.XElement("today", chktoday));
                bc.State.Add(new System.Xml.Linq.XElement("team", context.Request["selectteams"]));
                // A missing range selection is saved as "2", the second item, "Today".
                bc.State.Add(new System.Xml.Linq.XElement("rangeselect", context.Request["rangeselect"] ?? "2"));
                // ShowWidget treats "0" as the preset-range mode and any other value, including
                // empty, as the custom-date mode.
                bc.State.Add(new System.Xml.Linq.XElement("rangeTypeAT", context.Request["rangeTypeAT"]));
                bc.SaveState();
                ShowWidget(ref selectteams, ref selectagent, ref selectagent2, ref selectreport, ref charttype, ref chkdatatable, ref chkShowlegend, ref drplegendposition, ref error, ref data,
                    ref chartoptions, ref chartdata, ref legend, ref ticks, ref txtstartdate, ref txtenddate, ref txtrange1, ref txtrange2, ref chkagentdata, ref agentdata, ref chktoday,
                    ref subscriptions, ref avgworked, ref agentslist, ref tabledata, ref mostworkedon, ref leastworkedon, ref avgresponse, ref rangeselect, ref rangeTypeAT1, ref rangeTypeAT2,
                    ref bestresponse, ref worstresponse, ref avgresolution, ref slapercentage, ref date1, ref date2);
            } else {
                bc.LoadState();
                ShowWidget(ref selectteams, ref selectagent, ref selectagent2, ref selectreport, ref charttype, ref chkdatatable, ref chkShowlegend, ref drplegendposition, ref error, ref data,
                    ref chartoptions, ref chartdata, ref legend, ref ticks, ref txtstartdate, ref txtenddate, ref txtrange1, ref txtrange2, ref chkagentdata, ref agentdata, ref chktoday,
                    ref subscriptions, ref avgworked, ref agentslist, ref tabledata, ref mostworkedon, ref leastworkedon, ref avgresponse, ref rangeselect, ref rangeTypeAT1, ref rangeTypeAT2,
                    ref bestresponse, ref worstresponse, ref avgresolution, ref slapercentage, ref date1, ref date2);
            }
        }

        /// <summary>
        /// Fills the controls from state or defaults, computes the reporting period, and rebuilds
        /// every output list from scratch. Each per-agent list gets one entry per agent in
        /// agentslist. agentdata, subscriptions, the worked and response lists, avgresolution and
        /// slapercentage are filled only when chkagentdata is checked.
        /// </summary>
        private static void ShowWidget(ref DropDownList selectteams, ref DropDownList selectagent, ref DropDownList selectagent2, ref DropDownList selectreport, ref RadioButtonList charttype, ref CheckBox chkdatatable, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref string error, ref List<DataTable> data, ref string chartoptions, ref List<List<string>> chartdata, ref List<string> legend, ref List<string> ticks, ref string txtstartdate, ref string txtenddate, ref TextBox txtrange1, ref TextBox txtrange2, ref CheckBox chkagentdata, ref List<DataTable> agentdata, ref bool chktoday, ref List<DataTable> subscriptions, ref List<int> avgworked, ref List<string> agentslist, ref List<DataTable> tabledata, ref List<Tuple<string, string>> mostworkedon, ref List<Tuple<string, string>> leastworkedon, ref List<int> avgresponse, ref HtmlSelect rangeselect, ref HtmlInputRadioButton rangeTypeAT1, ref HtmlInputRadioButton rangeTypeAT2, ref List<Tuple<string, string>> bestresponse, ref List<Tuple<string, string>> worstresponse, ref List<int> avgresolution, ref List<int> slapercentage, ref string date1, ref string date2) {
            //main widget
            var bc = (BaseControl)HttpContext.Current.CurrentHandler;
            // No saved state: the current user is the agent, with no second agent, pie chart,
            // legend top-right, no report, the last seven days as custom dates, no note-count
            // bounds, agent data on, and the "Today" preset selected.
            if (bc.State == null) {
                selectagent.SelectedValue = User.Current().UserID.ToString();
                selectagent2.SelectedValue = "0";
                charttype.SelectedValue = "Pie";
                drplegendposition.SelectedValue = "ne";
                selectreport.SelectedValue = "0";
                chkShowlegend.Checked = false;
                chkdatatable.Checked = false;
                txtstartdate = DateTime.Today.AddDays(-7).ToString(User.Current().DateFormat);
                txtenddate = DateTime.Today.ToString(User.Current().DateFormat);
                // "-1" disables a bound; the report queries add a range filter only for values
                // above -1.
                txtrange1.Text = "-1";
                txtrange2.Text = "-1";
                chkagentdata.Checked = true;
                chktoday = false;
                selectteams.SelectedValue = "0";
                // Index 1 is the second range item, "Today".
                rangeselect.SelectedIndex = 1;
                rangeTypeAT1.Checked = true;                
            } else {
                // chktoday is read first because the end date below depends on it. Each element
                // read here must exist in the saved state, or .Value is read on a null element.
                chktoday = bool.Parse(bc.State.Element("today").Value);
                selectagent.SelectedValue = bc.State.Element("agent").Value;
                selectagent2.SelectedValue = bc.State.Element("agent2").Value;
                charttype.SelectedValue = bc.State.Element("charttype").Value;
                selectreport.SelectedValue = bc.State.Element("report").Value;
                chkShowlegend.Checked = bool.Parse(bc.State.Element("showlegend").Value);
                chkdatatable.Checked = bool.Parse(bc.State.Element("showdata").Value);
                drplegendposition.SelectedValue = bc.State.Element("legendposition").Value;
                txtstartdate = bc.State.Element("startdate").Value;
                // With "today" set, the end date always follows the current day rather than the
                // stored date.
                txtenddate = chktoday ? DateTime.Now.ToString(User.Current().DateFormat) : bc.State.Element("enddate").Value;
                txtrange1.Text = bc.State.Element("range1").Value;
                txtrange2.Text = bc.State.Element("range2").Value;
                chkagentdata.Checked = bool.Parse(bc.State.Element("agentdata").Value);
                selectteams.SelectedValue = bc.State.Element("team").Value;
                // The stored value is 1-based, matching the item values, hence the subtraction to
                // get a list index.
                rangeselect.SelectedIndex = int.Parse(bc.State.Element("rangeselect").Value) - 1;
                // Exactly one of the two radio buttons is checked, so the date logic below always
                // takes one branch.
                if (bc.State.Element("rangeTypeAT").Value == "0") {
                    rangeTypeAT1.Checked = true;
                } else {
                    rangeTypeAT2.Checked = true;
                }
            }

            DateTime dt1, dt2;
            if (rangeTypeAT1.Checked) {
                DateTime dtToday = DateTime.Today;
                DateTime dtNow = DateTime.Now;
                // Ranges are built from midnight today or from the current time. End points are
                // the last tick of the final day, except where a case states otherwise.
                switch (rangeselect.SelectedIndex + 1) {
                    case 1://last 24 hours
                        // Covers the 24 whole hours ending with the current hour. At 14:37:20 the
                        // start is yesterday at 15:00:00 and the end is today at 14:59:59.
                        dt1 = dtNow.AddHours(-23).AddMinutes(dtNow.Minute * -1).AddSeconds(dtNow.Second * -1);
                        dt2 = dtNow.AddMinutes(dtNow.Minute * -1).AddSeconds(dtNow.Second * -1).AddHours(1).AddSeconds(-1);
                        break;
                    case 3://yesterday                        
                        dt1 = dtToday.AddDays(-1);
                        dt2 = dtToday.AddTicks(-1);
                        break;
                    case 4://this week
                        // Maps DayOfWeek so that Monday is 0 and Sunday is 6; on a Wednesday, (3 +
                        // 6) % 7 = 2. dt1 is then Monday at 00:00 and dt2 is the following Sunday
                        // at 00:00.
                        int currDOW = ((int)dtToday.DayOfWeek + 6) % 7;
                        dt1 = dtToday.AddDays(0 - currDOW);
                        dt2 = dtToday.AddDays(6 - currDOW);
                        break;
                    case 5://last 7 days
                        dt1 = dtToday.AddDays(-6);
                        dt2 = dtToday.AddDays(1).AddTicks(-1);
                        break;
                    case 6://This month
                        // On day 15 of a 30-day month, currDay is 14, so dt1 is the 1st. dt2 is
                        // today plus 30 - 1 - 14 = 15 days, the 30th, moved to its last tick.
                        int currDay = dtToday.Day - 1;
                        dt1 = dtToday.AddDays(0 - currDay);
                        dt2 = dtToday.AddDays(DateTime.DaysInMonth(dtToday.Year, dtToday.Month) - 1 - currDay).AddDays(1).AddTicks(-1);
                        break;
                    case 7://last 30 days
                        dt1 = dtToday.AddDays(-29);
                        dt2 = dtToday.AddDays(1).AddTicks(-1);
                        break;
                    case 8://This year
                        dt1 = new DateTime(dtToday.Year, 1, 1);
                        dt2 = new DateTime(dtToday.Year, 12, 31).AddDays(1).AddTicks(-1);
                        break;
                    case 9://last 12 months
                        // On day 15 of a month, this goes back 11 months and then 14 days to the
                        // 1st of that month, giving twelve whole months that end with the current
                        // month.
                        dt1 = dtToday.AddMonths(-11).AddDays(-1 * (dtToday.Day - 1));
                        dt2 = dtToday.AddDays(DateTime.DaysInMonth(dtToday.Year, dtToday.Month) - dtToday.Day).AddDays(1).AddTicks(-1);
                        break;
                    case 10://previous year
                        dt1 = new DateTime(dtToday.Year - 1, 1, 1);
                        dt2 = new DateTime(dtToday.Year - 1, 12, 31).AddDays(1).AddTicks(-1);
                        break;
                    case 11://last 5 years
                        dt1 = new DateTime(dtToday.Year - 4, 1, 1);
                        dt2 = new DateTime(dtToday.Year, 12, 31).AddDays(1).AddTicks(-1);
                        break;
                    // Covers index 2 ("Today") and any value outside the listed cases.
                    default://today
                        dt1 = dtToday;
                        dt2 = dtToday.AddDays(1).AddTicks(-1);
                        break;
                }
            } else {
                // Custom dates must match the user's DateFormat exactly; ParseExact throws
                // FormatException otherwise.
                dt1 = DateTime.ParseExact(txtstartdate, User.Current().DateFormat, null);
                dt2 = chktoday ? DateTime.Now : DateTime.ParseExact(txtenddate, User.Current().DateFormat, null);
                // Both ends are widened to whole days, the end to 23:59:59. With "today" set, the
                // end is today's 23:59:59 rather than the stored end date.
                dt1 = new DateTime(dt1.Year, dt1.Month, dt1.Day, 0, 0, 0);
                dt2 = new DateTime(dt2.Year, dt2.Month, dt2.Day, 23, 59, 59);
            }
            // Parsed without validation, so the text boxes must hold integers; -1 means no bound.
            var range1 = int.Parse(txtrange1.Text);
            var range2 = int.Parse(txtrange2.Text);
            agentslist = new List<string>();


            // With no team, the list holds the first picked agent, or the current AgentID when
            // nothing is picked, plus the second agent when one other than "0" is chosen. With a
            // team, it is replaced by the user ids of all that team's agents, and the agent
            // pickers are ignored.
            if (selectteams.SelectedValue == "0") {
                agentslist.Add(selectagent.SelectedValue == "" ? User.Current().AgentID.ToString() : selectagent.SelectedValue);
                if (selectagent2.SelectedValue != "0") {
                    agentslist.Add(selectagent2.SelectedValue);
                }
            } else {
                agentslist = DB.ExecuteDataset("SELECT DISTINCT htblagents.userid FROM htblagentteam " + 
                                                                    "INNER JOIN htblagents ON htblagents.agentid = htblagentteam.agentid " + 
                                                                    "WHERE htblagentteam.teamid = @p1", true, DB.NewDBParameter("@p1", selectteams.SelectedValue)).Rows.OfType<DataRow>().Select(dr =>
                                                                        dr.Field<int>("userid").ToString()).ToList();
            }
            // Every output is recreated here, so results never accumulate across calls.
            data = new List<DataTable>();
            agentdata = new List<DataTable>();
            subscriptions = new List<DataTable>();
            tabledata = new List<DataTable>();
            avgworked = new List<int>();
            ticks = new List<string>();
            legend = new List<string>();
            chartdata = new List<List<string>>();
            mostworkedon = new List<Tuple<string, string>>();
            leastworkedon = new List<Tuple<string, string>>();
            avgresponse = new List<int>();
            bestresponse = new List<Tuple<string, string>>();
            worstresponse = new List<Tuple<string, string>>();
            avgresolution = new List<int>();
            slapercentage = new List<int>();
            // Formats as day, month and four-digit year with no separators and two-digit day and
            // month. Day 5 of month 3 gives "0503" followed by the year.
            date1 = (dt1.Day <= 9 ? "0" + dt1.Day : dt1.Day.ToString()) + (dt1.Month <= 9 ? "0" + dt1.Month : dt1.Month.ToString()) + dt1.Year.ToString();
            date2 = (dt2.Day <= 9 ? "0" + dt2.Day : dt2.Day.ToString()) + (dt2.Month <= 9 ? "0" + dt2.Month : dt2.Month.ToString()) + dt2.Year.ToString();
            // Without AccessAllTickets, every ticket query gets the team-limitation SQL fragment
            // and its parameters appended. With it, the fragment stays empty and those parameters
            // are never added.
            bool usertrace = User.Current().IsInRole(Permission.AccessAllTickets);
            string teamlimitation = "";
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            if (!usertrace) {
                int limitType = 10;
                // The returned array holds the SQL fragment at index 0 and its parameter list at
                // index 1.
                var data1 = HelpdeskActions.GetTeamLimitation(ref limitType, null);
                teamlimitation = data1[0].ToString();
                parameters = parameters.Concat((List<IDbDataParameter>)data1[1]).ToList();
                // @agentid and @userid are added only in this restricted branch, next to the
                // fragment's own parameters.
                parameters.Add(DB.NewDBParameter("@agentid", User.Current().AgentID));
                parameters.Add(DB.NewDBParameter("@userid", User.Current().UserID));
            }

            string sSql = "";
            // Report "0" builds no query; "1" counts tickets per number of type-1 notes; "2"
            // counts tickets per ticket type id.
            switch (selectreport.SelectedValue) {
                case "0":
                    break;
                case "1":
                    // The pieces are joined in order. When range1 is below 1, the first piece adds
                    // a row for tickets with no type-1 notes, UNIONed before the grouped counts.
                    // The range clause filters the per-ticket note count sm. With range1 2 and
                    // range2 5 it becomes "WHERE sm BETWEEN @r1 AND @r2" and has no zero row. With
                    // range1 -1 and range2 3 it becomes "WHERE sm < @r2" with the zero row.
                    string[] sqlstatement = {
                        (range1 < 1 ? "SELECT 0 AS [# notes], COUNT(htblticket.ticketid) AS [# tickets] from htblticket " +

                        "INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                                                "WHERE htblticket.ticketstateid = 1 AND htblagents.userid = @p1 AND htblticket.ticketstateid = 1 AND htblticket.date BETWEEN @d1 AND @d2 AND " +
                                                "htblticket.ticketid not in (SELECT ticketid FROM htblnotes WHERE notetype = 1) " + teamlimitation + "UNION " : ""),
                        "SELECT sm AS [# notes], COUNT(ticketid) AS [# tickets] FROM (SELECT htblnotes.ticketid, COUNT(htblnotes.noteid) AS sm " +
                        "FROM htblnotes INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                        "WHERE (htblagents.userid = @p1) AND htblnotes.notetype = 1 AND htblticket.ticketstateid = 1  AND htblticket.date BETWEEN @d1 AND @d2 ",
                        teamlimitation, 
                        "GROUP BY htblnotes.ticketid) AS cnt ",
                        ((range1 > -1)
                             ? ((range2 > -1) ? "WHERE sm BETWEEN @r1 AND @r2" : "WHERE sm > @r1")
                             : ((range2 > -1) ? "WHERE sm < @r2" : "")),
                        " GROUP BY sm ORDER BY [# notes]"
                               };
                    sSql = String.Concat(sqlstatement);
                    break;
                case "2":
                    // Counts state-1 tickets per ticket type id for the agent in the period. The
                    // range clause is built from range1 and range2 the same way as in report "1".
                    sSql = "SELECT COUNT(htblticket.ticketid) AS Amount, htblticket.tickettypeid AS Type FROM htblticket " +
                        "INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                           "WHERE htblticket.ticketstateid = 1 AND (htblagents.userid = @p1) AND htblticket.date BETWEEN @d1 AND @d2 " + teamlimitation +
                           ((range1 > -1)
                                ? ((range2 >
                                    -1)
                                       ? "AND Amount BETWEEN @r1 AND @r2"
                                       : "AND Amount > @r1")
                                : ((range2 > -1) ? "AND Amount < @r2" : "")
                           ) +
                            " GROUP BY htblticket.tickettypeid";
                    break;
            }
            // The period parameters are added even without a report, because the agent statistics
            // queries below also use @d1 and @d2.
            parameters.Add(DB.NewDBParameter("@d1", dt1));
            parameters.Add(DB.NewDBParameter("@d2", dt2));
            if (sSql != "") {
                parameters.Add(DB.NewDBParameter("@aid", User.Current().AgentID));
                parameters.Add(DB.NewDBParameter("@uid", User.Current().UserID));
                parameters.Add(DB.NewDBParameter("@r1", range1));
                parameters.Add(DB.NewDBParameter("@r2", range2));
                // Each agent gets a copy of the shared list, so @p1 is added once per query rather
                // than piling up in the shared list.
                foreach (var agentid in agentslist) {
                    var parms = new List<IDbDataParameter>(parameters);
                    parms.Add(DB.NewDBParameter("@p1", agentid));
                    var dataSet = DB.ExecuteDataset(sSql, true, parms.ToArray());
                    // Replaces the numeric type id with its cached translated name and moves it to
                    // the first column. The chart builders take column 0 as labels and the
                    // remaining columns as values.
                    if (selectreport.SelectedValue == "2") {
                        dataSet.Columns.Add("Ticket type");
                        foreach (DataRow row in dataSet.Rows) {
                            row["Ticket type"] = CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Name, row["Type"].ToString());
                        }
                        dataSet.Columns.Remove("Type");
                        dataSet.Columns["Ticket type"].SetOrdinal(0);
                    }
                    // The same DataTable instance goes into both data and tabledata.
                    data.Add(dataSet);
                    tabledata.Add(dataSet);
                }
            } else {
                // With no report, one empty table per agent keeps data aligned with agentslist, so
                // the chart loop still adds one empty entry per agent.
                foreach (var agentid in agentslist) {
                    data.Add(new DataTable());
                }
            }

            if (chkagentdata.Checked) {
                foreach (var agentid in agentslist) {
                    //create agent info table
                    var parms = new List<IDbDataParameter>(parameters);
                    parms.Add(DB.NewDBParameter("@p1", agentid));
                    // Two rows per agent: tt 1 counts non-spam tickets in state 1, and tt 2 counts
                    // non-spam tickets in any state, both in the period. The tt column keeps the
                    // two rows distinct, so UNION cannot merge them when the counts are equal.
                    agentdata.Add(DB.ExecuteDataset("SELECT 1 AS tt, COUNT(htblticket.ticketid) AS cnt FROM htblticket INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid " +
                                                        "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                                                        "WHERE (htblagents.userid = @p1) AND (htblticket.ticketstateid = 1) AND htblticket.spam <> 1 AND htblticket.date BETWEEN @d1 AND @d2 " + teamlimitation + "UNION " +
                                                        "SELECT 2 AS tt, COUNT(htblticket.ticketid) AS cnt FROM htblticket INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid " +
                                                        "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                                                        "WHERE (htblagents.userid = @p1) AND htblticket.spam <> 1 AND htblticket.date BETWEEN @d1 AND @d2 " + teamlimitation,
                                                        true, parms.ToArray()));
                    // Counts per subscriber type for tickets whose state is not 1. This query uses
                    // only @p1, so it applies neither the period nor the team limitation.
                    subscriptions.Add(DB.ExecuteDataset("SELECT htblticketsubscribers.type, COUNT(htblticketsubscribers.ticketid) AS cnt FROM htblticketsubscribers INNER JOIN htblticket ON htblticket.ticketid = htblticketsubscribers.ticketid WHERE htblticketsubscribers.agentid = @p1 AND htblticket.ticketstateid <> 1 GROUP BY htblticketsubscribers.type ORDER BY htblticketsubscribers.type", true, DB.NewDBParameter("@p1", agentid)));
                    //create the avg worked time and the most and least worked on tickets
                    int avgworkedtemp = -1;
                    // Item1 packs "minutes,ticketid" and Item2 holds the subject. The initial " 0"
                    // ticket id part parses to 0 and marks that no ticket has been recorded yet.
                    Tuple<string, string> mostworked = new Tuple<string, string>("0, 0", ""), leastworked = new Tuple<string, string>("0, 0", "");
                    // History rows limited to five type ids, for the first 100 ticket ids (by id)
                    // the agent has history on, restricted to state-1, non-spam tickets in the
                    // period. Ordering by ticket and then date lets the loop below walk each
                    // ticket's history as one consecutive run.
                    var datetbl = DB.ExecuteDataset("SELECT htblhistory.ticketid, htblhistory.date, htblhistory.typeid, htblhistory.ticketstateid, htblhistory.agentid, htblticket.subject,\n " +
                                        "htblticketstates.trackaswork, htblagents.userid FROM htblhistory INNER JOIN htblticket ON htblhistory.ticketid = htblticket.ticketid INNER JOIN \n" +
                                        "htblagents ON htblagents.agentid = htblhistory.agentid LEFT OUTER JOIN\n" +
                                        "htblticketstates ON htblhistory.ticketstateid = htblticketstates.ticketstateid \n" +
                                        "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                                        "WHERE (htblhistory.ticketid IN (SELECT DISTINCT TOP 100 ticketid FROM htblhistory AS htblhistory_1\n" +
                                        "           INNER JOIN htblagents ON htblagents.agentid = htblhistory_1.agentid WHERE (htblagents.userid = @p1)\n" +
                                        "           ORDER BY ticketid)) AND (htblticket.ticketstateid = 1) AND (htblhistory.typeid = 1 OR htblhistory.typeid = 13 OR \n" +
                                        "           htblhistory.typeid = 30 OR htblhistory.typeid = 31 OR htblhistory.typeid = 5) AND htblticket.date BETWEEN @d1 AND @d2 AND htblticket.spam <> 1 " +
                                        teamlimitation + "ORDER BY htblhistory.ticketid, htblhistory.date", true, parms.ToArray());

                    // Walks consecutive history rows. The gap between two rows of the same ticket
                    // counts as worked time when the earlier row's state has trackaswork set and
                    // lastagentid equals the agent being reported. Rows at 09:00 (tracked) and
                    // 09:40 add 40 minutes to both diff (this ticket) and totaltime (all tickets).
                    if (datetbl.Rows.Count > 0) {
                        TimeSpan diff = new TimeSpan(0), totaltime = new TimeSpan(0);
                        // Starts at 1 for the first ticket and rises at each ticket change, so it
                        // equals the number of distinct tickets and is the divisor for the
                        // average.
                        int times = 1;
                        var check = datetbl.Rows[0]["ticketid"].ToString();
                        var lastagentid = datetbl.Rows[0]["userid"].ToString();
                        for (int i = 1; i < datetbl.Rows.Count; i++) {
                            // A ticket change closes the previous ticket, whose last row is i - 1,
                            // and its diff is compared for most and least worked.
                            if (check != datetbl.Rows[i]["ticketid"].ToString()) {
                                times++;
                                if (diff.TotalMinutes > int.Parse(mostworked.Item1.Split(',')[0])) {
                                    mostworked = new Tuple<string, string>(((int)diff.TotalMinutes).ToString() + "," + datetbl.Rows[i - 1]["ticketid"],
                                                                            datetbl.Rows[i - 1]["subject"].ToString());
                                }

                                // The least-worked slot is taken by the first finished ticket,
                                // found by its ticket id part being 0, and afterwards only by a
                                // smaller minute count.
                                if (int.Parse(leastworked.Item1.Split(',')[1]) == 0 || diff.TotalMinutes < int.Parse(leastworked.Item1.Split(',')[0])) {
                                    leastworked = new Tuple<string, string>(((int)diff.TotalMinutes).ToString() + "," + datetbl.Rows[i - 1]["ticketid"],
                                                                            datetbl.Rows[i - 1]["subject"].ToString());
                                }
                                diff = new TimeSpan(0);
                                check = datetbl.Rows[i]["ticketid"].ToString();
                                lastagentid = datetbl.Rows[i]["userid"].ToString();
                                // The first row of a new ticket has no earlier row in the same
                                // ticket, so no interval ends here.
                                continue;
                            } else {
                                // A type-5 row hands the ticket to the row's user. The interval
                                // ending at that row is not counted, and later intervals count
                                // only while that user is the reported agent.
                                if (datetbl.Rows[i]["typeid"].ToString() == "5") {
                                    lastagentid = datetbl.Rows[i]["userid"].ToString();
                                } else {
                                    bool temptrack = false;
                                    // trackaswork comes through a LEFT OUTER JOIN. A missing state
                                    // converts to an empty string, which TryParse rejects, so that
                                    // interval is not counted.
                                    if (lastagentid == agentid && bool.TryParse(datetbl.Rows[i - 1]["trackaswork"].ToString(), out temptrack) && temptrack) {
                                        diff = diff.Add(((DateTime)datetbl.Rows[i]["date"]).Subtract((DateTime)datetbl.Rows[i - 1]["date"]));
                                        totaltime = totaltime.Add(((DateTime)datetbl.Rows[i]["date"]).Subtract((DateTime)datetbl.Rows[i - 1]["date"]));
                                    }
                                }
                            }
                        }
                        // The final ticket has no following change to close it, so it is compared
                        // here against the last row.
                        if (diff.TotalMinutes > int.Parse(mostworked.Item1.Split(',')[0])) {
                            mostworked = new Tuple<string, string>(((int)diff.TotalMinutes).ToString() + "," + datetbl.Rows[datetbl.Rows.Count - 1]["ticketid"],
                                                        datetbl.Rows[datetbl.Rows.Count - 1]["subject"].ToString());
                        }

                        if (int.Parse(leastworked.Item1.Split(',')[1]) == 0 || diff.TotalMinutes < int.Parse(leastworked.Item1.Split(',')[0])) {
                            leastworked = new Tuple<string, string>(((int)diff.TotalMinutes).ToString() + "," + datetbl.Rows[datetbl.Rows.Count - 1]["ticketid"],
                                                        datetbl.Rows[datetbl.Rows.Count - 1]["subject"].ToString());
                        }
                        // Total tracked minutes over distinct tickets, truncated: 150 minutes over
                        // 3 tickets gives 50.
                        avgworkedtemp = (int)(totaltime.TotalMinutes / times);
                    }
                    avgworked.Add(avgworkedtemp);
                    mostworkedon.Add(mostworked);
                    leastworkedon.Add(leastworked);
                    //create the avg response time and best and worst response time.
                    var datetble = DB.ExecuteDataset("SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblticket.date, MIN(htblnotes.date) AS notedate\n" +
                                                        "FROM htblticket INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid INNER JOIN\n" +
                                                        "htblnotes ON htblticket.ticketid = htblnotes.ticketid AND htblticket.fromuserid <> htblnotes.userid\n" +
                                                        "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid\n" +
                                                        "WHERE (htblagents.userid = @p1) AND (htblnotes.notetype = 1) AND htblticket.spam <> 1 AND htblticket.date BETWEEN @d1 AND @d2 " + teamlimitation +
                                                        "GROUP BY htblticket.ticketid, htblticket.date, htblticket.subject", true, parms.ToArray());
                    TimeSpan rspdiff = new TimeSpan(0);
                    // Same "minutes,ticketid" packing and " 0" empty marker as the worked-on
                    // tuples.
                    Tuple<string, string> bestdiff = new Tuple<string, string>("0, 0", ""), worstdiff = new Tuple<string, string>("0, 0", "");
                    if (datetble.Rows.Count > 0) {
                        foreach (DataRow dr in datetble.Rows) {
                            TimeSpan currdiff = (DateTime)dr["notedate"] - (DateTime)dr["date"];
                            rspdiff = rspdiff.Add(currdiff);
                            if (currdiff.TotalMinutes > int.Parse(worstdiff.Item1.Split(',')[0])) {
                                worstdiff = new Tuple<string, string>(((int)currdiff.TotalMinutes).ToString() + "," + dr["ticketid"], dr["subject"].ToString());
                            }

                            if (int.Parse(bestdiff.Item1.Split(',')[1]) == 0 || currdiff.TotalMinutes < int.Parse(bestdiff.Item1.Split(',')[0])) {
                                bestdiff = new Tuple<string, string>(((int)currdiff.TotalMinutes).ToString() + "," + dr["ticketid"], dr["subject"].ToString());
                            }
                        }
                    }
                    // The cast applies before the division, so this is integer division. 95
                    // minutes over 2 tickets gives 47, and no tickets gives 0 / 1 = 0.
                    avgresponse.Add((int)rspdiff.TotalMinutes / ((datetble.Rows.Count == 0) ? 1 : datetble.Rows.Count));
                    bestresponse.Add(bestdiff);
                    worstresponse.Add(worstdiff);
                    //create avg resolution time and sla compliance percentage
                    var tickettbl = DB.ExecuteDataset("SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblticket.date, MAX(htblhistory.date) AS histdate\n" +
                                        "FROM htblticket INNER JOIN htblhistory ON htblhistory.ticketid = htblticket.ticketid \n" +
                                        "INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid\n" +
                                        "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid\n" +
                                        "WHERE htblagents.userid = @p1 AND htblhistory.ticketstateid = 1 AND (htblhistory.typeid = 1 OR htblhistory.typeid = 30) AND htblticket.spam <> 1\n" +
                                        "AND htblticket.ticketstateid = 1 AND htblticket.spam <> 1 AND htblticket.date BETWEEN @d1 AND @d2 " + teamlimitation + "GROUP BY htblticket.ticketid, htblticket.subject, htblticket.date", parms.ToArray());
                    TimeSpan resdiff = new TimeSpan(0);
                    foreach (DataRow dr in tickettbl.Rows) {
                        resdiff = resdiff.Add((DateTime)dr["histdate"] - (DateTime)dr["date"]);
                    }
                    // Average resolution minutes, truncated, and 0 when there are no tickets.
                    avgresolution.Add((int)(resdiff.TotalMinutes / ((tickettbl.Rows.Count > 0) ? tickettbl.Rows.Count : 1)));
                    // pc counts tickets evaluated and pcnc counts tickets found past their SLA
                    // deadline.
                    int pc = 0, pcnc = 0;
                    // State-1 tickets with every matching history row, ordered by ticket and then
                    // date, so each ticket's last row holds its latest matching history date.
                    var opentbl = DB.ExecuteDataset("SELECT htblticket.ticketid, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved, htblticket.resolvecalc, htblhistory.date\n" +
                                                        "FROM htblticket INNER JOIN htblhistory ON htblticket.ticketid = htblhistory.ticketid INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid\n" +
                                                        "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid\n" +
                                                        "WHERE (htblticket.ticketstateid = 1) AND htblticket.spam <> 1 AND\n" +
                                                        "(htblhistory.ticketstateid = 1) AND (htblhistory.typeid = 1 OR htblhistory.typeid = 30) AND htblticket.date BETWEEN @d1 AND @d2 " + teamlimitation + "AND htblagents.userid = @p1 ORDER BY htblticket.ticketid, htblhistory.date", true, parms.ToArray());
                    // Tickets in any other state, each once, with the database server's current
                    // time as the comparison point.
                    var closedtbl = DB.ExecuteDataset("SELECT htblticket.ticketid, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved, htblticket.resolvecalc, GETDATE() AS datenow\n" +
                                                        "FROM htblticket INNER JOIN htblagents ON htblagents.agentid = htblticket.agentid \n" +
                                                        "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid \n" +
                                                        "WHERE (htblticket.ticketstateid <> 1) AND htblticket.spam <> 1 AND htblticket.date BETWEEN @d1 AND @d2 AND htblagents.userid = @p1 " + teamlimitation + "ORDER BY htblticket.ticketid", true, parms.ToArray());
                    for (int i = 0; i < opentbl.Rows.Count; i++) {
                        //only evaluate the last history entry of each ticket
                        if (i < opentbl.Rows.Count - 1 && opentbl.Rows[i]["ticketid"].ToString() == opentbl.Rows[i + 1]["ticketid"].ToString()) {
                            continue;
                        }
                        // Tickets without an SLA still add to pc, so they count as compliant in
                        // the percentage.
                        pc++;
                        //no SLA
                        if (opentbl.Rows[i]["slaname"].ToString() == "") {
                            continue;
                        }

                        //test for compliance
                        if (bool.Parse(opentbl.Rows[i]["resolvecalc"].ToString())) {
                            if ((DateTime)opentbl.Rows[i]["slaresolved"] < (DateTime)opentbl.Rows[i]["date"]) {
                                pcnc++;
                            }
                        } else {
                            if ((DateTime)opentbl.Rows[i]["slainitial"] < (DateTime)opentbl.Rows[i]["date"]) {
                                pcnc++;
                            }
                        }
                    }

                    // Same test as above, but each row is one ticket and the deadline is compared
                    // with the database's current time.
                    for (int i = 0; i < closedtbl.Rows.Count; i++) {
                        pc++;
                        //no SLA
                        if (closedtbl.Rows[i]["slaname"].ToString() == "") {
                            continue;
                        }

                        //test for compliance
                        if (bool.Parse(closedtbl.Rows[i]["resolvecalc"].ToString())) {
                            if ((DateTime)closedtbl.Rows[i]["slaresolved"] < (DateTime)closedtbl.Rows[i]["datenow"]) {
                                pcnc++;
                            }
                        } else {
                            if ((DateTime)closedtbl.Rows[i]["slainitial"] < (DateTime)closedtbl.Rows[i]["datenow"]) {
                                pcnc++;
                            }
                        }
                    }

                    // With no tickets, pc becomes 1 so the division is defined, and the result is
                    // 100.
                    if (pc == 0) {
                        pc = 1;
                    }
                    // Integer percentage of compliant tickets: 8 tickets with 2 breaches gives 600
                    // / 8 = 75.
                    slapercentage.Add(((pc - pcnc) * 100) / pc);
                }
            }

            // Builds one chartdata, ticks and legend entry per data table, so all three stay
            // aligned with agentslist. Empty tables skip the builder and add an empty list and two
            // empty strings.
            for (int j = 0; j < data.Count; j++) {
                var tempdata = data[j];
                var tempchartdata = new List<string>();
                string tempticks = "";
                string templegend = "";
                // "line" has no case and falls to the default: column-style data with no renderer
                // option. chartoptions is overwritten on each pass, but the chart type is the same
                // throughout, so it ends with one value.
                switch (charttype.SelectedValue.ToLower()) {
                    case "pie":
                        chartoptions = ",renderer: jQuery.jqplot.PieRenderer";
                        //create the chartdata as a collection of (name, value) pairs
                        if (data[j].Rows.Count > 0) {
                            getPieData(ref tempdata, ref tempchartdata, ref tempticks, ref templegend);
                        }
                        break;
                    case "bar":
                        chartoptions = ",renderer:$.jqplot.BarRenderer";
                        if (data[j].Rows.Count > 0) {
                            GetHorBarData(ref tempdata, ref tempchartdata, ref tempticks, ref templegend);
                        }
                        break;
                    case "column":
                        chartoptions = ",renderer:$.jqplot.BarRenderer";
                        if (data[j].Rows.Count > 0) {
                            GetBarData(ref tempdata, ref tempchartdata, ref tempticks, ref templegend);
                        }
                        break;
                    default:
                        chartoptions = "";
                        if (data[j].Rows.Count > 0) {
                            GetBarData(ref tempdata, ref tempchartdata, ref tempticks, ref templegend);
                        }
                        break;
                }
                // The builders take the table by ref but never replace it, so this writes back the
                // same instance.
                data[j] = tempdata;
                chartdata.Add(tempchartdata);
                ticks.Add(tempticks);
                legend.Add(templegend);
            }
        }

        /// <summary>
        /// Horizontal-bar data: column 0 gives category labels, and each later column is a series
        /// whose points are [value, 1-based row position], so categories sit on the vertical axis.
        /// Rows ("A", 3) and ("B", 5) give "[[3,1],[5,2]]". Several series are joined as
        /// "[...],[...]" in the single chartdata string. The caller passes only tables that have
        /// rows.
        /// </summary>
        private static void GetHorBarData(ref DataTable data, ref List<string> chartdata, ref string ticks, ref string legend) {
            var jss = new JavaScriptSerializer();
            var sb = new StringBuilder();
            string[] ticks2 = new string[data.Rows.Count];
            // Legend entries are the names of every column after the first, one per series.
            string[] legends = new string[data.Columns.Count - 1];
            for (var i = 1; i < data.Columns.Count; i++) {
                legends[i - 1] = data.Columns[i].ColumnName;
            }

            chartdata = new List<string>();
            for (var i = 1; i < data.Columns.Count; i++) {
                int counter = 0;
                sb.Append('[');
                foreach (DataRow row in data.Rows) {
                    try {
                        // A cell that float.Parse rejects, including an empty one, is plotted as 0
                        // at the same position.
                        sb.Append("[" + jss.Serialize(float.Parse(row[i].ToString())) + "," + (counter + 1) + "],");
                    } catch (Exception) {
                        sb.Append("[0," + (counter + 1) + "],");
                    }
                    // Labels are the same for every series, so they are collected only on the
                    // first one.
                    if (i == 1) {
                        ticks2[counter] = row[0].ToString();
                    }
                    counter++;
                }
                // Drops the trailing comma after the series' last point before closing the series.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("],");
                
            }
            // Drops the comma after the last series.
            sb.Remove(sb.Length - 1, 1);
            chartdata.Add(sb.ToString());
            ticks = jss.Serialize(ticks2);
            legend = jss.Serialize(legends);            
        }

        /// <summary>
        /// Pie data from the first two columns only: each row becomes a JSON pair [label, value],
        /// so a row ("Incident", 4) gives [["Incident",4]]. Further columns are ignored. The legend
        /// argument is never assigned, so the caller's value is kept. The caller passes only tables
        /// that have rows, since an empty table would leave "[" to be removed.
        /// </summary>
        private static void getPieData(ref DataTable data, ref List<string> chartdata, ref string ticks, ref string legend) {
            var sb = new StringBuilder();
            string[] ticks2 = new string[data.Rows.Count];
            var jss = new JavaScriptSerializer();
            sb.Append('[');
            int counter = 0;
            foreach (DataRow row in data.Rows) {
                sb.Append("[" + jss.Serialize(row[0]) + "," + jss.Serialize(row[1]) + "],");
                ticks2[counter++] = row[0].ToString();
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append(']');
            chartdata = new List<string>();
            chartdata.Add(sb.ToString());
            ticks = jss.Serialize(ticks2);
        }

        /// <summary>
        /// Column data: column 0 gives the tick labels, and each later column becomes a JSON float
        /// array, one per series, in column order. Non-numeric cells become 0. All series are then
        /// joined with commas into chartdata[0]. With series [1,2] and [3,4], chartdata[0] becomes
        /// "[1,2],[3,4]", and the later entries stay as they were.
        /// </summary>
        private static void GetBarData(ref DataTable data, ref List<string> chartdata, ref string ticks, ref string legend) {
            StringBuilder sb;
            var jss = new JavaScriptSerializer();
            string[] ticks2 = new string[data.Rows.Count];
            float[] serieschartdata;
            string[] legends = new string[data.Columns.Count - 1];
            for (var i = 1; i < data.Columns.Count; i++) {
                legends[i - 1] = data.Columns[i].ColumnName;
            }

            chartdata = new List<string>();
            for (var i = 1; i < data.Columns.Count; i++) {
                int counter = 0;
                serieschartdata = new float[data.Rows.Count];
                foreach (DataRow row in data.Rows) {
                    try {
                        // float.Parse uses the current culture, so decimal separators in cell text
                        // are read by the server's culture settings.
                        serieschartdata[counter] = float.Parse(row[i].ToString());
                    } catch (Exception) {
                        serieschartdata[counter] = 0;
                    }


                    // Tick labels come from column 0 and are gathered only on the first series
                    // pass.
                    if (i == 1) {
                        ticks2[counter] = row[0].ToString();
                    }
                    counter++;
                }

                chartdata.Add(jss.Serialize(serieschartdata));
            }

            // The combined string overwrites the first series' entry. Consumers that use only
            // chartdata[0] see every series, and the extra entries remain in the list.
            sb = new StringBuilder();
            foreach (string d in chartdata) {
                sb.Append(d);
                sb.Append(',');
            }
            sb.Remove(sb.Length - 1, 1);
            chartdata[0] = sb.ToString();
            ticks = jss.Serialize(ticks2);
            legend = jss.Serialize(legends);
        }
    }
}
