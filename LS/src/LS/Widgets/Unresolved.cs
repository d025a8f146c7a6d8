/*
 * Renders the overdue-SLA ticket widget. On a save postback, Load writes the checkbox and height
 * values into the page's XML state and persists it; otherwise it loads the stored state.
 * ShowWidget then reads that state and queries tickets whose SLA deadline has passed. It hands the
 * tickets, checkbox states, height and title back to the caller through ref parameters. Users who
 * are not agents with the all-tickets permission only see tickets matched by their teams, their
 * teams' ticket types, their subscriptions, their assignments or their own requests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Models;
using LS.Enums;

namespace LS.Widgets
{
    public class Unresolved
    {
        public Unresolved()
        {
            
        }

        /// <summary>
        /// Both branches end in ShowWidget, which assigns tickets and title, so the caller's
        /// variables are always replaced after this returns.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm,
            ref HtmlInputCheckBox initial,
            ref HtmlInputCheckBox resolved,
            ref string title,
            ref DataTable tickets,
            ref HtmlInputText widgetheight)
        {
            BaseControl page = (BaseControl) HttpContext.Current.CurrentHandler;
            // Points the widget form at the page's own post target so a settings submit comes back
            // through this handler.
            WidgetForm.Action = page.FormAction;

            // State is rebuilt from the submitted controls; int.Parse throws FormatException if
            // the height field is empty or not numeric.
            if (page.IsSaveState())
            {
                page.State = new XElement("state", "");
                page.State.Add(new XElement("initial", initial.Checked));
                page.State.Add(new XElement("resolved", resolved.Checked));
                page.State.Add(new XElement("height", int.Parse(widgetheight.Value)));
                page.SaveState();

                ShowWidget(ref initial, ref resolved, ref title, ref tickets, ref widgetheight);
            }
            else
            {
                // If no state is set after loading, ShowWidget falls back to the defaults.
                page.LoadState();
                ShowWidget(ref initial, ref resolved, ref title, ref tickets, ref widgetheight);
            }
        }

        private static void ShowWidget(ref HtmlInputCheckBox initial,
            ref HtmlInputCheckBox solved,
            ref string title,
            ref DataTable tickets,
            ref HtmlInputText widgetheight)
        {
           
            #region Variables

            BaseControl page = (BaseControl) HttpContext.Current.CurrentHandler;

            #region Default state
            if (page.State == null)
            {
                // Defaults show both initial-response and resolution breaches at the minimum
                // height of 150.
                page.State = new XElement("state", "");
                page.State.Add(new XElement("initial", true));
                page.State.Add(new XElement("resolved", true));
                page.State.Add(new XElement("height", 150));
            }
            #endregion

            #endregion

            #region Setup state

            bool initialchecked = bool.Parse(page.State.Element("initial").Value);
            bool resolvedchecked = bool.Parse(page.State.Element("resolved").Value);

            #endregion

            #region Get Data

            // @aid and @uid are added in every case, but only the restricted filter below refers
            // to them.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(DB.NewDBParameter("@aid", User.Current().AgentID));
            parameters.Add(DB.NewDBParameter("@uid", User.Current().UserID));

            string strwhere = "";

            //Check If user is a agent and has enough rights to see ALL tickets....
            if (!User.Current().IsAgent() || !User.Current().IsInRole(Permission.AccessAllTickets))
            {
                // The counter runs across all teams so parameter names stay unique; for example,
                // team A with two ticket types yields @p0 and @p1, and team B's first type yields
                // @p2.
                int pamnr = 0;
                strwhere = " AND (" +
                           "htblticketteam.teamid = NULL OR htblticketteam.teamid = ''";

                Agent agent = AgentController.GetCachedAgent(User.Current().AgentID);
                foreach (Team team in agent.Teams.Values)
                {
                    strwhere += " OR htblticketteam.teamid = " + team.TeamID;

                    // Each ticket type linked to the team adds an OR clause, so such tickets match
                    // even outside the agent's teams.
                    DataTable dt = DB.ExecuteDataset("SELECT tickettypeid FROM htbltickettypeteams WHERE teamid = @p1", true,
                        new IDbDataParameter[] { DB.NewDBParameter("@p1", team.TeamID) });

                    foreach (DataRow rw in dt.Rows)
                    {
                        strwhere += " OR htblticket.tickettypeid = @p" + pamnr.ToString();
                        parameters.Add(DB.NewDBParameter("@p" + pamnr.ToString(), rw["tickettypeid"]));
                        pamnr++;
                    }
                }
                // An agent with no teams gets a team condition on -1 in addition to the personal
                // clauses below.
                if (agent.Teams.Count == 0)
                {
                    strwhere += " OR htblticketteam.teamid = -1";
                }

                // These clauses admit tickets the agent subscribes to or is assigned, or that the
                // user sent or is related to; the last one closes the bracket opened at the start
                // of the filter.
                strwhere += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid AND ticketid IS NOT NULL)";
                strwhere += " OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid";
                strwhere += " OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @uid AND ticketid IS NOT NULL))";

            }

            // A ticket is overdue when its active deadline is before now: slaresolved if
            // resolvecalc is 1, else slainitial. Only initial checked adds resolvecalc = 0, only
            // resolved adds resolvecalc = 1, and both or neither add no filter. State 1, empty SLA
            // names and spam are excluded, DISTINCT collapses rows repeated by the joins, and the
            // earliest deadline comes first.
            tickets = DB.ExecuteDataset(
                "SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblticket.slaname, " +
                    "CASE WHEN htblticket.resolvecalc = 1 THEN htblticket.slaresolved ELSE htblticket.slainitial END AS slatime, htblticket.resolvecalc, GETDATE() AS datenow " +
                "FROM " +
                  "htblticket INNER JOIN " +
                  "htblticketteam ON htblticketteam.ticketid = htblticket.ticketid INNER JOIN " +
                  "htblagentteam ON htblagentteam.teamid = htblticketteam.teamid WHERE (CASE WHEN resolvecalc = 1 THEN slaresolved ELSE slainitial END < GETDATE())" + 
                  (initialchecked && !resolvedchecked ? " AND resolvecalc = 0" : "") + 
                  (!initialchecked && resolvedchecked ? " AND resolvecalc = 1": "") + " AND (htblticket.ticketstateid <> 1) " +
                  "AND (htblticket.slaname IS NOT NULL) AND (htblticket.slaname <> '') AND (htblticket.spam <> 1) " + strwhere + " " +
                "ORDER BY slatime ASC"
                , true, parameters.ToArray());

            #endregion

            #region Check widget height state

            // A missing or non-numeric height keeps 150, and smaller values are raised, so a
            // stored 120 becomes 150 while 300 stays.
            int height = 150;
            try
            {
                height = int.Parse(page.State.Element("height").Value);
                if (height < 150)
                    height = 150;

            }
            catch { }
            #endregion

            #region Return values to page

            initial.Checked = initialchecked;
            solved.Checked = resolvedchecked;
            widgetheight.Value = height.ToString();

            #endregion

            // The title follows the same combinations as the query filter; both or neither checked
            // keep the general title.
            title = Tr.Do("Service-level agreement", Tr.TranslationEncoding.Html );
            if (initialchecked && !resolvedchecked)
            {
                title = Tr.Do("SLA: Initial response needed", Tr.TranslationEncoding.Html );
            }
            else if (!initialchecked && resolvedchecked)
            {
                title = Tr.Do("SLA: Resolution needed", Tr.TranslationEncoding.Html );
            }
        }

    }
}
