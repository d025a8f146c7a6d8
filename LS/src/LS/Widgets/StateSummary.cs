/*
 * Fills a dashboard widget that counts tickets per state, grouped by agent, priority, ticket type
 * or source. Load refills the four-item report dropdown, then either replaces the handler's XML
 * state with the posted report and excludestates values and saves it, or loads the stored state.
 * In both cases ShowWidget reads that state and builds a state-exclusion filter from it. For
 * restricted users it also builds a team-permission clause, then runs the grouped query chosen by
 * the report value. Every result goes back through ref parameters, and the current handler must be
 * a BaseControl because the state lives on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Linq;
using LS.Enums;
using LS.Controllers;
using LS.Models;
using LS.WS;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace LS.Widgets
{
    /// <summary>
    /// Ticket-count-per-state widget grouped by agent, priority, type or source, with user-chosen
    /// states left out.
    /// </summary>
    public static class StateSummary
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref DataTable result, ref string title, ref DropDownList report, ref DataTable states, ref HiddenField excludestates, ref DataTable allstates, ref string statesstr)
        {
            // The cast throws InvalidCastException when the current handler is not a BaseControl,
            // before anything is rendered.
            BaseControl control = (BaseControl)HttpContext.Current.CurrentHandler;

            WidgetForm.Action = control.FormAction;
            HttpContext Context = HttpContext.Current;

            // Clearing first means repeated loads of the same control end with exactly four
            // options rather than accumulating duplicates.
            report.Items.Clear();
            // The values "1" to "4" are the same strings ShowWidget switches on and the same
            // numbers GetStateWidgetName maps to titles.
            report.Items.Add(new ListItem(GetStateWidgetName(1), "1"));
            report.Items.Add(new ListItem(GetStateWidgetName(2), "2"));
            report.Items.Add(new ListItem(GetStateWidgetName(3), "3"));
            report.Items.Add(new ListItem(GetStateWidgetName(4), "4"));


            #region plugin

            // On save, the posted report and excludestates replace the whole stored state; no
            // reporttitle element is written here.
            if (control.IsSaveState())
            {
                // Any previously loaded state is discarded, so only the elements added below exist
                // after a save.
                control.State = new XElement("state", "");
                // The posted value is stored unchecked. ShowWidget later selects it in the
                // dropdown, parses it as an int, and matches it against the switch cases.
                XElement reportel = new XElement("report", Context.Request["report"]);
                control.State.Add(reportel);

                // When excludestates is not posted, the element is empty and its Value is "",
                // which ShowWidget treats as nothing excluded.
                XElement excludestatesel = new XElement("excludestates", Context.Request["excludestates"]);

                control.State.Add(excludestatesel);

                // The state is saved before ShowWidget runs, so the widget renders from exactly
                // what was just stored.
                control.SaveState();

                ShowWidget(ref result, ref title, ref report, ref states, ref excludestates, ref allstates, ref statesstr);
            }
            else
            {
                // ShowWidget copes with a State that is still null after loading by writing
                // defaults.
                control.LoadState();

                ShowWidget(ref result, ref title, ref report, ref states, ref excludestates, ref allstates, ref statesstr);
            }

            #endregion
        }

        /// <summary>
        /// Builds the state dropdown data and the report table from the stored state, applying team
        /// permissions unless the user is an agent allowed to see all tickets.
        /// </summary>
        private static void ShowWidget(ref DataTable result, ref string title, ref DropDownList report, ref DataTable states, ref HiddenField excludestates, ref DataTable allstates, ref string statesstr)
        {
            BaseControl control = (BaseControl)HttpContext.Current.CurrentHandler;

            // First use with no saved state: defaults to report 1 with nothing excluded.
            if (control.State == null)
            {
                result = new DataTable();
                control.State = new XElement("state", "");
                control.State.Add(new XElement("report", 1));
                control.State.Add(new XElement("reporttitle", GetStateWidgetName(1)));
                control.State.Add(new XElement("excludestates", ""));
            }
            // The selection is set before DataBind so the bound dropdown shows the stored report.
            report.SelectedValue = control.State.Element("report").Value;
            report.DataBind();
            // e.g. a stored "3" parses to 3 and gives the "State by Ticket Type" title.
            title = GetStateWidgetName(int.Parse(control.State.Element("report").Value));

            // Echoing the stored list into the hidden field lets the next save post the same
            // exclusions back.
            excludestates.Value = control.State.Element("excludestates").Value;
            // excludestates is a comma-separated id list; empty entries are skipped, and int.Parse
            // throws on any non-numeric entry, which keeps raw text out of the query.
            string[] ex = control.State.Element("excludestates").Value.Split(new[] { ',' });
            // For a stored value "2,5," the loop yields "htblticketstates.ticketstateid <> 2 AND
            // htblticketstates.ticketstateid <> 5", and the trailing empty entry adds nothing.
            string excludestatesquery = "";
            foreach (string e in ex)
            {
                if (e != "")
                {
                    if (excludestatesquery != "")
                    {
                        excludestatesquery += " AND ";
                    }
                    excludestatesquery += "htblticketstates.ticketstateid <> " + int.Parse(e);
                }

            }

            //Dropdownstates
            states = DB.ExecuteDataset("SELECT htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color, COUNT(htblticket.ticketid) AS total, htblticketstates.sortorder FROM htblticketstates LEFT OUTER JOIN htblticket ON htblticket.ticketstateid = htblticketstates.ticketstateid " + (excludestatesquery == "" ? " " : "WHERE " + excludestatesquery) + " GROUP BY htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color, htblticketstates.sortorder ORDER BY htblticketstates.sortorder ASC");
            // Ids of the non-excluded states joined by "x", e.g. 1x3x5.
            statesstr = "";
            foreach (DataRow r in states.Rows)
            {
                if (statesstr != "")
                { statesstr += "x"; }
                statesstr += r["ticketstateid"].ToString();
            }

            // Same query without the exclusion filter, so every state can still be offered for
            // re-inclusion.
            allstates = DB.ExecuteDataset("SELECT htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color, COUNT(htblticket.ticketid) AS total, htblticketstates.sortorder FROM htblticketstates LEFT OUTER JOIN htblticket ON htblticket.ticketstateid = htblticketstates.ticketstateid GROUP BY htblticketstates.ticketstateid, htblticketstates.statename, htblticketstates.color, htblticketstates.sortorder ORDER BY htblticketstates.sortorder ASC");


            //Ticket query
            List<System.Data.IDbDataParameter> permissionparameter = new List<System.Data.IDbDataParameter>();
            // @aid and @uid are added for every report, but only the teampermissions clause refers
            // to them.
            permissionparameter.Add(DB.NewDBParameter("@aid", User.Current().AgentID));
            permissionparameter.Add(DB.NewDBParameter("@uid", User.Current().UserID));
            string teampermissions = "";
            // Restricts visibility for non-agents and for agents without AccessAllTickets.
            if (!User.Current().IsAgent() || !User.Current().IsInRole(Permission.AccessAllTickets))
            {
                // One counter runs across all teams, so type parameters are numbered @p0, @p1, @p2
                // regardless of which team they came from.
                int i = 0;
                // Opens a parenthesis closed at the end of the last subscriber clause; the whole
                // block is ANDed onto the WHERE.
                string addteammethod = " AND (htblticketteam.teamid = NULL OR htblticketteam.teamid = ''";
                // The agent's teams come from the agent cache rather than a query here.
                Agent a = AgentController.GetCachedAgent(User.Current().AgentID);
                foreach (Team t in a.Teams.Values)
                {
                    // Team ids are integers from the cached agent and are concatenated directly;
                    // ticket type ids go in as numbered parameters.
                    addteammethod += " OR htblticketteam.teamid = " + t.TeamID;
                    // This @p1 belongs to its own one-off query, so it does not clash with the @p
                    // numbering collected in permissionparameter.
                    DataTable teamtypt = DB.ExecuteDataset("SELECT tickettypeid FROM htbltickettypeteams WHERE teamid = @p1", DB.NewDBParameter("@p1", t.TeamID));
                    foreach (DataRow typercord in teamtypt.Rows)
                    {
                        // @p0, @p1... are numbered across all teams so names never repeat within
                        // one query.
                        addteammethod += " OR htblticket.tickettypeid = @p" + i;
                        // The type id is passed as the raw column value, not converted.
                        permissionparameter.Add(DB.NewDBParameter("@p" + i, typercord["tickettypeid"]));
                        i++;
                    }
                }
                if (a.Teams.Count == 0)
                {
                    // With no teams an always-false condition keeps the OR chain well formed.
                    addteammethod += " OR htblticketteam.teamid = -1";
                }

                // e.g. for team 7 with type 3, this adds " AND (htblticketteam.teamid = NULL OR
                // htblticketteam.teamid = '' OR htblticketteam.teamid = 7 OR
                // htblticket.tickettypeid = @p0", and @p0 holds 3.
                teampermissions += addteammethod;
                // Tickets the agent subscribes to stay visible even outside their teams.
                teampermissions += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid AND ticketid IS NOT NULL)";
                // The agent's own assigned tickets and the tickets the user raised also stay
                // visible.
                teampermissions += " OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid";
                // The final parenthesis closes the one opened in addteammethod, so all the OR
                // terms act as a single AND condition.
                teampermissions += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @uid AND ticketid IS NOT NULL))";
            }

            //Ticket query end
            switch (control.State.Element("report").Value)
            {
                // Left joins keep unassigned tickets, which come out with userid 0. The inner join
                // on htblticketteam drops tickets that have no team row.
                case "1": result = DB.ExecuteDataset(@"SELECT htblusers.name AS uname, htblusers.userdomain, htblusers.username, htblagents.agentid, htblticket.ticketstateid, 
                                            COUNT(htblticket.ticketid) AS Total, htblticketstates.statename, htblticketstates.sortorder, CASE WHEN htblusers.userid IS NULL THEN 0 ELSE htblusers.userid END AS userid FROM htblticket LEFT OUTER JOIN
                                            htblagents ON htblagents.agentid = htblticket.agentid LEFT OUTER JOIN
                                            htblusers ON htblagents.userid = htblusers.userid LEFT OUTER JOIN
                                            htblticketstates ON htblticketstates.ticketstateid = htblticket.ticketstateid INNER JOIN 
                                            htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.spam <> 1" + (excludestatesquery == "" ? "" : ("AND " + excludestatesquery)) + teampermissions + @"GROUP BY htblusers.userid, htblusers.name, htblagents.agentid, htblticket.ticketstateid, htblticketstates.statename, htblticketstates.sortorder, htblusers.userdomain, htblusers.username ORDER BY htblusers.name ASC, htblticketstates.sortorder ASC", permissionparameter.ToArray());
                    // A report value outside "1" to "4" matches no case and leaves result as it
                    // was before the switch.
                    break;
                // Inner joins mean tickets whose priority has no htblpriorities row are not
                // counted; rows are ordered by priority sort order, then state sort order.
                case "2": result = DB.ExecuteDataset(@"SELECT DISTINCT htblpriorities.name AS uname, htblpriorities.color, htblpriorities.sortorder AS prio, htblpriorities.priority, htblticket.ticketstateid, COUNT(htblticket.ticketid) AS Total, htblticketstates.statename, htblticketstates.sortorder
                                            FROM htblticketstates INNER JOIN htblticket ON htblticketstates.ticketstateid = htblticket.ticketstateid INNER JOIN htblpriorities ON htblticket.priority = htblpriorities.priority
                                            INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.spam <> 1 " + (excludestatesquery == "" ? "" : "AND " + excludestatesquery) + teampermissions + "GROUP BY htblpriorities.priority, htblpriorities.name, htblticket.ticketstateid, htblticketstates.statename, htblpriorities.color, htblpriorities.sortorder, htblticketstates.sortorder ORDER BY htblpriorities.sortorder ASC, htblticketstates.sortorder ASC", permissionparameter.ToArray());
                    break;
                // Tickets whose type id has no htbltickettypes row drop out because of the inner
                // join; rows are ordered by type name, then state order.
                case "3": result = DB.ExecuteDataset(@"SELECT DISTINCT htbltickettypes.typename AS uname, htbltickettypes.icon, htbltickettypes.tickettypeid, htblticket.ticketstateid, COUNT(htblticket.ticketid) AS Total, htblticketstates.statename, htblticketstates.sortorder FROM htblticketstates INNER JOIN
                                            htblticket ON htblticketstates.ticketstateid = htblticket.ticketstateid INNER JOIN
                                            htbltickettypes ON htblticket.tickettypeid = htbltickettypes.tickettypeid INNER JOIN 
                                            htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.spam <> 1 " + (excludestatesquery == "" ? "" : "AND " + excludestatesquery) + teampermissions + "GROUP BY htbltickettypes.typename, htbltickettypes.tickettypeid, htblticket.ticketstateid, htblticketstates.statename, htbltickettypes.icon, htblticketstates.sortorder ORDER BY htbltickettypes.typename ASC, htblticketstates.sortorder ASC", permissionparameter.ToArray());
                    break;
                // Groups per source, keeping sourceid and icon in each row; tickets whose source
                // has no htblsource row are not counted.
                case "4": result = DB.ExecuteDataset(@"SELECT DISTINCT htblsource.name AS uname, htblsource.icon, htblticket.ticketstateid, COUNT(htblticket.ticketid) AS Total, htblticketstates.statename, htblticketstates.sortorder, htblsource.sourceid
                                            FROM htblticketstates INNER JOIN htblticket ON htblticketstates.ticketstateid = htblticket.ticketstateid INNER JOIN
                                            htblsource ON htblticket.sourceid = htblsource.sourceid INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
                                            WHERE (htblticket.spam <> 1) " + (excludestatesquery == "" ? "" : "AND " + excludestatesquery) + teampermissions + @"GROUP BY htblticket.ticketstateid, htblticketstates.statename, htblsource.sourceid, htblsource.name, htblsource.icon, htblticketstates.sortorder
                                            ORDER BY htblsource.name, htblticketstates.sortorder ASC", permissionparameter.ToArray());
                    break;
            }

        }

        /// <summary>
        /// Maps report number 1 to 4 to its translated title; any other value gets the "by Agent"
        /// title.
        /// </summary>
        private static string GetStateWidgetName(int stateSelect)
        {
            // The agent title is assigned first, so 1 and any number without a case below keep it.
            // Titles use no encoding here, whereas TicketUpdates asks for Html encoding.
            string title = Tr.Do("State by Agent", Tr.TranslationEncoding.None);
            switch (stateSelect)
            {
                case 2:
                    title = Tr.Do("State by Ticket Priority", Tr.TranslationEncoding.None);
                    break;
                case 3:
                    title = Tr.Do("State by Ticket Type", Tr.TranslationEncoding.None);
                    break;
                case 4:
                    title = Tr.Do("State by Ticket Source", Tr.TranslationEncoding.None);
                    break;
            }
            return title;
        }
    }
}
