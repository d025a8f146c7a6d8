/*
 * Serves the helpdesk page's team changes and dashboard panels by reading fields from
 * HttpContext.Current.Request, running SQL against the helpdesk tables and writing a
 * JsReturnObject as JSON to the page response. ChangeTeams checks every listed ticket before it
 * writes anything, then replaces each ticket's team, records history and can subscribe the current
 * agent. MayChangeTeam runs the same team rule for a pipe-separated id list but writes nothing.
 * GetMainMyTickets and GetRecentChanges fill the object passed by ref and skip writing it when
 * nojs is true, so a caller can use the data itself. NotificationsChecked stamps the agent's
 * notificationschecked column, which GetRecentChanges compares with history dates to set each
 * row's isnew flag.
 */
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;
using LS.WS.Exclude;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Reads teamid, subscr and a JSON object whose keys are ticket ids, then works in two
        /// phases: a check loop over all tickets that throws before any write, then a write loop
        /// that moves each ticket to the team, logs TeamChanged history and, when subscr is not 0,
        /// adds or updates the agent's subscription. Any exception, including a parse failure on
        /// teamid or subscr, ends in a JSON reply with Error set and Emsg holding the message, and
        /// nothing is written once a check fails.
        /// </summary>
        private static void ChangeTeams()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext request = HttpContext.Current;
            JsReturnObject ret = new JsReturnObject();
            try
            {
                int teamid = int.Parse(request.Request["teamid"]);
                int subscr = int.Parse(request.Request["subscr"]);
                var serializer = new JavaScriptSerializer();
                // Only the dictionary keys are used, and each one must parse as an int ticket id;
                // the values are never read.
                var ids = serializer.Deserialize<Dictionary<string, string>>(request.Request[Tr.Do("Ok")]);
                var shownd = new StringBuilder();
                // True until a ticket fails the edit-rights check; once false, the throw after the
                // loop reports all such tickets.
                bool noperm = true;
                // Every check is skipped for the user whose domain is ".." and whose lower-cased
                // name is "unauthenticated"; for that user the write loop runs for every key.
                if (!(User.Current().UserDomain == ".." && User.Current().UserName.ToLower() == "unauthenticated"))
                {
                    foreach (var tid in ids)
                    {
                        var ticketid = int.Parse(tid.Key);
                        // True when the agent holds webroleid 2 in at least one team the ticket
                        // belongs to; on its own this lets the change through.
                        var OwnTeams = DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam " +
                                                            "JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid " +
                                                            "WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3",
                                                                            DB.NewDBParameter("@p3", ticketid),
                                                                            DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;
                        // AccessAllTickets short-circuits the query; otherwise true when the agent
                        // is in any of the ticket's teams, whatever the role.
                        bool inteam = User.Current().IsInRole(Permission.AccessAllTickets) || DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam " +
                                                            "JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid " +
                                                            "WHERE htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3",
                                                                            DB.NewDBParameter("@p3", ticketid),
                                                                            DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;
                        // Tickets without edit rights are collected instead of thrown, so one
                        // message can name them all, and the team checks below are skipped for
                        // them.
                        if (!TicketController.HasEditRights(ticketid))
                        {
                            shownd.Append("#" + ticketid + ", ");
                            noperm = false;
                        }
                        else if (!inteam || !User.Current().IsInRole(Permission.AlterTeams))
                        {
                            // Reached when the agent lacks AlterTeams or is neither in a ticket
                            // team nor holds AccessAllTickets; only OwnTeams can still let it
                            // pass. Throwing here stops the loop before any write, even for
                            // tickets already checked.
                            if (!OwnTeams) throw new CustomException("No permission to change team.");
                        }
                    }
                }
                // With tickets 12 and 40 refused, shownd is "#12, #40, " and TrimEnd strips the
                // trailing comma and space to give "#12, #40".
                if (!noperm) throw new CustomException("You have no edit rights to ticket: " + shownd.ToString().TrimEnd(',', ' '));
                // Runs only after every ticket has passed the checks above.
                foreach (var tid in ids)
                {
                    // Deleting all team rows before the insert leaves the ticket with exactly the
                    // one chosen team, even if it had several.
                    DB.ExecuteNonQuery("DELETE FROM htblticketteam WHERE ticketid = @p1", DB.NewDBParameter("@p1", tid.Key));
                    DB.ExecuteNonQuery("INSERT htblticketteam (ticketid, teamid) VALUES (@p1,@p2)", DB.NewDBParameter("@p1", tid.Key), DB.NewDBParameter("@p2", teamid));

                    // The team change is logged with the acting agent and Status 0; the new team
                    // itself is not in this dictionary.
                    var information = new Dictionary<HistoryItem, object> { { HistoryItem.AgentID, User.Current().AgentID }, { HistoryItem.Status, 0 } };
                    HistoryController.InsertHistory(HistoryType.TeamChanged, int.Parse(tid.Key), information);

                    // 0 means leave subscriptions alone; any other value is stored as the
                    // subscription type.
                    if (subscr != 0)
                    {
                        // Looks for this agent's existing subscription to the ticket; only the
                        // first row returned is used.
                        var dSubscriber = DB.ExecuteDataset("SELECT subscriberid, ticketid, [type] FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2",
                                                            DB.NewDBParameter("@p1", tid.Key), DB.NewDBParameter("@p2", User.Current().AgentID));
                        // No row leads to an insert and SubscriberAdded; a row with a different
                        // type leads to an update and Subscribertypealtered with Status 1; a row
                        // with the same type writes nothing.
                        if (dSubscriber.Rows.Count == 0)
                        {
                            DB.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)", DB.NewDBParameter("@p1", tid.Key),
                                                                                 DB.NewDBParameter("@p2", User.Current().AgentID), DB.NewDBParameter("@p3", subscr));
                            // The acting agent is recorded as both AgentID and AgentID2, since the
                            // agent subscribes itself.
                            information = new Dictionary<HistoryItem, object> { { HistoryItem.AgentID, User.Current().AgentID }, { HistoryItem.AgentID2, User.Current().AgentID }, { HistoryItem.Type, subscr } };
                            HistoryController.InsertHistory(HistoryType.SubscriberAdded, int.Parse(tid.Key), information);
                        }
                        else if (subscr != int.Parse(dSubscriber.Rows[0]["type"].ToString()))
                        {
                            DB.ExecuteNonQuery("UPDATE htblticketsubscribers SET [type] = @p1 WHERE subscriberid = @p2", DB.NewDBParameter("@p1", subscr), DB.NewDBParameter("@p2", dSubscriber.Rows[0]["subscriberid"]));
                            information = new Dictionary<HistoryItem, object> { { HistoryItem.AgentID, User.Current().AgentID }, { HistoryItem.AgentID2, User.Current().AgentID }, { HistoryItem.Type, subscr }, { HistoryItem.Status, 1 } };
                            HistoryController.InsertHistory(HistoryType.Subscribertypealtered, int.Parse(tid.Key), information);
                        }
                        // Runs for every ticket whenever subscr is not 0, even when the
                        // subscription was already of that type.
                        User.Current().Cache.RemoveNotificationByTicketid(int.Parse(tid.Key));
                    }
                }
                // One row of name, colour and id for the new team, taken from the cache; the name
                // and colour are HTML-encoded.
                ret.AddedRows.Add(new[] { HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Name, teamid.ToString())),
                                          HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Color, teamid.ToString())),
                                          teamid.ToString() });
            }
            catch (Exception ex)
            {
                // An exact type comparison, so only CustomException itself skips the file log; any
                // other exception, including a subclass, is logged.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
            }

            // Written on both success and failure, so the client always receives a JSON object.
            page.Response.Write(ret.GetJson());
        }

        /// <summary>
        /// Applies the team rule of ChangeTeams to each id without the edit-rights check and
        /// without writing anything. The first ticket that fails throws, so the reply carries Error
        /// and the message; if all pass, the reply has Error unset and no rows.
        /// </summary>
        private static void MayChangeTeam()
        {
            JsReturnObject ret = new JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext request = HttpContext.Current;
            try
            {
                // Empty entries are dropped, so "5||9|" yields the ids "5" and "9".
                string[] ids = request.Request["ids"].Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                // Agents only; for any other user the loop never runs.
                if (!(User.Current().IsAgent())) throw new CustomException("No permission to adjust SLA.");
                foreach (string id in ids)
                {
                    // Holding webroleid 2 in one of the ticket's teams passes the ticket at once,
                    // before any permission is looked at.
                    if (DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid " +
                                                            "WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3",
                                                                DB.NewDBParameter("@p3", id),
                                                                DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0)
                        continue;

                    // Without AlterTeams, the ticket is refused. With it, the agent must also hold
                    // AccessAllTickets or be in at least one team the ticket belongs to.
                    if (!User.Current().IsInRole(Permission.AlterTeams)) throw new CustomException("No permission to change team.");
                    if (!User.Current().IsInRole(Permission.AccessAllTickets))
                    {
                        if (DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid " +
                                                            "WHERE htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3",
                                                                DB.NewDBParameter("@p3", id),
                                                                DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count <= 0) throw new CustomException("No permission to change team.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
            }

            page.Response.Write(ret.GetJson());
        }

        /// <summary>
        /// Sets the current agent's notificationschecked to the database server's time. Every
        /// exception is swallowed and nothing is written to the response.
        /// </summary>
        private static void NotificationsChecked()
        {
            try
            {
                DB.ExecuteNonQuery("UPDATE htblagents SET notificationschecked = GETDATE() WHERE agentid = @p1",DB.NewDBParameter("@p1", User.Current().AgentID));
            }
            catch { }
        }

        /// <summary>
        /// Builds the dashboard's ticket counts in one of two shapes: a non-agent gets one row with
        /// two counts, while an agent gets one row per ticket state. The object passed in is
        /// replaced at the start, so anything it held is lost.
        /// </summary>
        internal static void GetMainMyTickets(ref JsReturnObject ret, bool nojs)
        {
            Page page = (Page)HttpContext.Current.Handler;
            ret = new JsReturnObject();
            try
            {
                if (!User.Current().IsAgent())
                {
                    // Puts the user's tickets into two groups, id 1 for ticketstateid 1 and id 2
                    // for every other state, counting tickets the user created or is related to
                    // through htblticketuserrelation and leaving out spam. The ORDER BY puts group
                    // 1 first whenever both exist.
                    DataTable dStates = DB.ExecuteDataset(@"SELECT DISTINCT CASE WHEN htblticketstates.ticketstateid = 1 THEN 1 ELSE 2 END AS id, count(htblticketstates.ticketstateid) AS amount
                                                        FROM htblticketstates INNER JOIN htblticket ON htblticketstates.ticketstateid = htblticket.ticketstateid
                                                        WHERE (htblticket.fromuserid = @p1 OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @p1)) AND htblticket.spam <> 1
                                                        GROUP BY CASE WHEN htblticketstates.ticketstateid = 1 THEN 1 ELSE 2 END ORDER BY CASE WHEN htblticketstates.ticketstateid = 1 THEN 1 ELSE 2 END", true,
                                                        DB.NewDBParameter("@p1", User.Current().UserID));

                    // The first value is group 1's count or "0"; the second is row 1's count when
                    // both groups exist, else row 0's count if that row is group 2, else "0". Only
                    // group 2 with 7 tickets gives ["0","7"]; only group 1 with 3 gives ["3","0"].
                    ret.AddedRows.Add(new[] {
                                dStates.Rows.Count > 0 && dStates.Rows[0]["id"].ToString() == "1" ? dStates.Rows[0]["amount"].ToString()
                                                                                                  : "0",
                                dStates.Rows.Count > 1 ? dStates.Rows[1]["amount"].ToString()
                                : (dStates.Rows.Count > 0 && dStates.Rows[0]["id"].ToString() == "2" ? dStates.Rows[0]["amount"].ToString() : "0") });
                }
                else
                {
                    // Starts as restricted to teams, so if the role lookup throws, the agent still
                    // sees only its own tickets and its teams' tickets.
                    bool team = true;
                    try
                    {
                        team = !User.Current().IsInRole(Permission.AccessAllTickets);
                    }
                    catch { }

                    string wheres = "";
                    string joins = "";
                    if (team)
                    {
                        // The filter is a chain of ORs: assigned to the agent, created by the
                        // agent's own user id, the team checks here, then each of the agent's team
                        // ids and each ticket type linked to those teams. Teams 3 and 5, with type
                        // 8 linked to team 3, add " OR htblticketteam.teamid = 3 OR
                        // htblticket.tickettypeid = 8 OR htblticketteam.teamid = 5".
                        wheres = " AND (htblticket.agentid = @p1 OR htblticket.fromuserid = @p2 OR htblticketteam.teamid = NULL OR htblticketteam.teamid = ''";
                        foreach (Team t in AgentController.GetCachedAgent(User.Current().AgentID).Teams.Values)
                        {
                            wheres += " OR htblticketteam.teamid = " + t.TeamID;

                            // One query per team, run before the main query is built.
                            DataTable dat = DB.ExecuteDataset("SELECT tickettypeid FROM htbltickettypeteams WHERE teamid = @p1", true, DB.NewDBParameter("@p1", t.TeamID));
                            foreach (DataRow dr in dat.Rows)
                            {
                                wheres += " OR htblticket.tickettypeid = " + dr["tickettypeid"];
                            }
                        }
                        wheres += ")";
                        // The join is added only with the team filter, because that filter refers
                        // to htblticketteam; as a LEFT JOIN it keeps tickets that have no team
                        // row.
                        joins = " LEFT JOIN htblticketteam ON htblticket.ticketid = htblticketteam.ticketid";
                    }

                    // Leaves out ticketstateid 1 and spam, and counts per state with the state's
                    // name and colour.
                    DataTable dStates = DB.ExecuteDataset(@"SELECT htblticketstates.statename, htblticketstates.color, htblticketstates.ticketstateid, count(htblticketstates.ticketstateid) AS amount
                                                    FROM htblticketstates INNER JOIN htblticket ON htblticketstates.ticketstateid = htblticket.ticketstateid" +
                                                            joins +
                                    " WHERE htblticketstates.ticketstateid <> 1 AND htblticket.spam <> 1 " + wheres + " GROUP BY htblticketstates.statename, htblticketstates.ticketstateid, htblticketstates.color", true,
                                                        DB.NewDBParameter("@p1", User.Current().AgentID),
                                                        DB.NewDBParameter("@p2", User.Current().UserID));

                    foreach (DataRow r in dStates.Rows)
                    {
                        // Each row is sent in this order: state id, name, colour, count.
                        ret.AddedRows.Add(new[] { r["ticketstateid"].ToString(), r["statename"].ToString(), r["color"].ToString(), r["amount"].ToString() });
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
            // With nojs true, the filled ret is only handed back through the ref parameter.
            if (!nojs) { 
                page.Response.Write(ret.GetJson());
            }
        }

        /// <summary>
        /// Returns history entries for the activity panel, picking one of three filters. Team mode,
        /// when the request has team=1 and the user lacks AccessAllTickets, shows entries for
        /// tickets in the agent's teams. An agent otherwise sees team tickets it created, is
        /// assigned to, subscribes to or is related to. Anyone else sees recent entries of their
        /// own tickets. Each row then gets display names and an icon or colour from the cache
        /// before it is sent.
        /// </summary>
        internal static void GetRecentChanges(ref JsReturnObject ret, bool nojs)
        {
            HttpContext request = HttpContext.Current;
            Page page = (Page)HttpContext.Current.Handler;
            ret = new JsReturnObject();
            try
            {
                // 500 stays the limit only on the default path; the team and agent paths take the
                // request's "top", where an empty value keeps 500.
                string top = "500";
                bool team = request.Request["team"] != null && request.Request["team"] == "1" && (!User.Current().IsInRole(Permission.AccessAllTickets));

                // showpriority comes from the first row of the application-wide "hdsetup" table.
                bool showpriority = (bool)((DataTable)request.Application["hdsetup"]).Rows[0]["showpriority"];
                // The default filter covers tickets created by the user, entries from the last 14
                // days except typeids 20 and 21, and only entries whose date equals the ticket's
                // latest entry date of a type other than 6.
                string wheres = "WHERE (a.fromuserid = @p2) AND (htblhistory.date > GETDATE() - 14) AND htblhistory.typeid <> 20 AND htblhistory.typeid <> 21 AND " +
                            "(htblhistory.date IN (SELECT TOP 1 date FROM htblhistory AS htblhistory_1 WHERE (ticketid = a.ticketid) AND typeid <> 6 ORDER BY date DESC)) ";

                if (team)
                {
                    // Team and agent filters replace the default one entirely, so they have no
                    // 14-day window and no typeid limits.
                    wheres = "WHERE htblagentteam.agentid = @p1";
                    top = request.Request["top"];
                }
                else if (User.Current().IsAgent())
                {
                    wheres = "WHERE htblagentteam.agentid = @p1 AND (a.fromuserid = @p2 OR a.agentid = @p1 OR a.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @p1 AND ticketid IS NOT NULL)"
                             + " OR a.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @p2 AND ticketid IS NOT NULL))";
                    top = request.Request["top"];
                }

                if (!showpriority)
                {
                    // Added after whichever filter was chosen, so typeid 3 is hidden on every path
                    // when showpriority is off.
                    wheres += " AND typeid != 3";
                }

                int toptop = 500;
                if (top != "")
                {
                    // The parsed number goes straight into the TOP clause of the query below.
                    toptop = int.Parse(top);
                }

                // In the SELECT, isnew is 0 when the notificationschecked of the agent on the
                // entry is later than the entry date, else 1. For typeids 7 and 14, actionname and
                // iconcolor come from the asset; for typeid 10, iconcolor is grey when action is
                // '0', then by type: below 0 blue, below 3 red, below 16 yellow, below 31 orange,
                // else purple, so type 20 gives orange. The second team join is added for team
                // mode and for agents because their filters use htblagentteam. For non-agents @p1
                // is "0". Rows come newest histid first.
                DataTable dChanges = DB.ExecuteDataset(@"SELECT DISTINCT TOP " + toptop + @" htblhistory.histid, htblhistory.action, htblhistory.userid, htblhistory.ticketid, htblhistory.date, htblhistory.typeid, 
                                    htblhistory.status, htblhistory.reason, htblhistory.ticketstateid, htblhistory.tickettypeid, htblhistory.priority, htblhistory.teamid, htblhistory.agentid, 
                                    htblhistory.assetid, htblhistory.scheduleid, htblhistory.noteid, htblhistory.fieldid, htblhistory.ruleid, htblhistory.userid2, htblhistory.userid3, a.subject, htblspecialrules.name AS rulename,
                                    htblhistory.agentid2, htblhistory.type, '' AS custname, '' AS name, CASE WHEN htblagents.notificationschecked > htblhistory.date THEN 0 ELSE 1 END AS isnew, CASE WHEN htblhistory.typeid = 7 OR htblhistory.typeid = 14 THEN tblAssets.AssetName ELSE '' END AS actionname,
                                    CASE WHEN htblhistory.typeid = 7 OR htblhistory.typeid = 14 THEN tsysAssetTypes.AssetTypeIcon16 
                                    WHEN htblhistory.typeid = 10 THEN (CASE WHEN htblhistory.action = '0' THEN 'grey' WHEN htblhistory.type  < 0 THEN 'blue' 
                                    WHEN htblhistory.type < 3 THEN 'red' WHEN htblhistory.type < 16 THEN 'yellow' WHEN htblhistory.type < 31 THEN 'orange' ELSE 'purple' END) ELSE '' END AS iconcolor
                                    FROM htblhistory                          
                                    JOIN htblticket AS a ON htblhistory.ticketid = a.ticketid JOIN 
                                    htblticketteam ON htblticketteam.ticketid = a.ticketid
                                    LEFT JOIN htblagents ON htblagents.agentid = htblhistory.agentid
                                    LEFT JOIN tblAssets ON tblAssets.AssetID = htblhistory.assetid
                                    LEFT JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
                                    LEFT JOIN htblspecialrules ON htblspecialrules.ruleid = htblhistory.ruleid " +

                                    (team || User.Current().IsAgent() ? "INNER JOIN htblticketteam AS htblticketteam_2 ON htblticketteam_2.ticketid = htblhistory.ticketid JOIN htblagentteam ON htblagentteam.teamid = htblticketteam_2.teamid " : " ") +

                                    wheres +

                                    " ORDER BY htblhistory.histid DESC, actionname DESC",
                                                            true,
                                                            DB.NewDBParameter("@p1", (!User.Current().IsAgent()) ? "0" : User.Current().AgentID.ToString()),
                                                            DB.NewDBParameter("@p2", User.Current().UserID));

                // A whole first pass calls UpdateClient for each row's userid, repeated for
                // duplicate users, before any name lookup in the loop below; the int cast needs a
                // non-null userid.
                foreach (object obput in dChanges.Rows)
                {
                    ClientController.UpdateClient((int)((DataRow)obput)["userid"]);
                }

                foreach (DataRow dr in dChanges.Rows)
                {
                    dr["name"] = CacheController.GetItemFromCache(CacheItem.Client, TranslationAttribute.Name, dr["userid"].ToString());
                    // custname is filled only for the three custom-field types, and the first
                    // switch then copies it into actionname.
                    if ((HistoryType)dr["typeid"] == HistoryType.CustomfieldAdded || (HistoryType)dr["typeid"] == HistoryType.CustomfieldRemoved || (HistoryType)dr["typeid"] == HistoryType.CustomfieldAltered)
                    {
                        dr["custname"] = CacheController.GetItemFromCache(CacheItem.HDCustomField, TranslationAttribute.Name, dr["fieldid"].ToString());
                    }

                    // Sets actionname by history type. Cases that only break, and types not
                    // listed, keep the value from the query: the asset name for typeids 7 and 14,
                    // otherwise an empty string.
                    switch ((HistoryType)dr["typeid"])
                    {
                        case HistoryType.AssetAdded:
                            break;
                        case HistoryType.StatusChanged:
                        case HistoryType.NoteAddedAndStateChanged:
                            dr["actionname"] = CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, dr["ticketstateid"].ToString());
                            break;
                        case HistoryType.TypeChanged:
                            dr["actionname"] = CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Name, dr["tickettypeid"].ToString());
                            break;
                        case HistoryType.PriorityChanged:
                            dr["actionname"] = CacheController.GetItemFromCache(CacheItem.Priority, TranslationAttribute.Name, dr["priority"].ToString());
                            break;
                        case HistoryType.TeamChanged:
                            dr["actionname"] = CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Name, dr["teamid"].ToString());
                            break;
                        case HistoryType.DeadlineChanged:
                            try
                            {
                                // action holds the deadline as text in this exact format and is
                                // redrawn in the user's own format; if parsing fails, actionname
                                // keeps its value from the query.
                                dr["actionname"] = DateTime.ParseExact(dr["action"].ToString(), "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture).ToString(User.Current().DateTimeFormat, CultureInfo.InvariantCulture);
                            }
                            catch { }
                            break;
                        case HistoryType.TaskAdded:
                            break;
                        case HistoryType.Merged:
                            break;
                        case HistoryType.Unassigned:
                            // Unassigned names the agent in agentid, while the assignment and
                            // subscriber cases below use agentid2.
                            dr["actionname"] = CacheController.GetItemFromCache(CacheItem.Agent, TranslationAttribute.Name, dr["agentid"].ToString());
                            break;
                        case HistoryType.AgentAssigned:
                        case HistoryType.TicketCreatedAndAgentAssigned:
                        case HistoryType.SubscriberAdded:
                        case HistoryType.Subscribertypealtered:
                        case HistoryType.Subscriberremoved:
                            dr["actionname"] = CacheController.GetItemFromCache(CacheItem.Agent, TranslationAttribute.Name, dr["agentid2"].ToString());
                            break;
                        case HistoryType.Flagged:
                            break;
                        case HistoryType.AddedPublicNote:
                            break;
                        case HistoryType.AddedInternalNote:
                            break;
                        case HistoryType.TicketCreated:
                            break;
                        case HistoryType.AssetRemoved:
                            break;
                        case HistoryType.TaskRemoved:
                            break;
                        case HistoryType.CustomfieldAdded:
                        case HistoryType.CustomfieldRemoved:
                        case HistoryType.CustomfieldAltered:
                            dr["actionname"] = dr["custname"].ToString();
                            break;
                        case HistoryType.DeclaredAsSpam:
                            break;
                        case HistoryType.NotSpam:
                            break;
                        case HistoryType.DispatcherRuleApplied:
                            dr["actionname"] = dr["rulename"].ToString();
                            break;
                        case HistoryType.EditedNote:
                            break;
                        case HistoryType.EditedTask:
                            break;
                        case HistoryType.UserDataAltered:
                            break;
                        case HistoryType.TicketuserAltered:
                        case HistoryType.AgentTransferClient:
                        case HistoryType.AgentTransferAgent:
                        case HistoryType.UserTransfer:
                            // These transfer types name the client in userid3.
                            dr["actionname"] = CacheController.GetItemFromCache(CacheItem.Client, TranslationAttribute.Name, dr["userid3"].ToString());
                            break;
                        case HistoryType.TicketSLAchanged:
                            break;
                        case HistoryType.TicketSLAtimeincreased:
                            break;
                        case HistoryType.CustomSLAadded:
                            break;
                        case HistoryType.SLARemoved:
                            break;
                        case HistoryType.InternalNoteAddedAndStateChanged:
                            dr["actionname"] = CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, dr["ticketstateid"].ToString());
                            break;
                    }

                    // Overrides iconcolor for the listed types; all others keep the value from the
                    // query. For the transfer and CC types the field holds a client name from
                    // userid2 rather than a colour.
                    switch ((HistoryType)dr["typeid"])
                    {
                        case HistoryType.StatusChanged:
                        case HistoryType.NoteAddedAndStateChanged:
                            // The value comes from GetStateStyle for the entry's state id, as in
                            // the InternalNoteAddedAndStateChanged case below.
                            dr["iconcolor"] = GetStateStyle(dr["ticketstateid"].ToString());
                            break;
                        case HistoryType.TypeChanged:
                            dr["iconcolor"] = CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Icon, dr["tickettypeid"].ToString());
                            break;
                        case HistoryType.PriorityChanged:
                            dr["iconcolor"] = CacheController.GetItemFromCache(CacheItem.Priority, TranslationAttribute.Color, dr["priority"].ToString());
                            break;
                        case HistoryType.TeamChanged:
                            dr["iconcolor"] = CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Color, dr["teamid"].ToString());
                            break;
                        case HistoryType.AgentTransferClient:
                        case HistoryType.AgentTransferAgent:
                        case HistoryType.CCClientRemoved:
                        case HistoryType.CCClientAdded:
                        case HistoryType.UserTransfer:
                            dr["iconcolor"] = CacheController.GetItemFromCache(CacheItem.Client, TranslationAttribute.Name, dr["userid2"].ToString());
                            break;
                        case HistoryType.InternalNoteAddedAndStateChanged:
                            dr["iconcolor"] = GetStateStyle(dr["ticketstateid"].ToString());
                            break;
                    }

                    // The client relies on this field order. Free text (name, action label, reason,
                    // action, subject) is HTML-encoded, while other values from the cache are sent as they are.
                    ret.AddedRows.Add(new[] { dr["typeid"].ToString(),
                                              HttpUtility.HtmlEncode(dr["name"].ToString()),
                                              ((DateTime)dr["date"]).ToString(User.Current().DateTimeFormat, CultureInfo.InvariantCulture),
                                              HttpUtility.HtmlEncode(dr["actionname"].ToString()),
                                              dr["iconcolor"].ToString(),
                                              HttpUtility.HtmlEncode(dr["reason"].ToString()),
                                              dr["status"].ToString(),
                                              HttpUtility.HtmlEncode(dr["action"].ToString()),
                                              dr["type"].ToString(),
                                              dr["ticketid"].ToString(),
                                              HttpUtility.HtmlEncode(dr["subject"].ToString()),
                                              dr["userid"].ToString(),
                                              dr["isnew"].ToString()});
                }
            }
            catch (Exception ex)
            {
                // As in the other handlers, only an exception whose exact type is not
                // CustomException is logged to file.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
            // With nojs true, the caller reads the rows from ret and nothing is written to the
            // response.
            if (!nojs)
            {
                page.Response.Write(ret.GetJson());
            }
        }
    }
}
