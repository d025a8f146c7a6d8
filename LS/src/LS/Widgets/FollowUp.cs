/*
 * Lists flagged tickets that are not in state 1 for the current agent, either through the agent's
 * teams or directly, filtered by how each flag date relates to today. Load packs the posted report
 * choice, height and three show checkboxes into ctrl.State and saves it, or restores saved state.
 * ShowWidget turns the state into the title, height, options and report outputs and builds the
 * ticket query. Each returned ticket gets a day count and a colour band taken from its flag date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace LS.Widgets
{
    public class FollowUp
    {
        public FollowUp() { }

        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string title, ref string options, ref DataTable tickets, ref int height, ref int report)
        {
            HttpContext context = System.Web.HttpContext.Current;
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = ctrl.FormAction;
            #region Save state
            if (ctrl.IsSaveState())
            {
                //Create state
                ctrl.State = new XElement("state", "");
                ctrl.State.Add(new XElement("report", context.Request["whichfollowups"]));
                ctrl.State.Add(new XElement("height", context.Request["followupheight"]));
                // show is a three-character mask: a checkbox posted as "on" gives '1' and anything
                // else gives '0'. For example, ticking only show1 and show3 gives "101".
                ctrl.State.Add(new XElement("show", 
                                                    ((context.Request["show1"] ?? "0") == "on" ? "1" : "0") +
                                                    ((context.Request["show2"] ?? "0") == "on" ? "1" : "0") +
                                                    ((context.Request["show3"] ?? "0") == "on" ? "1" : "0")));
                ctrl.SaveState();
                ShowWidget(ref title, ref options, ref tickets, ref height, ref report);
            }
            else
            {
                //Load State
                ctrl.LoadState();
                ShowWidget(ref title, ref options, ref tickets, ref height, ref report);
            }
            #endregion
        }

        private static void ShowWidget(ref string title, ref string options, ref DataTable tickets, ref int height, ref int report)
        {
            BaseControl ctrl = (BaseControl)HttpContext.Current.CurrentHandler;

            //INITIALIZED VALUES
            if (ctrl.State == null)
            {
                ctrl.State = new XElement("state", "");
                ctrl.State.Add(new XElement("report", "1"));
                ctrl.State.Add(new XElement("height", "150"));
                ctrl.State.Add(new XElement("show", "111"));
            }

            // Report "1" selects the team title; any other value selects the personal title.
            title = ctrl.State.Element("report").Value == "1" ?
                                Tr.Do("Team follow ups", Tr.TranslationEncoding.Javascript) :
                                Tr.Do("My follow ups", Tr.TranslationEncoding.Javascript);
            // A height that is empty, for instance because followupheight was not posted, makes
            // int.Parse throw.
            height = int.Parse(ctrl.State.Element("height").Value);
            options = ctrl.State.Element("show").Value;
            report = int.Parse(ctrl.State.Element("report").Value);

            string sqlQry = "";
            List<string> followupOptionsList = new List<string>();

            // options is indexed 0 to 2, so the stored mask must be at least three characters
            // long.
            if (options[0] == '1')
                followupOptionsList.Add("htblticket.flaggeddate IS NULL");

            if (options[1] == '1')
                followupOptionsList.Add("DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 1");

            if (options[2] == '1')
                followupOptionsList.Add("DATEDIFF(day,GETDATE(),htblticket.flaggeddate) > 0");

            // When the first option is off, tickets with no flag date are excluded outright. If
            // all three are off, no query runs and no tickets are shown.
            if (followupOptionsList.Count == 0)
                return;
            sqlQry = (options[0] == '0' ? " AND htblticket.flaggeddate IS NOT NULL AND " +
                    "(" : " AND (");

            // Mask "011" gives " AND htblticket.flaggeddate IS NOT NULL AND (DATEDIFF(...) < 1 OR
            // DATEDIFF(...) > 0)". Mask "100" gives " AND (htblticket.flaggeddate IS NULL)".
            sqlQry += string.Join(" OR ", followupOptionsList.ToArray()) + ")";

            // htblagentteam.agentid exists only through the team joins, which the query adds when
            // report is 1.
            if (report != 1)
                sqlQry += " AND agentid = @aid";
            else
                sqlQry += " AND htblagentteam.agentid = @aid";

            // A flag date of 1900-01-01 gives a day count of 0 and blue. Otherwise fewer than 3
            // days gives red, fewer than 8 orange, fewer than 31 yellow, and anything else purple;
            // for example, 5 days is orange. DISTINCT collapses duplicate rows that the team joins
            // produce when the agent shares several teams on one ticket.
            tickets = DB.ExecuteDataset("SELECT DISTINCT htblticket.ticketid, htblticket.subject, htblticket.flaggeddate, CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN '0' ELSE DATEDIFF(day,GETDATE(),htblticket.flaggeddate) END AS fld, " +
                                    "CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN 'blue' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 3 THEN 'red' " +
                                    "WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 8 THEN 'orange' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 31 THEN 'yellow' " +
                                    "ELSE 'purple' END AS flagcolor " +
                                    "FROM htblticket " + (report == 1 ? "INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " +
                                    "INNER JOIN htblagentteam ON htblagentteam.teamid = htblticketteam.teamid " : "") +
                                    "WHERE flagged = 1" + sqlQry + " AND htblticket.ticketstateid <> 1 ORDER BY flaggeddate ASC", true, DB.NewDBParameter("@aid", User.Current().AgentID));
        }

    }
}
