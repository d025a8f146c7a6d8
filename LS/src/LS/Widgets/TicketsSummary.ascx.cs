/*
 * Loads a dashboard widget that lists tickets in a date range, filtered by ticket type, team and
 * agent, and adds SLA, worked-time, note-count and custom-field data to each ticket. Load fetches
 * the types, teams and agents the current user may pick and fills the range dropdown. It then
 * either saves the posted filter into the widget's XML state or reloads the saved state, and calls
 * ShowWidget. ShowWidget turns that state, or its defaults, into a start and end date and a SQL
 * filter. It runs the ticket query, keeps one row per ticket, and fills extra columns with further
 * queries per ticket. Every result goes back to the page through the ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Enums;
using LS.Models;

namespace LS.Widgets
{
    /// <summary>
    /// Holds only static methods and no fields; all state lives in the BaseControl handler and the
    /// ref arguments.
    /// </summary>
    public class TicketsSummary
    {
        public static void Load(object sender, EventArgs e, ref System.Web.UI.HtmlControls.HtmlForm WidgetForm, ref List<int> types, ref List<int> teams, ref List<int> agents, ref System.Web.UI.HtmlControls.HtmlSelect rangeselect, ref System.Web.UI.HtmlControls.HtmlInputRadioButton rangeTypeAT1, ref System.Web.UI.HtmlControls.HtmlInputRadioButton rangeTypeAT2, ref string txtstartdate, ref string txtenddate, ref bool chktoday, ref DataTable dttypes, ref DataTable dtteams, ref DataTable dtagents, ref DataTable tickets, ref string height)
        {
            var context = System.Web.HttpContext.Current;
            // The form action, tab id and saved state all come from the page handler, so this cast
            // throws InvalidCastException if the current handler isn't a BaseControl.
            var w = ((BaseControl)HttpContext.Current.CurrentHandler);
            // Form Action
            WidgetForm.Action = w.FormAction;

            // Get types, teams and agents
            dttypes = DB.ExecuteDataset("SELECT htbltickettypes.tickettypeid, htbltickettypes.icon FROM htbltickettypes" + (User.Current().IsInRole(Permission.AccessAllTickets) ? "" : " INNER JOIN htbltickettypeteams ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid WHERE htbltickettypeteams.teamid IN \n                (SELECT teamid FROM htblagentteam WHERE agentid = @p1)") + " ORDER BY htbltickettypes.typename", DB.NewDBParameter("@p1", User.Current().AgentID));
            // Users without AccessAllTickets only see agents who share at least one team with
            // them; the type query above links types to the user's teams through
            // htbltickettypeteams in the same way. Users whose username joined with domain equals
            // 'Unauthenticated.' are left out.
            dtagents = DB.ExecuteDataset("SELECT htblagents.agentid, htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.img FROM htblusers INNER JOIN htblagents ON htblagents.userid = htblusers.userid \n                                                    WHERE htblusers.username + htblusers.userdomain <> 'Unauthenticated.' " + (User.Current().IsInRole(Permission.AccessAllTickets) ? "" : "AND htblagents.agentid IN (SELECT agentid FROM htblagentteam WHERE teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @p1))") + "ORDER BY htblusers.name", true, DB.NewDBParameter("@p1", User.Current().AgentID));
            // Teams are limited to the current agent's own teams unless the user holds
            // AccessAllTickets; @p1 is passed either way but is only referenced in the restricted
            // form.
            dtteams = DB.ExecuteDataset("SELECT teamid, teamname, color FROM htblteams " + (User.Current().IsInRole(Permission.AccessAllTickets) ? "" : "WHERE teamid IN (SELECT teamid FROM htblagentteam WHERE agentid = @p1) ORDER BY teamname"), true, DB.NewDBParameter("@p1", User.Current().AgentID));

            // Select boxes
            rangeselect.Items.Clear();
            // The values 1 to 11 are what gets saved as rangeselect, and ShowWidget maps them back
            // to SelectedIndex by subtracting one and to the switch cases. Their order and values
            // must stay in step with that switch.
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("Last 24 Hours"), "1"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("Today"), "2"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("Yesterday"), "3"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("This Week"), "4"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("Last 7 Days"), "5"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("This Month"), "6"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("Last 30 Days"), "7"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("This Year"), "8"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("Last 12 Months"), "9"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("Previous Year"), "10"));
            rangeselect.Items.Add(new System.Web.UI.WebControls.ListItem(Tr.Do("Last 5 years"), "11"));

            // Define objects
            types = new List<int>();
            teams = new List<int>();
            // These lists are replaced again in ShowWidget, which rebuilds them from state or
            // defaults.
            agents = new List<int>();

            // Process filter record
            if (w.IsSaveState())
            {
                // Record what we need to remember
                string typestr = "";
                // Each checkbox named widget + tab id + type + id posts 'on' when ticked, and the
                // ticked ids are joined with commas; ticking types 3 and 7 stores '3,7'. Only ids
                // present in dttypes are checked, so no id outside the user's list is saved.
                foreach (DataRow dr in dttypes.Rows)
                {
                    if (context.Request["widget" + w.TabControlID + "type" + dr["tickettypeid"]] == "on")
                    {
                        if (typestr != "")
                        {
                            typestr += ",";
                        }
                        typestr += dr["tickettypeid"];
                    }
                }
                string teamstr = "";
                // Same comma list for teams, limited to the rows of dtteams.
                foreach (DataRow dr in dtteams.Rows)
                {
                    if (context.Request["widget" + w.TabControlID + "team" + dr["teamid"]] == "on")
                    {
                        if (teamstr != "")
                        {
                            teamstr += ",";
                        }
                        teamstr += dr["teamid"];
                    }
                }
                string agentstr = "";
                // Same comma list for agents, limited to the rows of dtagents.
                foreach (DataRow dr in dtagents.Rows)
                {
                    if (context.Request["widget" + w.TabControlID + "agent" + dr["agentid"]] == "on")
                    {
                        if (agentstr != "")
                        {
                            agentstr += ",";
                        }
                        agentstr += dr["agentid"];

                    }
                }
                // The state is rebuilt from scratch on each save, and ShowWidget reads every
                // element added here. A missing one makes Element(...) return null there and
                // .Value throw.
                w.State = new System.Xml.Linq.XElement("bc.State", "");
                w.State.Add(new System.Xml.Linq.XElement("types", typestr));
                w.State.Add(new System.Xml.Linq.XElement("teams", teamstr));
                w.State.Add(new System.Xml.Linq.XElement("agents", agentstr));
                w.State.Add(new System.Xml.Linq.XElement("startdate", context.Request["txtstartdate" + w.TabControlID]));
                // When 'today' is ticked, the current date in the user's format is stored instead
                // of the posted end date.
                w.State.Add(new System.Xml.Linq.XElement("enddate", (context.Request["chktoday" + w.TabControlID] == "on") ? System.DateTime.Now.ToString(User.Current().DateFormat) : context.Request["txtenddate" + w.TabControlID]));
                // The boolean is written as the text 'true' or 'false', which bool.Parse in
                // ShowWidget reads back.
                w.State.Add(new System.Xml.Linq.XElement("today", (context.Request["chktoday" + w.TabControlID] == "on")));
                // Falls back to '2', the Today option, when the dropdown wasn't posted.
                w.State.Add(new System.Xml.Linq.XElement("rangeselect", context.Request["rangeselect"] ?? "2"));
                w.State.Add(new System.Xml.Linq.XElement("rangeTypeAT", context.Request["rangeTypeAT"]));
                w.State.Add(new System.Xml.Linq.XElement("height", context.Request["height" + w.TabControlID]));
                // State is saved before ShowWidget runs, so the page shows exactly the filter just
                // stored.
                w.SaveState();

                ShowWidget(ref types, ref teams, ref agents, ref rangeselect, ref rangeTypeAT1, ref rangeTypeAT2, ref txtstartdate, ref txtenddate, ref chktoday, ref tickets, ref height);
            }
            else
            {
                // Formulate filter
                w.LoadState();
                // ShowWidget applies its defaults if State is still null after LoadState.
                ShowWidget(ref types, ref teams, ref agents, ref rangeselect, ref rangeTypeAT1, ref rangeTypeAT2, ref txtstartdate, ref txtenddate, ref chktoday, ref tickets, ref height);
            }
        }

        /// <summary>
        /// Reads the filter from w.State, or uses defaults when State is null, and sets the
        /// dropdown, radio buttons and date fields to match. It then works out the date range,
        /// queries matching tickets and copies one enriched row per ticket into tickets. The
        /// controls set here also decide the range computed below.
        /// </summary>
        private static void ShowWidget(ref List<int> types, ref List<int> teams, ref List<int> agents, ref System.Web.UI.HtmlControls.HtmlSelect rangeselect, ref System.Web.UI.HtmlControls.HtmlInputRadioButton rangeTypeAT1, ref System.Web.UI.HtmlControls.HtmlInputRadioButton rangeTypeAT2, ref string txtstartdate, ref string txtenddate, ref bool chktoday, ref DataTable tickets, ref string height)
        {
            DataTable dt;
            int i;
            DateTime dtTmp, startDate, endDate;
            int rselectedIndex, rownum;
            string str;

            var w = ((BaseControl)HttpContext.Current.CurrentHandler);

            // Default values
            if (w.State == null)
            {
                // The date fields default to the last seven days, but the preset radio with Today
                // is selected, so Today is what actually gets queried.
                types = new List<int>();
                teams = new List<int>();
                agents = new List<int>();
                txtstartdate = System.DateTime.Today.AddDays(-7).ToString(User.Current().DateFormat);
                txtenddate = System.DateTime.Today.ToString(User.Current().DateFormat);
                chktoday = false;
                rangeselect.SelectedIndex = 1;
                rangeTypeAT1.Checked = true;
                height = "";
            }
            else
            {
                // Types
                var tmp = w.State.Element("types").Value;
                // Empty pieces are skipped, so an empty saved string gives an empty list; any
                // other non-numeric piece makes int.Parse throw FormatException.
                types = new List<int>();
                foreach (string s in tmp.Split(','))
                {
                    if (s != "")
                    {
                        types.Add(int.Parse(s));
                    }
                }

                // Teams
                tmp = w.State.Element("teams").Value;
                teams = new List<int>();
                foreach (string s in tmp.Split(','))
                {
                    if (s != "")
                    {
                        teams.Add(int.Parse(s));
                    }
                }

                // Agents
                tmp = w.State.Element("agents").Value;
                agents = new List<int>();
                foreach (string s in tmp.Split(','))
                {
                    if (s != "")
                    {
                        agents.Add(int.Parse(s));
                    }
                }

                // Today
                chktoday = bool.Parse(w.State.Element("today").Value);

                // Dates
                txtstartdate = w.State.Element("startdate").Value;
                // With 'today' ticked, the end date always follows the current date, not the date
                // stored at save time.
                txtenddate = !chktoday ? w.State.Element("enddate").Value : System.DateTime.Now.ToString(User.Current().DateFormat);

                // Range 
                rangeselect.SelectedIndex = int.Parse(w.State.Element("rangeselect").Value) - 1;
                // '0' selects the preset range radio; any other stored value, including an empty
                // one, selects the custom dates radio.
                if (w.State.Element("rangeTypeAT").Value == "0")
                {
                    rangeTypeAT1.Checked = true;
                }
                else
                {
                    rangeTypeAT2.Checked = true;
                }
                height = w.State.Element("height").Value;
            }

            // Both are placeholders until the branches below assign them, and every path through
            // those branches assigns both.
            startDate = new DateTime();
            endDate = new DateTime();

            // Preset ranges are recomputed from the clock on each load, so a saved 'This Week'
            // moves with the calendar.
            if (rangeTypeAT1.Checked)
            {
                // Re-calc date range
                DateTime hoje = System.DateTime.Today;
                DateTime agora = System.DateTime.Now;

                // Converts the index back to the option value, so the case numbers match the
                // values added in Load.
                rselectedIndex = rangeselect.SelectedIndex + 1;
                switch (rselectedIndex)
                {
                    case 1:
                        // Covers 24 whole clock hours ending with the current one. At 14:37:20 the
                        // start is 15:00:00 the previous day and the end is 14:59:59 today.
                        // Minutes and seconds are removed, but sub-second parts of Now stay.
                        startDate = agora.AddHours(-23).AddMinutes(agora.Minute * -1).AddSeconds(agora.Second * -1);
                        endDate = agora.AddMinutes(agora.Minute * -1).AddSeconds(agora.Second * -1).AddHours(1).AddSeconds(-1);
                        break;
                    case 2:
                    // Any unknown value falls back to Today, from midnight to the last tick before
                    // the next midnight.
                    default:
                        startDate = hoje;
                        endDate = hoje.AddDays(1).AddTicks(-1);
                        break;
                    case 3:
                        startDate = hoje.AddDays(-1);
                        // Yesterday ends one tick before today's midnight.
                        endDate = hoje.AddTicks(-1);
                        break;
                    case 4:
                        // DayOfWeek counts from Sunday as 0, so shifting it by 6 modulo 7 makes
                        // Monday the first day of the week and Sunday the last.
                        int dayofweek = (Convert.ToInt32(hoje.DayOfWeek) + 6) % 7;
                        // For a Wednesday, dayofweek is (3 + 6) % 7 = 2, so the start moves back
                        // two days to Monday.
                        startDate = hoje.AddDays(0 - dayofweek);
                        endDate = hoje.AddDays(6 - dayofweek);
                        break;
                    case 5:
                        // Seven calendar days including today.
                        startDate = hoje.AddDays(-6);
                        endDate = hoje.AddDays(1).AddTicks(-1);
                        break;
                    case 6:
                        // On day 15 of a 30-day month, day2day is 14, so the start is day 1 and
                        // the end is day 15 + 15 = day 30, extended to its last tick.
                        int day2day = hoje.Day - 1;
                        startDate = hoje.AddDays(0 - day2day);
                        endDate = hoje.AddDays(DateTime.DaysInMonth(hoje.Year, hoje.Month) - 1 - day2day).AddDays(1).AddTicks(-1);
                        break;
                    case 7:
                        // Thirty calendar days including today.
                        startDate = hoje.AddDays(-29);
                        endDate = hoje.AddDays(1).AddTicks(-1);
                        break;
                    case 8:
                        startDate = new DateTime(hoje.Year, 1, 1);
                        endDate = new DateTime(hoje.Year, 12, 31).AddDays(1).AddTicks(-1);
                        break;
                    case 9:
                        // Starts on the first day of the month eleven months back and ends at the
                        // end of the current month, giving twelve calendar months.
                        startDate = hoje.AddMonths(-11).AddDays(-1 * (hoje.Day - 1));
                        endDate = hoje.AddDays(DateTime.DaysInMonth(hoje.Year, hoje.Month) - hoje.Day).AddDays(1).AddTicks(-1);
                        break;
                    case 10:
                        startDate = new DateTime(hoje.Year - 1, 1, 1);
                        endDate = new DateTime(hoje.Year - 1, 12, 31).AddDays(1).AddTicks(-1);
                        break;
                    case 11:
                        // Five calendar years: from the start of the year four years back to the
                        // end of this year.
                        startDate = new DateTime(hoje.Year - 4, 1, 1);
                        endDate = new DateTime(hoje.Year, 12, 31).AddDays(1).AddTicks(-1);
                        break;
                }
           }
           else
           {
                // Convert dates
                startDate = DateTime.ParseExact(txtstartdate, User.Current().DateFormat, null);
                endDate = chktoday ? System.DateTime.Now : DateTime.ParseExact(txtenddate, User.Current().DateFormat, null);
                // Times are dropped so the custom range covers whole days, from 00:00:00 on the
                // start date to 23:59:59 on the end date.
                startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
                endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);
            }

            // Who can select all tickets 
            bool canSeeAll = User.Current().IsInRole(Permission.AccessAllTickets);

            // Types
            str = "";
            // Ids within a group are ORed and the groups are ANDed together. Types 3 and 7 with
            // team 2 give ' AND (htblticket.tickettypeid = 3 OR htblticket.tickettypeid = 7) AND
            // (htblticketteam.teamid = 2)'. The lists hold ints, so only numbers reach the SQL
            // text.
            string tmpstr = "";
            foreach (int i2 in types)
            {
                if (tmpstr != "")
                {
                    tmpstr += " OR ";
                }
                tmpstr += "htblticket.tickettypeid = " + i2;
            }
            if (tmpstr != "")
            {
                str += " AND (" + tmpstr + ")";
            }
            tmpstr = "";

            // Teams
            foreach (int i2 in teams)
            {
                if (tmpstr != "")
                {
                    tmpstr += " OR ";
                }
                tmpstr += "htblticketteam.teamid = " + i2;
            }
            if (tmpstr != "")
            {
                str += " AND (" + tmpstr + ")";
            }
            tmpstr = "";

            // Agents
            foreach (int i2 in agents)
            {
                if (tmpstr != "")
                {
                    tmpstr += " OR ";
                }
                tmpstr += "htblticket.agentid = " + i2;
            }
            if (tmpstr != "")
            {
                str += " AND (" + tmpstr + ")";
            }

            // Select
            if (!canSeeAll)
            {
                // Without AccessAllTickets, a ticket must belong to one of the agent's teams, be
                // assigned to the agent, have been raised by the user, or have the agent as a
                // subscriber.
                str += " AND (htblticketteam.teamid IN(SELECT teamid FROM htblagentteam WHERE agentid = @aid) OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid AND ticketid IS NOT NULL)) ";
            }

            // When str is empty, meaning the user sees all tickets and chose no type, team or
            // agent, no query runs and the table stays empty. Otherwise a ticket yields one row
            // per team and history entry, sorted by ticket id and then newest history first.
            // closeddate is set only on history rows with typeid 1 or 30 and ticketstateid 1, and
            // datenow is the database clock.
            dt = str == "" ? new DataTable() : DB.ExecuteDataset("SELECT \n                      htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.ticketstateid, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved, CASE WHEN htblticket.resolvecalc = 1 THEN 1 ELSE 0 END AS res, CASE WHEN (htblhistory.typeid = 1 OR\n                      htblhistory.typeid = 30) AND htblhistory.ticketstateid = 1 THEN htblhistory.date ELSE NULL END AS closeddate, htblticket.tickettypeid, \n                      htblticket.ticketstateid, htblusers.img, htblusers.username, GETDATE() AS datenow, htblticket.fromuserid, htblticket.agentid, htblagents.userid AS agentuserid FROM htblticket INNER JOIN\n                      htblticketteam ON htblticketteam.ticketid = htblticket.ticketid LEFT OUTER JOIN\n                      htblagents ON htblticket.agentid = htblagents.agentid LEFT OUTER JOIN\n                      htblusers ON htblagents.userid = htblusers.userid LEFT OUTER JOIN\n                      htblhistory ON htblticket.ticketid = htblhistory.ticketid\n                      WHERE htblticket.date BETWEEN @d1 AND @d2 " + str + " ORDER BY htblticket.ticketid ASC, htblhistory.histid DESC", true, DB.NewDBParameter("@d1", startDate), DB.NewDBParameter("@d2", endDate), DB.NewDBParameter("@aid", User.Current().AgentID), DB.NewDBParameter("@uid", User.Current().UserID));

            // These computed columns are added before Clone, so tickets gets both the query
            // columns and these, and ImportRow can carry every value across.
            dt.Columns.Add("firstnote", typeof(DateTime));
            dt.Columns.Add("time1");
            dt.Columns.Add("time2");
            dt.Columns.Add("color1");
            dt.Columns.Add("color2");
            dt.Columns.Add("color3");
            dt.Columns.Add("worked");
            dt.Columns.Add("clientnotes");
            dt.Columns.Add("agentnotes");
            dt.Columns.Add("customs");
            tickets = dt.Clone();

            // Ids already written to tickets, so each ticket is output once.
            var lTickets = new List<int>();
            // Process rows
            for (rownum = 0; rownum < dt.Rows.Count; rownum++)
            {
                // Count double entries in tickets and get only the last updated
                while (!lTickets.Contains(int.Parse(dt.Rows[rownum]["ticketid"].ToString())))
                {
                    // Moves forward over this ticket's rows while the current row has no close
                    // date. The row used is therefore the newest close event, or the ticket's last
                    // row if it has none. For ticket 5 with rows (no close, close, no close), the
                    // second row is used, and the third is passed over because 5 is then in
                    // lTickets.
                    if (rownum + 1 < dt.Rows.Count && dt.Rows[rownum]["closeddate"].ToString() == "" && dt.Rows[rownum]["ticketid"].ToString() == dt.Rows[rownum + 1]["ticketid"].ToString())
                    {
                        rownum++;
                        continue;
                    }
                    lTickets.Add(int.Parse(dt.Rows[rownum]["ticketid"].ToString()));

                    // Get the first note of agent
                    var dtFirstNote = DB.ExecuteDataset("SELECT TOP 1 date FROM htblnotes WHERE notetype = 1 AND userid IN (SELECT userid FROM htblagents) AND ticketid = @p1 \n                                                    ORDER BY date ASC", true, DB.NewDBParameter("@p1", dt.Rows[rownum]["ticketid"]));
                    // Earliest type 1 note written by any user who is an agent. It is DBNull when
                    // there is none, which the SLA checks below treat as no first response yet.
                    dt.Rows[rownum]["firstnote"] = dtFirstNote.Rows.Count > 0 ? dtFirstNote.Rows[0][0] : DBNull.Value;

                    // Check if SLA expired
                    dt.Rows[rownum]["color3"] = "#ffffff";
                    // A countdown to the first-response deadline is shown only while no agent has
                    // answered, a deadline exists and the ticket isn't closed.
                    if (dt.Rows[rownum]["firstnote"].ToString() == "" && dt.Rows[rownum]["slainitial"].ToString() != "" && dt.Rows[rownum]["closeddate"].ToString() == "")
                    {
                        // Deadline minus the database time, so a positive result is time left and
                        // a negative one is time overdue.
                        TimeSpan diffDate = (DateTime)dt.Rows[rownum]["slainitial"] - (DateTime)dt.Rows[rownum]["datenow"];
                        int aux = (int)diffDate.TotalMinutes;
                        // Integer division splits the whole minutes into parts, so 1530 gives '1d
                        // 1h 30m '. For negative totals every part is zero or negative, so -90
                        // gives '-1h -30m '. Zero parts are left out, and a total of exactly zero
                        // gives an empty string.
                        int days = aux / 60 / 24;
                        int hours = aux / 60 - days * 24;
                        int minutes = aux - (days * 24 * 60) - hours * 60;
                        dt.Rows[rownum]["time1"] = (days != 0 ? days + "d " : "") + (hours != 0 ? hours + "h " : "") + (minutes != 0 ? minutes + "m " : "");
                        // color3 is shared with the resolve check below, so either overdue
                        // deadline sets it.
                        if (aux < 0)
                        {
                            dt.Rows[rownum]["color3"] = "#ffeded";
                        }
                    }
                    else
                    {
                        dt.Rows[rownum]["time1"] = DBNull.Value;
                    }

                    // SLA ok or not
                    if (dt.Rows[rownum]["slaname"].ToString() != "")
                    {
                        // Red when the first agent note is missing or came later than slainitial,
                        // green when it came in time; tickets without an SLA name get black.
                        if (dt.Rows[rownum]["firstnote"].ToString() == "" || (DateTime)dt.Rows[rownum]["firstnote"] > (DateTime)dt.Rows[rownum]["slainitial"])
                        {
                            dt.Rows[rownum]["color1"] = "#ff0000";
                        }
                        else
                        {
                            dt.Rows[rownum]["color1"] = "#009900";
                        }
                    }
                    else
                    {
                        dt.Rows[rownum]["color1"] = "#000000";
                    }

                    // Check if SLA expired (resolve)
                    if (dt.Rows[rownum]["closeddate"].ToString() == "" && dt.Rows[rownum]["slaresolved"].ToString() != "")
                    {
                        DateTime aux2;
                        // Unless res is 1, slaresolved holds a duration stored as an offset from
                        // 1900-01-01, the SQL Server datetime zero, and that duration is added to
                        // slainitial. For example, 1900-01-02 06:00 adds 30 hours. With res 1,
                        // slaresolved is already an absolute deadline.
                        if (dt.Rows[rownum]["res"].ToString() != "1")
                        {
                            aux2 = (DateTime)dt.Rows[rownum]["slainitial"] + ((DateTime)dt.Rows[rownum]["slaresolved"] - new DateTime(1900, 1, 1, 0, 0, 0));
                        }
                        else
                        {
                            aux2 = (DateTime)dt.Rows[rownum]["slaresolved"];
                        }
                        TimeSpan diffDate = aux2 - (DateTime)dt.Rows[rownum]["datenow"];
                        int aux = (int)diffDate.TotalMinutes;
                        int days = aux / 60 / 24;
                        int hours = aux / 60 - days * 24;
                        int minutes = aux - (days * 24 * 60) - hours * 60;
                        dt.Rows[rownum]["time2"] = (days != 0 ? days + "d " : "") + (hours != 0 ? hours + "h " : "") + (minutes != 0 ? minutes + "m " : "");
                        // Shares color3 with the first-response check above.
                        if (aux < 0)
                        {
                            dt.Rows[rownum]["color3"] = "#ffeded";
                        }
                    }
                    else
                    {
                        dt.Rows[rownum]["time2"] = DBNull.Value;
                    }

                    // SLA ok or not (resolve)
                    if (dt.Rows[rownum]["slaname"].ToString() != "")
                    {
                        // Closed tickets are judged at their close date, open ones at the
                        // database's current time.
                        DateTime aux1 = dt.Rows[rownum]["closeddate"].ToString() == "" ? (DateTime)dt.Rows[rownum]["datenow"] : (DateTime)dt.Rows[rownum]["closeddate"];
                        DateTime aux2;
                        if (dt.Rows[rownum]["res"].ToString() != "1")
                        {
                            // The same deadline as in the countdown above, written the other way
                            // round: slaresolved + (slainitial − 1900-01-01) equals slainitial +
                            // (slaresolved − 1900-01-01).
                            aux2 = (DateTime)dt.Rows[rownum]["slaresolved"] + ((DateTime)dt.Rows[rownum]["slainitial"] - new DateTime(1900, 1, 1, 0, 0, 0));
                        }
                        else
                        {
                            aux2 = (DateTime)dt.Rows[rownum]["slaresolved"];
                        }
                        // Red when the ticket closed, or is still open, after the deadline; green
                        // otherwise.
                        if (aux1 > aux2)
                        {
                            dt.Rows[rownum]["color2"] = "#ff0000";
                        }
                        else
                        {
                            dt.Rows[rownum]["color2"] = "#009900";
                        }
                    }
                    else
                    {
                        dt.Rows[rownum]["color2"] = "#000000";
                    }

                    // Work time
                    DataTable dt2 = DB.ExecuteDataset("SELECT htblhistory.date, htblhistory.ticketstateid, htblticketstates.trackaswork, GETDATE() AS datenow FROM htblhistory INNER JOIN htblticketstates ON htblticketstates.ticketstateid = htblhistory.ticketstateid WHERE (htblhistory.ticketid = @p1) AND (htblhistory.typeid = 1 OR htblhistory.typeid = 13 OR htblhistory.typeid = 30 OR htblhistory.typeid = 31) ORDER BY htblhistory.date ASC", true, DB.NewDBParameter("@p1", dt.Rows[rownum]["ticketid"]));
                    // Work time sums the gap between each pair of consecutive history events whose
                    // earlier event's state has trackaswork set. If the last event's state counts
                    // too, the time from it to now is added. Events at 09:00 (work), 10:30 (not
                    // work) and 11:00 (work), with now at 11:45, give 1h 30m + 45m = '2h 15m '.
                    if (dt2.Rows.Count == 0)
                    {
                        dt.Rows[rownum]["worked"] = "";
                    }
                    else
                    {
                        dtTmp = (DateTime)dt2.Rows[0]["date"];
                        TimeSpan st = new TimeSpan(0);
                        for (i = 1; i < dt2.Rows.Count; i++)
                        {
                            // trackaswork must be non-null here, since its empty text would make
                            // bool.Parse throw FormatException.
                            if (bool.Parse(dt2.Rows[i - 1]["trackaswork"].ToString()))
                            {
                                st = st.Add(((DateTime)dt2.Rows[i]["date"]).Subtract(dtTmp));
                            }
                            dtTmp = (DateTime)dt2.Rows[i]["date"];
                        }
                        if (bool.Parse(dt2.Rows[dt2.Rows.Count - 1]["trackaswork"].ToString()))
                        {
                            // datenow comes from the database's GETDATE, so the open interval ends
                            // at database time rather than at the web server's clock.
                            st = st.Add(((DateTime)dt2.Rows[0]["datenow"]).Subtract(dtTmp));
                        }
                        // Parts come from total minutes as in the SLA countdowns, truncated toward
                        // zero.
                        int day = (int)(st.TotalMinutes / 60 / 24);
                        int hour = (int)(st.TotalMinutes / 60 - day * 24);
                        int min = (int)(st.TotalMinutes - (day * 24 * 60) - hour * 60);
                        dt.Rows[rownum]["worked"] = (day != 0 ? day + "d " : "") + (hour != 0 ? hour + "h " : "") + (min != 0 ? min + "m " : "");
                    }

                    // Notes
                    dt.Rows[rownum]["clientnotes"] = DB.ExecuteScalar("SELECT COUNT(noteid) FROM htblnotes WHERE ticketid = @p1 AND userid = @p2 AND notetype = 1", DB.NewDBParameter("@p1", dt.Rows[rownum]["ticketid"]), DB.NewDBParameter("@p2", dt.Rows[rownum]["fromuserid"]));
                    dt.Rows[rownum]["agentnotes"] = DB.ExecuteScalar("SELECT COUNT(noteid) FROM htblnotes WHERE ticketid = @p1 AND userid = @p2 AND notetype = 1", DB.NewDBParameter("@p1", dt.Rows[rownum]["ticketid"]), DB.NewDBParameter("@p2", dt.Rows[rownum]["agentuserid"]));

                    // Customs
                    var customs = LS.WS.HelpdeskActions.GetTicketCustomFields(int.Parse(dt.Rows[rownum]["ticketid"].ToString()), false);
                    // str, used earlier for the SQL filter, is reused here to pack this ticket's
                    // custom fields.
                    str = "";
                    foreach (TicketCustomField tc in customs.Value)
                    {
                        int id = tc.FieldId;
                        // A field with FieldId 0 adds nothing. For any other field, '||||' is
                        // appended whenever str already holds text. Name, value, color and color2,
                        // joined with '|||', are appended only when name, value and color are all
                        // non-empty. Two full fields give 'A|||1|||#f00|||x||||B|||2|||#00f|||y'.
                        if (id != 0)
                        {
                            if (str != "")
                            {
                                str += "||||";
                            }
                            if (tc.Name != "" && tc.Value != "" && tc.Color != "")
                            {
                                str += tc.Name + "|||" + tc.Value + "|||" + tc.Color + "|||" + tc.Color2;
                            }
                        }
                    }
                    dt.Rows[rownum]["customs"] = str;
                    // ImportRow copies the enriched row into tickets, whose schema was cloned from
                    // dt, so every column carries over.
                    tickets.ImportRow(dt.Rows[rownum]);
                }
            }
        }
    }
}
