/*
 * Builds a ticket widget that counts tickets per ticket state for one of three scopes chosen by a
 * "type" value: own assigned tickets, team-related tickets, or all tickets. Load runs first. On a
 * save request it writes the type and a translated title into the handler's XML state and saves
 * it; otherwise it loads the stored state. ShowWidget then reads type and title back from that
 * state, runs the matching grouped query, and replaces each row's state name and colour with
 * cached, display-ready values. Errors are swallowed at several points, so the widget can end up
 * with default titles or an empty table.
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
    public static class Tickets
    {
        public static void Load(object sender, EventArgs e, ref HtmlForm WidgetForm, ref string title, ref string type, ref DataTable data)
        {
            HttpContext Context = HttpContext.Current;
            // The current page handler must be a BaseControl; the widget's state lives on it and
            // is shared with ShowWidget.
            BaseControl control = (BaseControl)HttpContext.Current.CurrentHandler;

            WidgetForm.Action = control.FormAction;

            #region plugin
	
            // A save request rebuilds the state from scratch, so only type and title are kept.
            if (control.IsSaveState())
            {
                control.State = new XElement("state", "");
                XElement typetxtel = new XElement("type", Context.Request["type"]);
                control.State.Add(typetxtel);
                // Any type other than "2" or "3", including an unexpected value, gets the "My
                // assigned tickets" title.
                string t = Context.Request["type"].ToString();
                switch (t)
                {
                    case "2":
                        title = Tr.Do("My teams", Tr.TranslationEncoding.Html);
                        break;
                    case "3":
                        title = Tr.Do("All tickets", Tr.TranslationEncoding.Html);
                        break;
                    default:
                        title = Tr.Do("My assigned tickets", Tr.TranslationEncoding.Html);
                        break;
                }
                XElement titletxtel = new XElement("title", title);
                control.State.Add(titletxtel);

                // Both branches end in ShowWidget, which reads type and title from control.State,
                // so the state must be saved or loaded before that call.
                control.SaveState();

                ShowWidget(ref title, ref type, ref data);
            }
            else
            {
                control.LoadState();

                ShowWidget(ref title, ref type, ref data);
            }

            #endregion
        }

        private static void ShowWidget(ref string title, ref string type, ref DataTable data)
        {
            BaseControl control = (BaseControl)HttpContext.Current.CurrentHandler;

            // These defaults apply when there is no state or when an element is missing. They also
            // replace whatever title Load computed, so the displayed title comes from the stored
            // state.
            title = "My teams";
            type = "2";
            if (control.State != null)
            {
                try
                {
                    type = control.State.Element("type").Value;
                }
                catch { }
                try
                {
                    title = control.State.Element("title").Value;
                }
                catch { }
            }
            // data starts as an empty table so that a failed query, whose exception is swallowed,
            // still returns a usable table.
            data = new DataTable();
            try
            {
                // Types "2" and "3" share this query; they differ only in how rolesearch decides
                // whether the ticket filter is added.
                if (type == "3" || type == "2")
                {
                    bool rolesearch = true;
                    try
                    {
                        // If the role check throws, rolesearch stays true and the results are
                        // filtered.
                        rolesearch = !User.Current().IsInRole(Permission.AccessAllTickets);
                    }
                    catch { }
                    string getUserRelatedTickets = "";
                    string addteamtable = "";
                    List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                    parameters.Add(DB.NewDBParameter("@p1", User.Current().AgentID));
                    parameters.Add(DB.NewDBParameter("@p2", User.Current().UserID));
                    if (rolesearch)
                    {
                        // i runs across all teams so every ticket-type parameter name (@t0, @t1,
                        // …) is unique.
                        int i = 0;
                        getUserRelatedTickets = " AND (htblticket.agentid = @p1 OR htblticket.fromuserid = @p2 OR htblticketteam.teamid = NULL OR htblticketteam.teamid = ''";
                        Agent a = AgentController.GetCachedAgent(User.Current().AgentID);
                        foreach (Team t in a.Teams.Values)
                        {
                            // Team IDs are appended as literal text, while ticket types are bound
                            // as parameters. For example, with team 5 holding types 1 and 2
                            // followed by team 7, the filter grows to "OR teamid = 5 OR
                            // tickettypeid = @t0 OR tickettypeid = @t1 OR teamid = 7".
                            getUserRelatedTickets += " OR htblticketteam.teamid = " + t.TeamID;
                            DataTable teamtypt = DB.ExecuteDataset("SELECT tickettypeid FROM htbltickettypeteams WHERE teamid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", t.TeamID) });
                            foreach (DataRow typercord in teamtypt.Rows)
                            {
                                getUserRelatedTickets += " OR htblticket.tickettypeid = @t" + i;
                                parameters.Add(DB.NewDBParameter("@t" + i, typercord["tickettypeid"]));
                                i++;
                            }
                        }
                        getUserRelatedTickets += ")";

                        // The join is added only with the filter, which is the only part that
                        // references htblticketteam.
                        addteamtable = " LEFT JOIN htblticketteam ON htblticket.ticketid = htblticketteam.ticketid";
                    }


                    // State 1 and spam tickets are excluded; the result is one row per state, with
                    // its ticket count in amount.
                    data = DB.ExecuteDataset(@"SELECT htblticketstates.statename, htblticketstates.color, htblticketstates.ticketstateid, count(htblticketstates.ticketstateid) AS amount
                              FROM htblticketstates INNER JOIN htblticket ON htblticketstates.ticketstateid = htblticket.ticketstateid" + addteamtable +
                              " WHERE htblticketstates.ticketstateid <> 1 AND htblticket.spam <> 1 " + getUserRelatedTickets + " GROUP BY htblticketstates.statename, htblticketstates.ticketstateid, htblticketstates.color",
                              parameters.ToArray());
                }
                else
                {
                    // This branch counts only tickets assigned to the current agent.
                    data = DB.ExecuteDataset(@"SELECT htblticketstates.statename, htblticketstates.color, htblticketstates.ticketstateid, count(htblticketstates.ticketstateid) AS amount
                                                FROM htblticketstates INNER JOIN htblticket ON htblticketstates.ticketstateid = htblticket.ticketstateid WHERE 
                                                htblticketstates.ticketstateid <> 1 AND htblticket.spam <> 1 AND htblticket.agentid = @p1 GROUP BY htblticketstates.statename, htblticketstates.ticketstateid, htblticketstates.color",
                                                DB.NewDBParameter("@p1", User.Current().AgentID));
                }
                // The raw state name and colour are overwritten with the cached name and the style
                // from GetStateStyle for each state id.
                foreach (DataRow r in data.Rows)
                {
                    r["statename"] = CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, r["ticketstateid"].ToString());
                    r["color"] = HelpdeskActions.GetStateStyle(r["ticketstateid"].ToString());
                }
            }
            catch { }

        }
    }
}
