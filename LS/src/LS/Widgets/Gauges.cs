/*
 * Computes two half-circle gauge readings for the current user's open, non-spam tickets: the share
 * with no agent, and the share whose SLA deadline has passed. Load points the widget form at the
 * handler's action and fills the list of gauge ids. It then either saves the posted settings into
 * the handler's XML state and persists them, or loads the stored state, and calls ShowWidget on
 * both paths. ShowWidget runs two queries and writes the counts and angles back through ref
 * parameters. Users without the access-all-tickets permission see only tickets from their teams,
 * their own tickets, and those they subscribe to or are related to.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Linq;
using LS;
using LS.Controllers;
using LS.Enums;

namespace LS.Widgets
{
    public static class Gauges
    {
        public static void Load(Object sender, EventArgs e, ref HtmlForm WidgetForm, ref double angle, ref double angleChartTwo, ref int assigned, ref int intime, ref double overtime, ref double unassigned, ref ArrayList allGauges, ref HiddenField hfShowGauges, ref HiddenField widgetId)
        {
            // The current page handler must be a BaseControl, or the cast throws; its State and
            // its save and load calls carry the widget settings between requests.
            var baseControl = (BaseControl)HttpContext.Current.CurrentHandler;

            WidgetForm.Action = baseControl.FormAction;

            // A fresh list replaces whatever the caller passed in, holding the ids of the two
            // gauges the widget can show.
            allGauges = new ArrayList();
            allGauges.Add("unassigned-tickets");
            allGauges.Add("sla-violated");
            

            // On a save request the state is rebuilt from the hidden fields, so ShowWidget reads
            // back the values just posted.
            if (baseControl.IsSaveState()) {
                baseControl.State = new System.Xml.Linq.XElement("state", "");
                baseControl.State.Add(new System.Xml.Linq.XElement("shownGauges", hfShowGauges.Value));
                baseControl.State.Add(new System.Xml.Linq.XElement("tabId", widgetId.Value));
                baseControl.SaveState();
                ShowWidget(ref angle, ref angleChartTwo, ref assigned, ref intime, ref overtime, ref unassigned, ref hfShowGauges, ref widgetId);
            }
            else
            {
                baseControl.LoadState();
                ShowWidget(ref angle, ref angleChartTwo, ref assigned, ref intime, ref overtime, ref unassigned, ref hfShowGauges, ref widgetId);
            }
        }

        private static void ShowWidget(ref double angle, ref double angleChartTwo, ref int assigned, ref int intime, ref double overtime, ref double unassigned, ref HiddenField hfShowGauges, ref HiddenField widgetId)
        {
            var baseControl = (BaseControl)HttpContext.Current.CurrentHandler;

            if (baseControl.State != null) {
                // Stored state reaches the page as "tabId|shownGauges", for example the tab id, a
                // bar, then the stored gauge list; without state the hidden field gets "showAll".
                hfShowGauges.Value = baseControl.State.Element("tabId").Value + "|" + baseControl.State.Element("shownGauges").Value;
            }
            else {
                hfShowGauges.Value = "showAll";
            }

            var onlyTicketsInOwnTeam = !User.Current().IsInRole(Permission.AccessAllTickets);

            var dsTickets = new DataTable();

			// The team joins and the access filter are added only for restricted users, and
			// DISTINCT stops a ticket joined to several teams from being counted more than once.
			dsTickets =
				DB.ExecuteDataset(
					"SELECT DISTINCT htblticket.ticketid, htblticket.agentid FROM htblticket INNER JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid " +
					(onlyTicketsInOwnTeam ? "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid INNER JOIN htblagentteam ON htblagentteam.teamid = htblticketteam.teamid " : "") +
					"WHERE htblticket.ticketstateid <> 1 AND htblticket.spam <> 1 " +
					(onlyTicketsInOwnTeam
						 ? "AND (htblticketteam.teamid IN(SELECT teamid FROM htblagentteam WHERE agentid = @aid) OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid AND ticketid IS NOT NULL))"
						 : ""), true, new[]{
							DB.NewDBParameter("@teamrestriction", User.Current().IsInRole(Permission.AccessAllTickets)?0:1),
							DB.NewDBParameter("@aid", User.Current().AgentID),
							DB.NewDBParameter("@uid", User.Current().UserID)
						});
            
            // The counts add to the assigned and unassigned values the caller passed in; they are
            // not reset here.
            foreach (DataRow row in dsTickets.Rows)
            {
                // A row with a non-empty agentid adds to assigned, and any other row adds to
                // unassigned; the gauge angle below is computed from unassigned.
                if (row["agentid"].ToString() != "")
                    assigned = assigned + 1;
                else
					unassigned = unassigned + 1;
			}

            // Scales the unassigned share onto 180 degrees: 10 tickets with 4 unassigned give 180
            // / 10 * 4 = 72.
            angle = 180.00/ Convert.ToDouble(dsTickets.Rows.Count) * unassigned;

            string sqlTickets;
            string sqlToWrite;
            var parameters = new List<IDbDataParameter>();
            // slatime is the deadline minus now, which SQL Server returns as a datetime offset
            // from its 1900-01-01 base, so a passed deadline falls before that base. For a ticket
            // with no SLA name, the '' in a datetime CASE converts to the base itself.
            sqlTickets = @"SELECT DISTINCT htblticket.ticketid, CASE WHEN htblticket.slaname = '' THEN '' WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() ELSE htblticket.slaresolved - GETDATE() END AS slatime 
                             FROM htblticket JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid 
                             JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid 
                             JOIN htblagentteam ON htblagentteam.teamid = htblticketteam.teamid WHERE htblticket.ticketstateid <> 1 AND htblticket.spam <> 1";
            // @aid and @uid are added in every case, but only the restricted filter below refers
            // to them.
            parameters.Add(DB.NewDBParameter("@aid", User.Current().AgentID));
            parameters.Add(DB.NewDBParameter("@uid", User.Current().UserID));

            if (onlyTicketsInOwnTeam)
            {
                // count3 runs across all teams, so each ticket-type parameter name (@p0, @p1 and
                // so on) is unique within the one query.
                int count3 = 0;
                sqlToWrite = " AND (htblticketteam.teamid = NULL OR htblticketteam.teamid = ''";
                var agent = AgentController.GetCachedAgent(User.Current().AgentID);
                foreach (var team in agent.Teams.Values)
                {
                    // Team ids are appended to the SQL text as numbers, while the ticket types
                    // linked to each team are passed as parameters.
                    sqlToWrite = sqlToWrite + " OR htblticketteam.teamid = " + team.TeamID;
                    foreach (DataRow dAgentTeam in DB.ExecuteDataset("SELECT tickettypeid FROM htbltickettypeteams WHERE teamid = @p1", true, new[] { DB.NewDBParameter("@p1", team.TeamID) }).Rows)
                    {
                        sqlToWrite = sqlToWrite + " OR htblticket.tickettypeid = @p" + count3;
                        parameters.Add(DB.NewDBParameter("@p" + count3, dAgentTeam["tickettypeid"]));
                        count3++;
                    }
                }

                // For an agent without teams, teamid = -1 is still appended ahead of the
                // subscriber, owner, sender and user-relation clauses.
                if (agent.Teams.Count == 0)
                {
                    sqlToWrite += " OR htblticketteam.teamid = -1";
                }
                sqlTickets = sqlTickets + sqlToWrite;
                sqlTickets = sqlTickets + " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid AND ticketid IS NOT NULL)";
                sqlTickets = sqlTickets + " OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid";
                // The closing parenthesis ends the group opened in sqlToWrite, so all these OR
                // branches are ANDed as one term with the state and spam filters.
                sqlTickets = sqlTickets + " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @uid AND ticketid IS NOT NULL))";
            }
		

			var dsSLATickets = DB.ExecuteDataset(sqlTickets, true, parameters.ToArray());

            foreach (DataRow row in dsSLATickets.Rows)
            {
                // Subtracting the 1900-01-01 base turns the datetime back into the time left; a
                // ticket with no SLA yields a zero difference.
                var diff = (DateTime)row["slatime"] - new DateTime(1900, 01, 01, 00, 00, 00);
                int days = diff.Ticks < 0 ? -1 : 1;
                // A row counts as overtime when the difference is negative; for example, a
                // deadline two hours ago gives -2 h, negative ticks and days = -1. A zero or
                // positive difference counts as in time.
                if ((diff.Days * days == 0 && diff.Hours * days == 0 && diff.Minutes * days < 0) || days == -1)
                    overtime = overtime + 1;
                else
					intime = intime + 1;
			}

            // Uses the same 180-degree scaling as angle, over all rows of the SLA query: 8 rows
            // with 2 overtime give 180 / 8 * 2 = 45.
            angleChartTwo = 180.00 / Convert.ToDouble(dsSLATickets.Rows.Count) * overtime;
        }
    }
}
