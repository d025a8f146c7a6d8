/*
 * Handles helpdesk requests that reassign tickets to an agent and that move tickets to another
 * ticket type. Inputs are read from the current HTTP request, and results are written straight to
 * its response. The two bulk handlers first check edit rights on every ticket in a posted JSON map
 * and refuse the whole batch if any ticket fails. They then change the tickets one by one:
 * database rows, a history entry per change, and the calling user's notification cache.
 * AssignTickets and ChangeTypes answer with a JSON object that carries an error flag and a
 * message, while AssignOne claims one ticket for the caller and reports failure with HTTP status
 * 500.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        #region Helpdesk actions
        #region Assign Tickets
        /// <summary>
        /// Reassigns every ticket in the posted map to agentid. Per ticket, it removes the target
        /// agent's subscription and optionally sets the caller's subscription type (subscr) and the
        /// current holder's subscription type (subscr2). It then logs the assignment, updates
        /// htblticket and clears cached notifications. On success, AddedRows carries the new
        /// agent's id and user details.
        /// </summary>
        private static void AssignTickets()
        {
            Dictionary<LS.Enums.HistoryItem, object> history;
            int sub, agentid, sub2;
            LS.WS.Exclude.JsReturnObject JsReturnValues = new LS.WS.Exclude.JsReturnObject();
            // The handler cast sits outside the try, so it must be a Page or the method throws
            // without writing any JSON answer.
            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            HttpContext req = HttpContext.Current; 
            try
            {
                // All three values must parse as integers; a missing or non-numeric value throws,
                // and the catch reports it as an error in the JSON answer.
                agentid = Int32.Parse(req.Request["agentid"]);
                sub = Int32.Parse(req.Request["subscr"]);
                // A value of 0 for subscr or subscr2 skips the matching subscription step further
                // down.
                sub2 = Int32.Parse(req.Request["subscr2"]);

                var js = new JavaScriptSerializer();
                // Only the keys of this map are used, as ticket ids; the values are never read.
                Dictionary<string, string> tickets = js.Deserialize<Dictionary<string, string>>(req.Request[Tr.Do("Assign")]);

                // Edit rights are checked for every ticket before anything is written, so one
                // forbidden ticket stops the whole batch. For example, if tickets 12 and 15 fail,
                // the list "#12, #15, " is trimmed to "#12, #15" in the message.
                StringBuilder pickError = new StringBuilder();
                bool canPick = true;
                foreach (KeyValuePair<string, string> childHrml in tickets)
                {
                    int childID = int.Parse(childHrml.Key);
                    if (!Controllers.TicketController.HasEditRights(childID))
                    {
                        pickError.Append("#" + childID + ", ");
                        canPick = false;
                    }
                }
                if (!canPick)
                    throw new LS.Exceptions.CustomException("You have no edit rights to ticket: " + pickError.ToString().TrimEnd(',', ' '), "");

                // Every key already passed int.Parse in the first loop, so the later Int32.Parse
                // calls on the same keys cannot fail. The delete of the new assignee's
                // subscription runs for each ticket, whatever subscr holds.
                foreach (KeyValuePair<string, string> childHrml in tickets)
                {
                    //Add subscribers
                    DB.ExecuteNonQuery("DELETE FROM htblticketsubscribers" +
                                          " WHERE ticketid = @p1 AND agentid = @p2", DB.NewDBParameter("@p1", childHrml.Key),
                                                                                     DB.NewDBParameter("@p2", agentid));

                    if (sub != 0)
                    {
                        // The lookup is for the caller's own subscription on the ticket. It is
                        // inserted with type subscr if absent, retyped if its type differs, and
                        // left alone if it already matches. When the caller assigns to themselves,
                        // the row was just deleted, so it is always re-inserted and logged as
                        // SubscriberAdded.
                        DataTable ds = DB.ExecuteDataset("SELECT subscriberid, ticketid, [type] FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2", DB.NewDBParameter("@p1", childHrml.Key), DB.NewDBParameter("@p2", User.Current().AgentID));

                        if (ds.Rows.Count == 0)
                        {
                            DB.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)",
                                                  DB.NewDBParameter("@p1", childHrml.Key),
                                                  DB.NewDBParameter("@p2", User.Current().AgentID),
                                                  DB.NewDBParameter("@p3", sub));
                            history = new Dictionary<LS.Enums.HistoryItem, object>
                            {
                                {LS.Enums.HistoryItem.AgentID, User.Current().AgentID},
                                {LS.Enums.HistoryItem.Type, sub},
                                {LS.Enums.HistoryItem.AgentID2, User.Current().AgentID},
                            };
                            // Both subscriber history entries name the caller as actor and as
                            // AgentID2; the retype entry below adds Status 1.
                            Controllers.HistoryController.InsertHistory(LS.Enums.HistoryType.SubscriberAdded, Int32.Parse(childHrml.Key), history, 0);
                        }
                        else if (sub != (Int32)ds.Rows[0]["type"])
                        {
                            DB.ExecuteNonQuery("UPDATE htblticketsubscribers SET [type] = @p1 WHERE subscriberid = @p2",
                                                          DB.NewDBParameter("@p1", sub),
                                                          DB.NewDBParameter("@p2", ds.Rows[0]["subscriberid"]));
                            history = new Dictionary<LS.Enums.HistoryItem, object>
                            {
                                {LS.Enums.HistoryItem.AgentID, User.Current().AgentID},
                                {LS.Enums.HistoryItem.Type, sub},
                                {LS.Enums.HistoryItem.AgentID2, User.Current().AgentID},
                                {LS.Enums.HistoryItem.Status, 1}
                            };
                            Controllers.HistoryController.InsertHistory(LS.Enums.HistoryType.Subscribertypealtered, Int32.Parse(childHrml.Key), history, 0);
                        }
                    }
                    // subscr2 targets the agent who holds the ticket now, read before the UPDATE
                    // further down replaces it.
                    if (sub2 != 0)
                    {
                        int agent2 = 0;
                        // If the stored agentid does not parse as an integer, the subscr2 step is
                        // skipped for this ticket.
                        if (Int32.TryParse(DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", childHrml.Key)).ToString(), out agent2))
                        {
                            // Nothing happens here when the ticket is already held by the new
                            // assignee; for example, moving a ticket held by agent 7 to agent 7
                            // skips this block.
                            if (agentid != agent2)
                            {
                                // This follows the same insert-or-retype pattern as the caller
                                // block above, but for the previous holder with type subscr2;
                                // history records that agent as AgentID2.
                                DataTable ds = DB.ExecuteDataset("SELECT subscriberid, ticketid, [type] FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2", DB.NewDBParameter("@p1", childHrml.Key), DB.NewDBParameter("@p2", agent2));

                                if (ds.Rows.Count == 0)
                                {
                                    DB.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)",
                                                          DB.NewDBParameter("@p1", childHrml.Key),
                                                          DB.NewDBParameter("@p2", agent2),
                                                          DB.NewDBParameter("@p3", sub2));
                                    history = new Dictionary<LS.Enums.HistoryItem, object>
                                    {
                                        {LS.Enums.HistoryItem.AgentID, User.Current().AgentID},
                                        {LS.Enums.HistoryItem.Type, sub2},
                                        {LS.Enums.HistoryItem.AgentID2, agent2},
                                    };
                                    Controllers.HistoryController.InsertHistory(LS.Enums.HistoryType.SubscriberAdded, Int32.Parse(childHrml.Key), history, 0);
                                }
                                else if (sub2 != (Int32)ds.Rows[0]["type"])
                                {
                                    DB.ExecuteNonQuery("UPDATE htblticketsubscribers SET [type] = @p1 WHERE subscriberid = @p2",
                                                          DB.NewDBParameter("@p1", sub2),
                                                          DB.NewDBParameter("@p2", ds.Rows[0]["subscriberid"]));
                                    history = new Dictionary<LS.Enums.HistoryItem, object>
                                    {
                                        {LS.Enums.HistoryItem.AgentID, User.Current().AgentID},
                                        {LS.Enums.HistoryItem.Type, sub2},
                                        {LS.Enums.HistoryItem.AgentID2, agent2},
                                        {LS.Enums.HistoryItem.Status, 1}
                                    };
                                    Controllers.HistoryController.InsertHistory(LS.Enums.HistoryType.Subscribertypealtered, Int32.Parse(childHrml.Key), history, 0);
                                }
                            }
                        }
                    }

                    //Add to history
                    history = new Dictionary<LS.Enums.HistoryItem, object>
                    {
                        {LS.Enums.HistoryItem.AgentID, User.Current().AgentID},
                        {LS.Enums.HistoryItem.AgentID2, agentid}
                    };
                    // The assignment history is written before htblticket changes, and both happen
                    // for every ticket, even when agentid already holds it.
                    Controllers.HistoryController.InsertHistory(LS.Enums.HistoryType.AgentAssigned, Int32.Parse(childHrml.Key), history, 0);
                    DB.ExecuteNonQuery("UPDATE htblticket SET agentid=@p1 WHERE ticketid=@p2",
                                          DB.NewDBParameter("@p1",agentid),
                                          DB.NewDBParameter("@p2",childHrml.Key));
                    // Only the calling user's cache is touched; other agents' cached notifications
                    // stay as they are.
                    LS.WS.Exclude.JsHelpdeskCache cache = User.Current().Cache;

                    cache.RemoveNotificationByTicketid(Int32.Parse(childHrml.Key), LS.Enums.HistoryType.None);
                    cache.RemoveUnassignedNotification(Int32.Parse(childHrml.Key));
                    // Called once per ticket, after its database changes and cache removals.
                    GetTicketMozaiek(Int32.Parse(childHrml.Key), true);
                }
                
                // This runs once after the loop. Rows[0] throws if agentid has no matching agent
                // and user row, and by then every ticket has already been reassigned.
                DataRow dr = DB.ExecuteDataset("SELECT htblusers.name, htblusers.username, htblusers.userdomain \n" +
                                                        "FROM  htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid\n" +
                                                        "WHERE (htblagents.agentid = @p1)", DB.NewDBParameter("@p1", agentid)).Rows[0];
                // The columns are ordered as the agent id, then name, username and userdomain from
                // the query.
                JsReturnValues.AddedRows.Add(new string[] { agentid.ToString(), dr[0].ToString(), dr[1].ToString(), dr[2].ToString() });
            }
            catch (Exception ex)
            {
                // Any exception, including the edit-rights CustomException, becomes Error=true
                // with its message, and the JSON is still written below.
                ErrorLogging.LogToFile(ex, "");
                JsReturnValues.Error = true;
                JsReturnValues.Emsg = ex.Message;
            }
            page.Response.Write(JsReturnValues.GetJson());
        }

        /// <summary>
        /// Claims the ticket named by id for the calling agent. It removes the caller's
        /// subscription on the ticket, sets htblticket.agentid to the caller, and logs
        /// AgentAssigned with the caller in both agent fields. It then clears the caller's cached
        /// notifications for the ticket.
        /// </summary>
        private static void AssignOne()
        {
            HttpContext req = HttpContext.Current; 
            try{

                int id = Int32.Parse(req.Request["id"]);

                if (!Controllers.TicketController.HasEditRights(id))
                    throw new LS.Exceptions.CustomException("You have no edit rights to ticket: #" + id, "");

                // As in AssignTickets, the new assignee's own subscription row is removed before
                // the ticket is given to them.
                DB.ExecuteNonQuery("DELETE FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2", DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", User.Current().AgentID));
                    DB.ExecuteNonQuery("UPDATE htblticket SET agentid=@p1 WHERE ticketid=@p2", DB.NewDBParameter("@p1",User.Current().AgentID), DB.NewDBParameter("@p2",id));
                    Dictionary<LS.Enums.HistoryItem, object> history = new Dictionary<LS.Enums.HistoryItem, object>
                    {
                        {LS.Enums.HistoryItem.AgentID, User.Current().AgentID},
                        {LS.Enums.HistoryItem.AgentID2, User.Current().AgentID}
                    };
                    Controllers.HistoryController.InsertHistory(LS.Enums.HistoryType.AgentAssigned, id, history, 0);

                    LS.WS.Exclude.JsHelpdeskCache cache = User.Current().Cache;
                        cache.RemoveUnassignedNotification(id);
                        cache.RemoveNotificationByTicketid(id, LS.Enums.HistoryType.None);
                    GetTicketMozaiek(id, true);
            }
            catch(Exception ex){
                // Unlike the other two handlers, errors come back as plain text with status 500,
                // not as a JSON object, so the client has to check the status code.
                ErrorLogging.LogToFile(ex, "");
                req.Response.StatusCode = 500;
                req.Response.Write(ex.Message);
            }
        }
        #endregion
        #region Change Type
        /// <summary>
        /// Sets every posted ticket to ticket type typeid. After a rights pass over all tickets,
        /// each ticket has its type changed and logged and its custom fields relinked to the new
        /// type's field definitions. Optionally, its team is replaced by the type's first team and
        /// its SLA is recalculated. The answer describes the new type, the default reply state and
        /// the team.
        /// </summary>
        private static void ChangeTypes()
        {
            LS.WS.Exclude.JsReturnObject JsReturnValues = new LS.WS.Exclude.JsReturnObject();
            System.Web.UI.Page page = (System.Web.UI.Page)System.Web.HttpContext.Current.Handler;
            HttpContext req = HttpContext.Current; 
            // This is parsed outside the try, so a missing or non-numeric typeid throws before any
            // JSON answer is written.
            int ticketTypeID = Int32.Parse(req.Request["typeid"]);
            try
            {
                var js = new JavaScriptSerializer();
                // As in AssignTickets, only the keys are used, as ticket ids.
                Dictionary<string, string> tickets = js.Deserialize<Dictionary<string, string>>(req.Request[Strings.UCaseFirst(Strings.UCaseFirst(Tr.Do("Alter")))]);

                // Only the first team linked to the type is ever used. A type with no team leaves
                // each ticket's teams as they are, and the answer then carries no team.
                DataTable dt = DB.ExecuteDataset("SELECT htblteams.teamid, htblteams.teamname, htblteams.color FROM htblteams INNER JOIN htbltickettypeteams \n" +
                                                    "ON htbltickettypeteams.teamid = htblteams.teamid WHERE htbltickettypeteams.tickettypeid = @p1", DB.NewDBParameter("@p1", ticketTypeID));
                StringBuilder pickError = new StringBuilder();
                bool canPick = true;
                foreach (KeyValuePair<string, string> childHrml in tickets)
                {
                    int childID = int.Parse(childHrml.Key);

                    // This is true when the caller has a htblagentteam row with webroleid 2 for
                    // any team the ticket belongs to.
                    bool isTeamAdmin = DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam \n" +
                                        "JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid \n" +
                                        "WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3", DB.NewDBParameter("@p3", childID), DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;
                    // This holds for callers with AccessAllTickets, or for callers who share any
                    // team with the ticket, whatever their webrole.
                    bool canAccessTeam = User.Current().IsInRole(LS.Enums.Permission.AccessAllTickets) || DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam \n" +
                                    "JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid \n" +
                                    "WHERE htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3", DB.NewDBParameter("@p3", childID), DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;

                    // A ticket without edit rights only adds to the error list. The team and SLA
                    // checks run only for tickets that pass, and they throw at the first failure.
                    if (!Controllers.TicketController.HasEditRights(childID))
                    {
                        pickError.Append("#" + childID + ", ");
                        canPick = false;
                    }
                    else 
                    {
                        if (req.Request["adjustteam"] == "on")
                        {
                            // A team change is allowed in three cases. The caller shares a team
                            // with the ticket and holds AlterTeams, or has webroleid 2 there, or
                            // has domain ".." with user name "unauthenticated" (name compared in
                            // lower case). Otherwise the whole batch is refused before any write.
                            if (!canAccessTeam || !User.Current().IsInRole(LS.Enums.Permission.AlterTeams))
                            {
                                if (!isTeamAdmin)
                                {
                                    if (User.Current().UserDomain != ".." || User.Current().UserName.ToLower() != "unauthenticated")
                                    {
                                        throw new LS.Exceptions.CustomException("No permission to change team.", "");
                                    }
                                }
                            }
                        }
                        // SLA recalculation uses the same three-way rule, with AlterSla in place
                        // of AlterTeams.
                        if (req.Request["recalculatesla"] == "on")
                        {
                            if (!canAccessTeam || !User.Current().IsInRole(LS.Enums.Permission.AlterSla))
                            {
                                if (!isTeamAdmin)
                                {
                                    if (User.Current().UserDomain != ".." || User.Current().UserName.ToLower() != "unauthenticated")
                                    {
                                        throw new LS.Exceptions.CustomException("No permission to alter the sla.", "");
                                    }
                                }
                            }
                        }
                    }
                }
                // This is thrown only after every ticket was checked, so the message lists all
                // tickets that lack edit rights.
                if (!canPick)
                {
                    throw new LS.Exceptions.CustomException("You have no edit rights to ticket: " + pickError.ToString().TrimEnd(',', ' '), "");
                }
                
                // This is the second pass; by now every ticket has passed all checks, and the
                // writes begin.
                foreach (KeyValuePair<string, string> childHrml in tickets)
                {
                    //Update ticket with new information
                    DB.ExecuteNonQuery("UPDATE htblticket SET tickettypeid=@p1, websitechange=1 WHERE ticketid=@p2",
                        DB.NewDBParameter("@p1", ticketTypeID),
                        DB.NewDBParameter("@p2", childHrml.Key));

                    //Add to ticket history
                    Dictionary<LS.Enums.HistoryItem, object> history = new Dictionary<LS.Enums.HistoryItem, object>
                    {
                        {LS.Enums.HistoryItem.TicketTypeID, ticketTypeID},
                        {LS.Enums.HistoryItem.AgentID, User.Current().AgentID},
                        {LS.Enums.HistoryItem.Status, 1}
                    };
                    Controllers.HistoryController.InsertHistory(LS.Enums.HistoryType.TypeChanged, Int32.Parse(childHrml.Key), history, 0);
                    
					DataTable ticketfiedls = DB.ExecuteDataset("SELECT * from htblticketcustomfield WHERE htblticketcustomfield.ticketid = @ticketid", DB.NewDBParameter("@ticketid", childHrml.Key));
                    // This is read back from the row just updated, so it equals ticketTypeID.
                    int id = (int)DB.ExecuteScalar("SELECT htblticket.tickettypeid FROM htblticket WHERE htblticket.ticketid = @ticketid", DB.NewDBParameter("@ticketid", childHrml.Key));

                    // For each custom field value on the ticket, the new type's definition with
                    // the same fieldid is looked up. Values whose field the new type lacks keep
                    // their old tickettypefieldid.
                    foreach (DataRow dr in ticketfiedls.Rows)
                    {
                        DataTable dt2 = DB.ExecuteDataset("SELECT * from htbltickettypecustomfield WHERE tickettypeid = @typeid AND fieldid = @fieldid", DB.NewDBParameter("@typeid", id), DB.NewDBParameter("@fieldid", dr["fieldid"]));
                        if (dt2.Rows.Count != 0)
                        {
                            // Only the first matching definition row is used. For example, if the
                            // new type defines field 4 with tickettypecustomfieldid 31, the
                            // ticket's field 4 value is repointed to 31.
                            DB.ExecuteNonQuery("UPDATE htblticketcustomfield SET htblticketcustomfield.tickettypefieldid = @typefieldid WHERE htblticketcustomfield.ticketcustomfieldid = @ticketfieldid", DB.NewDBParameter("@typefieldid", dt2.Rows[0]["tickettypecustomfieldid"]), DB.NewDBParameter("@ticketfieldid", dr["ticketcustomfieldid"]));
                        }
                    }
                    //Adjust team
                    if (req.Request["adjustteam"] == "on" && dt.Rows.Count > 0)
                    {
                        // All existing team links of the ticket are removed and replaced by the
                        // single first team of the type. Its history entry carries Status 0.
                        DB.ExecuteNonQuery("DELETE FROM htblticketteam WHERE ticketid = @p1", DB.NewDBParameter("@p1", childHrml.Key));
                        DB.ExecuteNonQuery("INSERT htblticketteam (ticketid, teamid) VALUES (@p1,@p2)", DB.NewDBParameter("@p1", childHrml.Key), DB.NewDBParameter("@p2", dt.Rows[0]["teamid"]));
                        //Add to ticket history	
                        history = new Dictionary<LS.Enums.HistoryItem, object>
                        {
                            {LS.Enums.HistoryItem.TeamID, dt.Rows[0]["teamid"]},
                            {LS.Enums.HistoryItem.AgentID, User.Current().AgentID},
                            {LS.Enums.HistoryItem.Status, 0}
                        };
                        Controllers.HistoryController.InsertHistory(LS.Enums.HistoryType.TeamChanged, Int32.Parse(childHrml.Key), history, 0);
                    }

                    if (req.Request["recalculatesla"] == "on")
                    {
                        // SetTicketsSLA gets a one-row table for this ticket, with the database's
                        // GETDATE() as datenow, plus whether nowdate was "on".
                        SetTicketsSLA(DB.ExecuteDataset("SELECT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority, htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department,\n" +
                                    "GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid WHERE ticketid = @p1", DB.NewDBParameter("@p1", childHrml.Key)), req.Request["nowdate"] == "on");
                        // A history entry is written only when the ticket's slaname is non-empty
                        // after recalculation. It carries the type's first team id, or null when
                        // the type has none, and the SLA name as Action.
                        if (DB.ExecuteDataset("SELECT TOP 1 slaname FROM htblticket WHERE htblticket.ticketid = @p1", DB.NewDBParameter("@p1", childHrml.Key)).Rows[0]["slaname"].ToString() != "")
                        {
                            history = new Dictionary<LS.Enums.HistoryItem, object>
                            {
                                {LS.Enums.HistoryItem.TeamID, dt.Rows.Count > 0 ? dt.Rows[0]["teamid"] : null},
                                {LS.Enums.HistoryItem.AgentID, User.Current().AgentID},
                                {LS.Enums.HistoryItem.Action, DB.ExecuteScalar("SELECT slaname FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", childHrml.Key)).ToString()},
                                {LS.Enums.HistoryItem.Status, 1}
                            };
                            Controllers.HistoryController.InsertHistory(LS.Enums.HistoryType.TicketSLAchanged, Int32.Parse(childHrml.Key), history, 0);
                        }
                    }
                    // Only the caller's notification cache is cleared for the ticket.
                    User.Current().Cache.RemoveNotificationByTicketid(Int32.Parse(childHrml.Key), LS.Enums.HistoryType.None);
                }
                {
                    //Get ticket type properties
                    DataTable dt2 = DB.ExecuteDataset("SELECT typename, icon FROM htbltickettypes WHERE tickettypeid = @p1", DB.NewDBParameter("@p1", ticketTypeID));
                    int defaultState;
                    // defaultState is -1 when the cached type sets IgnoreDefaultState; otherwise
                    // it is the state flagged [default]=1.
                    if (Controllers.TicketTypeController.GetCachedTicketType(ticketTypeID).IgnoreDefaultState)
                    {
                        defaultState = -1;
                    }
                    else
                    {
                        defaultState = (int)DB.ExecuteScalar("SELECT ticketstateid FROM htblticketstates WHERE [default]=1");
                    }
                    // The type and team values below are computed once for the whole batch, since
                    // every ticket now has the same type.
                    JsReturnValues.ReturnValues.Add("ReplyState", defaultState);
                    JsReturnValues.ReturnValues.Add("TypeName", HttpUtility.HtmlEncode(Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Name, ticketTypeID.ToString())));
                    // Rows[0] throws if typeid has no htbltickettypes row, and by then the tickets
                    // have already been updated.
                    JsReturnValues.ReturnValues.Add("TypeIcon", dt2.Rows[0]["icon"].ToString());
                    JsReturnValues.ReturnValues.Add("TypeColor", HttpUtility.HtmlEncode(Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.TicketType, LS.Enums.TranslationAttribute.Color, ticketTypeID.ToString())));
                    // AdjustTeam is "1" exactly when team rows were rewritten above: the option
                    // was on and the type has a team.
                    JsReturnValues.ReturnValues.Add("AdjustTeam", req.Request["adjustteam"] == "on" && dt.Rows.Count > 0 ? "1" : "0");
                    // When the type has no team, an empty id is passed to the cache lookup and
                    // TeamColor is empty.
                    JsReturnValues.ReturnValues.Add("TeamName", HttpUtility.HtmlEncode(Controllers.CacheController.GetItemFromCache(LS.Enums.CacheItem.Team, LS.Enums.TranslationAttribute.Name, dt.Rows.Count > 0 ? dt.Rows[0]["teamid"].ToString() : "")));
                    JsReturnValues.ReturnValues.Add("TeamColor", HttpUtility.HtmlEncode(dt.Rows.Count > 0 ? dt.Rows[0]["color"].ToString() : ""));

                    // On success Emsg holds a flag, not a message. It is "1" when SLA
                    // recalculation was requested or the team was replaced, else "0". For example,
                    // adjustteam on with a teamless type and recalculatesla off gives "0".
                    JsReturnValues.Emsg = req.Request["recalculatesla"] == "on" || (req.Request["adjustteam"] == "on" && dt.Rows.Count > 0) ? "1" : "0";
                }
            }
            catch (Exception ex)
            {
                // On failure Emsg holds the exception message instead, and Error is set.
                ErrorLogging.LogToFile(ex, "");
                JsReturnValues.Error = true;
                JsReturnValues.Emsg = ex.Message;
            }
            // The JSON is written whether the try finished or failed.
            page.Response.Write(JsReturnValues.GetJson());
        }
        #endregion
        #endregion
    }
}
