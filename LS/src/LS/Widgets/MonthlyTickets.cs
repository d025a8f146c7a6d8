/*
 * Builds a per-month ticket count table for one year, grouped by priority, ticket type or source
 * according to the stored report choice. Load saves the posted report and year into the handler's
 * XML state and persists them, or loads the stored state, and both paths then call ShowWidget.
 * ShowWidget creates a default state when none exists and sets the title and element type from the
 * report code. It fills the year list from the earliest ticket year to the current year and runs
 * one grouped query, filtered by the date range and, for users without full ticket access, by team
 * and ownership.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Models;
using LS.Enums;

namespace LS.Widgets
{
    public class MonthlyTickets
    {
        public MonthlyTickets(){}
        public static void Load(Object sender, EventArgs e, ref HtmlForm WidgetForm, ref DataTable data, ref int minyear, ref int year, ref string title, ref DropDownList monthwidgettype, ref DropDownList monthwidgetyear, ref string elementtype)
        {
            BaseControl baseControl = (BaseControl)HttpContext.Current.CurrentHandler;

            WidgetForm.Action = baseControl.FormAction;

            if (baseControl.IsSaveState())
            {
                baseControl.State = new System.Xml.Linq.XElement("state", "");
                // Both values come straight from the posted drop-downs, and an absent field is
                // stored as an empty element.
                baseControl.State.Add(new System.Xml.Linq.XElement("report", HttpContext.Current.Request["monthwidgettype"]));
                baseControl.State.Add(new System.Xml.Linq.XElement("year", HttpContext.Current.Request["monthwidgetyear"]));

                baseControl.SaveState();
                ShowWidget(ref data, ref title, ref minyear, ref year, ref monthwidgettype, ref monthwidgetyear, ref elementtype);
            }
            else
            {
                baseControl.LoadState();
                ShowWidget(ref data, ref title, ref minyear, ref year, ref monthwidgettype, ref monthwidgetyear, ref elementtype);
            }
        }

        private static void ShowWidget(ref DataTable data, ref string title, ref int minyear, ref int year, ref DropDownList monthwidgettype, ref DropDownList monthwidgetyear, ref string elementtype)
        {
            BaseControl baseControl = (BaseControl)HttpContext.Current.CurrentHandler;

            // A first view gets an in-memory default of report "2" and the year passed in as
            // minyear, read before the database lookup below changes minyear; this default state
            // is not saved.
            if (baseControl.State == null)
            {
                data = new DataTable();

                baseControl.State = new System.Xml.Linq.XElement("state", "");
                baseControl.State.Add(new System.Xml.Linq.XElement("report", "2"));
                baseControl.State.Add(new System.Xml.Linq.XElement("year", minyear));
            }

            monthwidgettype.SelectedValue = baseControl.State.Element("report").Value;

            // Report "3" gives ticket types and "4" ticket sources; any other value, including the
            // default "2", gives priorities. elementtype tells the caller which kind of element
            // the rows hold.
            switch (baseControl.State.Element("report").Value)
            {
                case "3":
                    title = Tr.Do("Monthly ticket type overview");
                    elementtype = "type";
                    break;
                case "4":
                    title = Tr.Do("Monthly ticket source overview");
                    elementtype = "src";
                    break;
                default:
                    title = Tr.Do("Monthly ticket priority overview");
                    elementtype = "prio";
                    break;
            }

            title += " - " + baseControl.State.Element("year").Value;

            try
            {
                // This reads the year of the oldest ticket. With no tickets the scalar is null,
                // the ToString call throws, and the catch keeps the caller's minyear.
                minyear = int.Parse(DB.ExecuteScalar("SELECT TOP 1 DATEPART(YEAR, htblticket.date) FROM htblticket ORDER BY date ASC", true).ToString());
            }
            catch
            {
                //no tickets
            }

            // The list is cleared first so that repeated loads do not duplicate years.
            monthwidgetyear.Items.Clear();

            // Adds one item per year from minyear up to and including the current year, so a first
            // ticket three years back gives four items.
            for (int i = minyear; i < DateTime.Now.Year + 1; i++)
                monthwidgetyear.Items.Add(new ListItem(i.ToString(), i.ToString()));

            monthwidgetyear.SelectedValue = baseControl.State.Element("year").Value;
            // The stored year sets the query range from January 1 to December 31 of that year.
            year = int.Parse(baseControl.State.Element("year").Value);

            var parameters = new List<IDbDataParameter>();
            parameters.Add(DB.NewDBParameter("@aid", User.Current().AgentID));
            parameters.Add(DB.NewDBParameter("@uid", User.Current().UserID));
            parameters.Add(DB.NewDBParameter("@date1", new DateTime(year,1,1)));
            parameters.Add(DB.NewDBParameter("@date2", new DateTime(year,12,31)));

            //add extra 'where' for [ PERMISSION: TEAM TICKETS ] -- [ TEAM PERMISSIONS ]
            string sqlToWrite2 = "";
            // The filter applies to non-agents and to agents without the access-all-tickets
            // permission; otherwise sqlToWrite2 stays empty and no team condition is added.
            if (!User.Current().IsAgent() || !User.Current().IsInRole(Permission.AccessAllTickets)) {
                // count3 is shared across teams, so the ticket-type parameters (@p0, @p1 and so
                // on) never repeat within the query.
                int count3 = 0;
                string sqlToWrite3 = " AND (htblticketteam.teamid = NULL OR htblticketteam.teamid = ''";
                var agent = AgentController.GetCachedAgent(User.Current().AgentID);
                foreach (Team team in agent.Teams.Values) {
                    // Team ids go into the SQL text as numbers, while the ticket types tied to
                    // each team are bound as parameters.
                    sqlToWrite3 = sqlToWrite3 + " OR htblticketteam.teamid = " + team.TeamID;
                    foreach (
                        DataRow dAgentTeam in
                            DB.ExecuteDataset(
                                "SELECT tickettypeid FROM htbltickettypeteams WHERE teamid = @p1", true,
                                new[] { DB.NewDBParameter("@p1", team.TeamID) })
                              .Rows) {
                        sqlToWrite3 = sqlToWrite3 + " OR htblticket.tickettypeid = @p" + count3;
                        parameters.Add(DB.NewDBParameter("@p" + count3, dAgentTeam["tickettypeid"]));
                        count3++;
                    }
                }
                // An agent with no teams still gets a team term, teamid = -1, ahead of the OR
                // clauses below.
                if(agent.Teams.Count == 0) {
                    sqlToWrite3 += " OR htblticketteam.teamid = -1";
                }
                sqlToWrite2 += sqlToWrite3;
                sqlToWrite2 += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid AND ticketid IS NOT NULL)";
                sqlToWrite2 += " OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid";
                // This final parenthesis closes the group opened in sqlToWrite3, so the whole set
                // of OR alternatives is ANDed with the date and spam conditions.
                sqlToWrite2 += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @uid AND ticketid IS NOT NULL))";
            }

			// A failing query leaves data as it was: the empty table from a first view, or
			// whatever the caller passed in.
			try
			{
                // Each query returns total, elementid and month per group, plus an icon or color
                // column, and orders rows by the element's name and then by month.
                switch (baseControl.State.Element("report").Value)
                {
                    case "3":
                        data = DB.ExecuteDataset(@"SELECT COUNT(htblticket.ticketid) AS total, htblticket.tickettypeid AS elementid, htbltickettypes.icon, DATEPART(MONTH, htblticket.date) AS month
                                    FROM htblticket INNER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid 
                                    INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE (htblticket.date BETWEEN @date1 AND @date2) AND htblticket.spam <> 1 " + sqlToWrite2 + 
                                    @" GROUP BY htblticket.tickettypeid, htbltickettypes.typename, htbltickettypes.icon, DATEPART(MONTH, htblticket.date) ORDER BY htbltickettypes.typename, month", true, parameters.ToArray());
                        break;
                    case "4":
                        data = DB.ExecuteDataset(@"SELECT COUNT(htblticket.ticketid) AS total, htblticket.sourceid AS elementid, htblsource.icon, htblsource.name, DATEPART(MONTH, htblticket.date) AS month
                                    FROM htblticket INNER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid
                                    INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
                                    WHERE (htblticket.date BETWEEN @date1 AND @date2) AND htblticket.spam <> 1 " + sqlToWrite2 +
                                    @" GROUP BY htblticket.sourceid, htblsource.name, htblsource.icon, DATEPART(MONTH, htblticket.date) ORDER BY htblsource.name, month"
                                    , true, parameters.ToArray());
                        break;
                    default:
                        data = DB.ExecuteDataset(@"SELECT COUNT(htblticket.ticketid) AS total, htblticket.priority AS elementid, htblpriorities.color, DATEPART(MONTH, htblticket.date) AS month
                                    FROM htblticket INNER JOIN htblpriorities ON htblpriorities.priority = htblticket.priority
                                    INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
                                    WHERE (htblticket.date BETWEEN @date1 AND @date2) AND htblticket.spam <> 1 " + sqlToWrite2 +
                                    @" GROUP BY htblticket.priority, htblpriorities.name, htblpriorities.color, DATEPART(MONTH, htblticket.date) ORDER BY htblpriorities.name, month", true, parameters.ToArray());
                        break;
                }
			}
			catch
			{
				//no data
			}
        }
    }
}
