/*
 * Serves helpdesk web requests that change ticket subscribers, agent assignment, merge candidates,
 * ticket duplicates, CC clients, filter titles and mail resend status. The handlers read their
 * inputs from the current HttpContext request, run SQL through DB, and record changes through
 * HistoryController. Each one finishes by writing a JsReturnObject to the response as JSON. Errors
 * inside a handler are caught, logged with ErrorLogging and returned through the Error and Emsg
 * fields. The CC client handlers share htblticketuserrelation rows with type 1 and call
 * GetTicketCCusers for the changed ticket when they finish.
 */
using LS.Controllers;
using LS.Enums;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using LS.Exceptions;
using System.Web.UI;

namespace LS.WS
{
    public partial class HelpdeskActions
    {

        #region subscribe

        /// <summary>
        /// Looks up the user linked to each agent id in the comma-separated agentid value and
        /// returns one row per id. Each row holds, in order: the id as sent, the HTML-encoded name,
        /// username and domain, the subscr value echoed back, and the userid. For example, agentid
        /// "4,9" with subscr "1" yields two rows, each with "1" in its fifth place.
        /// </summary>
        private static void SelectSubscriber()
        {
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            DataRowCollection users;
            try
            {
                //Subscribe on ticket
                var ticketids = context.Request["agentid"].Split(',');
                foreach (var tick in ticketids)
                {
                    // users[0] is read without a row count check, so an id with no linked user
                    // throws and the catch turns this into an error response. Rows added for
                    // earlier ids stay in AddedRows.
                    users = DB.ExecuteDataset(
                                                @"SELECT htblusers.userid, htblusers.name, htblusers.userdomain, htblusers.username FROM htblusers INNER JOIN 
                                                            htblagents ON htblagents.userid = htblusers.userid WHERE htblagents.agentid = @p1 ORDER BY htblusers.name ASC",
                                                    true,
                                                    DB.NewDBParameter("@p1", int.Parse(tick))).Rows;
                    
                    // subscr is parsed inside the loop, so a missing or non-numeric value fails on
                    // the first id before any row is added.
                    int check = int.Parse(context.Request["subscr"]);
                    result.AddedRows.Add(new string[]
                    {
                        tick,HttpUtility.HtmlEncode(users[0]["name"].ToString()),
                        HttpUtility.HtmlEncode(users[0]["username"].ToString()),
                        HttpUtility.HtmlEncode(users[0]["userdomain"].ToString()),
                        check.ToString(), users[0]["userid"].ToString()
                    });
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
            }
            page.Response.Write(result.GetJson());
        }

        /// <summary>
        /// Clears the assigned agent of one ticket after checking edit rights, and writes an
        /// Unassigned history entry before the update.
        /// </summary>
        private static void Unassign()
        {
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                int ticketNr = int.Parse(context.Request["id"]);
                // Without edit rights, the CustomException message with the ticket number becomes
                // Emsg and nothing is changed.
                if (!TicketController.HasEditRights(ticketNr))
                    throw new CustomException("You have no edit rights to ticket: #" + ticketNr, "");
                // The current agent is read before the UPDATE because the update sets the column
                // to NULL. The cast to int throws if the query does not yield an int, so that case
                // ends as an error response with no history entry.
                int previousAssignedAgent = (int)DB.ExecuteScalar("SELECT TOP 1 htblticket.agentid FROM htblticket WHERE htblticket.ticketid = @p1", DB.NewDBParameter("@p1", ticketNr));
                // The acting agent is stored as AgentID and the agent being removed as AgentID2.
                var historyitems = new Dictionary<HistoryItem, object>
                            { 
                                {HistoryItem.AgentID, User.Current().AgentID},
                                {HistoryItem.AgentID2, previousAssignedAgent},
                                {HistoryItem.Status, 1}
                            };
                // History is written before the UPDATE, so if the update throws, the history entry
                // remains.
                HistoryController.InsertHistory(LS.Enums.HistoryType.Unassigned, ticketNr, historyitems);

                DB.ExecuteNonQuery("UPDATE htblticket SET agentid = NULL WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketNr));
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
            }

            page.Response.Write(result.GetJson());
        }

        /// <summary>
        /// Clears the assigned agent on several tickets. Every id is checked for edit rights before
        /// any ticket is changed, so one denied ticket stops the whole request.
        /// </summary>
        private static void UnassignAll()
        {
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                // The value is split on '|' and each part is parsed, so "12|15|20" gives [12, 15,
                // 20]. An empty part, such as from a trailing '|', makes int.Parse throw before
                // any rights check.
                List<int> ticketIds = context.Request["ticks"].Split('|').Select(int.Parse).ToList();

                // Collects every denied id so the error lists all of them. For example, "#12, #20,
                // " is trimmed to "#12, #20" by the TrimEnd below.
                StringBuilder deniedTickets = new StringBuilder();
                bool rightsOK = true;
                foreach (var tck in ticketIds)
                {
                    if (!TicketController.HasEditRights(tck))
                    {
                        deniedTickets.Append("#" + tck + ", ");
                        rightsOK = false;
                    }
                }
                if (!rightsOK)
                {
                    throw new CustomException("You have no edit rights to ticket: " + deniedTickets.ToString().TrimEnd(',', ' '), "");
                }

                // Here the history entry holds only the acting agent, not the previous one. Each
                // ticket gets its history entry and then its update, so a failure partway leaves
                // the earlier tickets already unassigned.
                foreach (var tck in ticketIds)
                {
                    var historyitems = new Dictionary<HistoryItem, object>
                            { 
                                {HistoryItem.AgentID, User.Current().AgentID},
                                {HistoryItem.Status, 1}
                            };
                    HistoryController.InsertHistory(LS.Enums.HistoryType.Unassigned, tck, historyitems);
                    DB.ExecuteNonQuery("UPDATE htblticket SET agentid = NULL WHERE ticketid = @tid", DB.NewDBParameter("@tid", tck));
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
            }

            page.Response.Write(result.GetJson());

        }

        #endregion
        #region Merge

        /// <summary>
        /// Returns one page of up to 100 tickets that can be picked as merge targets. The ticket
        /// given as tid is excluded, and the filter text is matched against "#id: subject". The
        /// total match count goes into Emsg and the page rows go into AddedRows as [ticketid,
        /// subject].
        /// </summary>
        private static void SelectMergeable()
        {
            string xtra;
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                // A missing or empty tid becomes 0, and the ticketid <> @p1 condition then
                // compares against 0.
                int id = int.Parse(string.IsNullOrEmpty(context.Request["tid"]) ? "0" : context.Request["tid"]);
                // page is 1-based: page 3 skips (3 - 1) * 100 = 200 rows.
                int page_nr = int.Parse(context.Request["page"]);
                // A missing filter becomes the text "0", which gives the LIKE pattern "%0%".
                string filter = context.Request["filter"] ?? "0";

                // Agents without AccessAllTickets get an extra condition, xtra. It is appended to
                // both the count query and the page query so that both cover the same set of
                // tickets.
                bool agentsHaveRestrictedAccess = !User.Current().IsInRole(Permission.AccessAllTickets);
                xtra = "";
                if (agentsHaveRestrictedAccess)
                {
                    // Opens a parenthesised OR group ANDed onto the WHERE clause; the last append
                    // below closes it.
                    xtra += " AND (htblticketteam.teamid = NULL OR htblticketteam.teamid = ''";
                    var agent = AgentController.GetCachedAgent(User.Current().AgentID);
                    foreach (var team in agent.Teams.Values)
                    {
                        // Team ids are written into the SQL text from the cached agent, one OR per
                        // team. For example, teams 3 and 7 add " OR htblticketteam.teamid = 3 OR
                        // htblticketteam.teamid = 7".
                        xtra += " OR htblticketteam.teamid = " + team.TeamID;
                    }
                    // With no teams, a comparison with -1 is appended in place of the team list.
                    if (agent.Teams.Count == 0)
                    {
                        xtra += " OR htblticketteam.teamid = -1";
                    }
                    // The last alternatives admit tickets listed for the agent in
                    // htblticketsubscribers, tickets assigned to the agent, and tickets from the
                    // current user. They use the @agentid and @userid parameters, which both
                    // queries pass even when xtra is empty.
                    xtra += " OR htblticket.ticketid IN (SELECT htblticketsubscribers.ticketid FROM htblticketsubscribers WHERE htblticketsubscribers.agentid = @agentid AND htblticketsubscribers.ticketid IS NOT NULL)";
                    xtra += " OR htblticket.agentid = @agentid OR htblticket.fromuserid = @userid)";
                }

                // The count uses the same WHERE text and parameters as the page query and is
                // returned as a string in Emsg. The catch overwrites it with the error message if
                // anything fails.
                result.Emsg = DB.ExecuteScalar(
                    @"SELECT COUNT(htblticket.ticketid) FROM htblticket LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid <> @p1 AND ('#' + CONVERT(NVARCHAR(50),htblticket.ticketid) + ': ' + htblticket.subject) LIKE @p2" + xtra,
                    DB.NewDBParameter("@p1", id),
                    DB.NewDBParameter("@p2", "%" + filter + "%"),
                    DB.NewDBParameter("@agentid", User.Current().AgentID),
                        DB.NewDBParameter("@userid", User.Current().UserID))
                .ToString();


                // This ExecuteDataset overload takes a start row and a row count after the SQL:
                // (page_nr - 1) * 100 and 100. Rows are ordered by ticketid descending, so the
                // highest ids come first.
                foreach (DataRow r in DB.ExecuteDataset(
                                                    @"SELECT htblticket.ticketid, htblticket.subject FROM htblticket 
                                    LEFT JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid 
                                    WHERE htblticket.ticketid <> @p1 AND ('#' + CONVERT(NVARCHAR(50),htblticket.ticketid) + ': ' + htblticket.subject) LIKE @p2" + xtra + " ORDER BY htblticket.ticketid desc",
                                    (page_nr - 1) * 100, 100, true,
                                    DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", "%" + filter + "%"),
                                    DB.NewDBParameter("@agentid", User.Current().AgentID),
                                    DB.NewDBParameter("@userid", User.Current().UserID)).Rows)
                {
                    result.AddedRows.Add(new string[] { r["ticketid"].ToString(), r["subject"].ToString() });
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
            }
            page.Response.Write(result.GetJson());
        }

        /// <summary>
        /// Creates a new ticket from an existing one. The subject, client, agent, type, state,
        /// priority and team come from the request, and the other listed ticket fields are copied
        /// from the source row. The new ticket gets a note built from duplicatedescription. The
        /// handler then optionally flags the copy with a follow-up date, links its team, copies the
        /// selected attachments, CC users and the source's custom fields, and writes history on
        /// both tickets. On success, Emsg carries the new ticket id.
        /// </summary>
        private static void DuplicateTicket()
        {
            HttpContext context = HttpContext.Current;
            /// <summary>
            /// The ticket to duplicate
            /// </summary>
            int tickId;
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            try
            {
                tickId = int.Parse(context.Request["id"]);
                // Access to the source ticket is required; without it the response carries "No
                // Access" and nothing is created.
                if (!TicketController.HasTicketAccess(tickId))
                    throw new CustomException("No Access", "");
                    // All of these values are parsed before anything is written, so a missing or
                    // non-numeric value fails the request with no new ticket.
                    int agentforcopy = int.Parse(context.Request["agentforcopy"]);
                    int userIDforcopy = int.Parse(context.Request["clientforcopydata"]);
                    int typeforcopy = int.Parse(context.Request["type"]);
                    int stateforcopy = int.Parse(context.Request["state"]);
                    int priorityforcopy = int.Parse(context.Request["priority"]);
                    int teamforcopy = int.Parse(context.Request["team"]);
                    string subjectforcopy = context.Request["subject"];

                    // dupattach and dupccusers must be present in the request. An empty value
                    // splits into one empty string, which the copy loops skip.
                    string[] dupattach = context.Request["dupattach"].Split(',');

                    /// <summary>
                    /// The new notetext
                    /// </summary>
                    string note = context.Request["duplicatedescription"];
                    string[] ccusers = context.Request["dupccusers"].Split(',');

                    // The source is read with an INNER JOIN on htblticketteam, so a source ticket
                    // without a team row returns no rows and Rows[0] throws before the insert.
                    // datenow is the database clock and is the base for the follow-up date.
                    DataRow row = DB.ExecuteDataset(
                        @"SELECT htblticket.*, htblticketteam.teamid, GETDATE() AS datenow FROM htblticket INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1",
                        DB.NewDBParameter("@p1", tickId)).Rows[0];

                    int newTickID = 0;
                    
                    // These calls rewrite note in place through ref. The image sets returned by
                    // the first two are kept and saved once the note row, and so its id, exists.
                    var imgsFromPaste = GlobalActions.ParseDraggedImagesInText(ref note, TextType.Note, -2);
                    var duplicatedImgs = GlobalActions.ParseImagesFromOtherNotes(ref note, TextType.Note, -2);
                    GlobalActions.ParseImagesInText(ref note, TextType.Note, -2);
                    // The note is sanitized here before the first insert, and again after the
                    // attachment replacements are applied.
                    note = Vereyon.Web.HtmlSanitizer.SanitizeHtml(note);
                    
                    // duplicateid stores the source ticket id and userid_lastnote stores the
                    // chosen client, while updated takes the database time. An agentforcopy of 0
                    // is stored as NULL.
                    DB.ExecuteInsert(
                    @"INSERT INTO htblticket ([subject],[priority],[ticketstateid],[fromuserid],[agentid],[tickettypeid],[deadline],[sourceid],[updated],[accountid],[replyaddress],
                                    [extradata],[clientconcerning],[assetid],[agentinitiated],[alias],[autoclose],
                                    [duplicateid], [userid_lastnote], lastuserreply) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,GETDATE(),@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p23,@p24, @lastuserreply)",
                    out newTickID,
                    DB.NewDBParameter("@p1", subjectforcopy),
                    DB.NewDBParameter("@p2", priorityforcopy),
                    DB.NewDBParameter("@p3", stateforcopy),
                    DB.NewDBParameter("@p4", userIDforcopy),
                    DB.NewDBParameter("@p5", (agentforcopy == 0 ? DBNull.Value : agentforcopy)),
                    DB.NewDBParameter("@p6", typeforcopy),
                    DB.NewDBParameter("@p7", row["deadline"]),
                    DB.NewDBParameter("@p8", row["sourceid"]),
                    DB.NewDBParameter("@p10", row["accountid"]),
                    DB.NewDBParameter("@p11", row["replyaddress"]),
                    DB.NewDBParameter("@p12", row["extradata"]),
                    DB.NewDBParameter("@p13", row["clientconcerning"]),
                    DB.NewDBParameter("@p14", row["assetid"]),
                    DB.NewDBParameter("@p15", row["agentinitiated"]),
                    DB.NewDBParameter("@p16", row["alias"]),
                    DB.NewDBParameter("@p17", row["autoclose"]),
                    DB.NewDBParameter("@p23", tickId),
                    DB.NewDBParameter("@p24", userIDforcopy),
                    DB.NewDBParameter("@lastuserreply", row["lastuserreply"]));

                    // Flagging is skipped when followuptype is absent or "-3". A value of -1 uses
                    // the fixed date built in the else branch. A value of -2 adds custfol days, or
                    // 7 days when custfol is empty. Any other value is added to datenow as days;
                    // for example, 3 flags the copy three days after datenow.
                    if (context.Request["followuptype"] != null && context.Request["followuptype"] != "-3")
                    {
                        int followuptype = int.Parse(context.Request["followuptype"]);
                        DateTime followupdate;
                        if (followuptype != -1)
                        {
                            followupdate = ((DateTime)row["datenow"]).AddDays(followuptype == -2 ? int.Parse(context.Request["custfol"] == "" ? "7" : context.Request["custfol"]) : followuptype);
                        }
                        else
                        {
                            followupdate = new DateTime(1900, 1, 1);
                        }
                        // Drops the time of day, so a datenow at 14:30 with followuptype 3 gives
                        // midnight at the start of the third day after.
                        followupdate = new DateTime(followupdate.Year, followupdate.Month, followupdate.Day,0,0,0);
                        DB.ExecuteNonQuery("UPDATE htblticket SET flagged = 1, flaggeddate = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", followupdate), DB.NewDBParameter("@p2", newTickID));
                    }

                    // The team link is its own row, using teamforcopy from the request rather than
                    // the source's team.
                    DB.ExecuteNonQuery(@"INSERT htblticketteam (ticketid, teamid) VALUES (@p1, @p2)",
                                       DB.NewDBParameter("@p1", newTickID), DB.NewDBParameter("@p2", teamforcopy));

                    string emailMessageID = GetNewEmailMessageID();
                    int noteID;
                    /// <summary>
                    /// Inserts the note into the database on the new ticket.
                    /// </summary>                    
                    DB.ExecuteInsert(
                        @"INSERT htblnotes ([ticketid],[userid],[note],[notetype],[servicechange],[emailmessageid]) VALUES (@p1,@p2,@p4,@p5,@p7,@emailmessageid)",
                        out noteID,
                        DB.NewDBParameter("@p1", newTickID),
                        DB.NewDBParameter("@p2", userIDforcopy),
                        DB.NewDBParameter("@p4", note),
                        DB.NewDBParameter("@p5", 3),
                        DB.NewDBParameter("@p7", 1),
                        DB.NewDBParameter("@emailmessageid", emailMessageID));

                    // ownerId is 0, so SaveTextAttachments receives (TextType)0. It returns pairs
                    // of text to find and its replacement, and these pairs are applied to the note
                    // in order.
                    int ownerId = 0;
                    var attachList = new Dictionary<TextAttachments, object>();
                    attachList.Add(TextAttachments.Dragged, imgsFromPaste);
                    attachList.Add(TextAttachments.FromOtherNote, duplicatedImgs);
                    var replacements = GlobalActions.SaveTextAttachments((TextType)ownerId, attachList, noteID);
                    foreach (var r in replacements)
                    {
                        note = note.Replace(r.Key, r.Value);
                    }

                    // Stores the note again, now with the attachment replacements applied and
                    // sanitized a second time.
                    DB.ExecuteNonQuery(
                        @"UPDATE htblnotes SET note = @note WHERE noteid = @noteid",
                        DB.NewDBParameter("@noteid", noteID),
                        DB.NewDBParameter("@note", Vereyon.Web.HtmlSanitizer.SanitizeHtml(note)));

                    // Each non-empty attachment id is copied onto the new note by an INSERT ...
                    // SELECT from its existing row. A failing copy is logged and skipped, so the
                    // duplicate still completes without that attachment.
                    foreach (var a in dupattach)
                    {
                        if (a != "")
                        {
                            try
                            {
                                DB.ExecuteNonQuery(@"INSERT htblattachements ([noteid],[fileid],[mediatype],[contentid],[filename]) SELECT " + noteID + @", fileid, mediatype, contentid, filename FROM htblattachements WHERE attachmentid = @p1", DB.NewDBParameter("@p1", a));
                            }
                            catch(Exception ex)
                            {
                                ErrorLogging.LogToFile(ex, "Duplicate ticket: dupattach");
                            }                            
                        }
                    }

                    // Each non-empty id is linked to the new ticket as a relation of type 1. A
                    // failing insert is logged and skipped.
                    foreach (var cc in ccusers)
                    {
                        if (cc != "")
                        {
                            try
                            {
                                DB.ExecuteNonQuery(@"INSERT htblticketuserrelation (ticketid, userid, type) VALUES(@ticketid, @userid, 1)", DB.NewDBParameter("@ticketid", newTickID), DB.NewDBParameter("@userid", cc));
                            }
                            catch(Exception ex)
                            {
                                ErrorLogging.LogToFile(ex, "Duplicate ticket: CC user");
                            }
                        }
                    }

                    // The source's custom field rows are copied one by one. Each failure is logged
                    // and skipped, so the other fields are still copied.
                    var cfields = DB.ExecuteDataset(@"SELECT DISTINCT * FROM htblticketcustomfield WHERE ticketid = @tid", DB.NewDBParameter("@tid", tickId)).Rows;
                    foreach (DataRow cf in cfields)
                    {
                        try
                        {
                            DB.ExecuteNonQuery(
                            @"INSERT htblticketcustomfield (ticketid, fieldid, data, tickettypefieldid) VALUES (@ticketid, @fieldid, @data, @tickettypefieldid)",
                            DB.NewDBParameter("@ticketid", newTickID), DB.NewDBParameter("@fieldid", cf["fieldid"]), DB.NewDBParameter("@data", cf["data"]),
                            DB.NewDBParameter("@tickettypefieldid", cf["tickettypefieldid"]));
                        }
                        catch(Exception ex)
                        {
                            ErrorLogging.LogToFile(ex, "Duplicate ticket: custom field");
                        }                        
                    }

                    // The source ticket gets CreatedDuplicate with the new id as Action. The copy
                    // then gets DuplicatedFrom with the chosen values and the source id as Action.
                    var histItems = new Dictionary<HistoryItem, object>
                                        { 
                                            {HistoryItem.UserID2, userIDforcopy},
                                            {HistoryItem.Action, newTickID},
                                            {HistoryItem.Status, 1}
                                        };
                    HistoryController.InsertHistory(HistoryType.CreatedDuplicate, tickId, histItems);

                    histItems = new Dictionary<HistoryItem, object>
                                          { 
                                              {HistoryItem.TicketStateID, stateforcopy},
                                              {HistoryItem.TicketTypeID, typeforcopy},
                                              {HistoryItem.Priority, priorityforcopy},
                                              {HistoryItem.TeamID, teamforcopy},
                                              {HistoryItem.AgentID, (agentforcopy == 0 ? DBNull.Value : agentforcopy)},
                                              {HistoryItem.UserID2, userIDforcopy},
                                              {HistoryItem.Action, tickId},
                                              {HistoryItem.Status, 1}
                                          };
                    HistoryController.InsertHistory(HistoryType.DuplicatedFrom, newTickID, histItems);

                    result.Emsg = newTickID.ToString();
            }
            catch (Exception ex)
            {
                // An exception after the ticket insert leaves the new ticket, and whatever was
                // written so far, in place. The response then reports only the error.
                result.Error = true;
                result.Emsg = ex.Message;
                ErrorLogging.LogToFile(ex);
            }

            HttpContext.Current.Response.Write(result.GetJson());
        }

        #endregion

        #region Clients

        /// <summary>
        /// Removes one client from a ticket's CC relation, writes CCClientRemoved history, and
        /// calls GetTicketCCusers for the ticket with true as the second argument.
        /// </summary>
        private static void DeleteCCUser()
        {
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                int tid = int.Parse(context.Request["tid"]);
                int uid = int.Parse(context.Request["uid"]);

                // The delete succeeds even when no row matches, and the history entry is written
                // in either case.
                DB.ExecuteNonQuery("DELETE FROM htblticketuserrelation WHERE ticketid = @tid AND userid = @uid",
                    DB.NewDBParameter("@tid", tid), DB.NewDBParameter("@uid", uid));

                var histitems = new Dictionary<HistoryItem, object>
                                        { 
                                            {HistoryItem.UserID2, uid},
                                            {HistoryItem.Status, 1}
                                        };
                HistoryController.InsertHistory(LS.Enums.HistoryType.CCClientRemoved, tid, histitems);

                GetTicketCCusers(tid, true);
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
            }

            page.Response.Write(result.GetJson());
        }

        /// <summary>
        /// Adds clients as CC on a ticket. The ids come from clientid, plus the ids of new
        /// htblusers rows created from each tblADusers entry listed in adclientid. Clients already
        /// related to the ticket are skipped; each newly added one gets a CCClientAdded history
        /// entry.
        /// </summary>
        private static void AddCCClient()
        {
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string clientIDs;
            string adclientid;
            try
            {
            clientIDs = context.Request["clientid"];
                adclientid = context.Request["adclientid"];
                
            // Split runs before the empty check, so adclientid must be present in the request. An
            // empty value skips the import.
            string[] adclvalues = adclientid.Split(',');

            if (adclientid != "")
            {
                foreach (string adclient in adclvalues)
                {
                    // Rows[0] throws if an id has no tblADusers row, which ends the request. Users
                    // imported before that id remain in htblusers.
                    DataRow dr = DB.ExecuteDataset(
                        "SELECT username, userdomain, Displayname, Email, UPN, Description, Telephone, Fax, Mobile, Company, Department, Street, Zip, City, Country FROM tblADusers WHERE aduserid=@aduserid",
                        DB.NewDBParameter("@aduserid", adclient))
                                         .Rows[0];

                    string displayName;
                    if (dr["Displayname"] != DBNull.Value && (string)dr["Displayname"] != "")
                    {
                        displayName = (string) dr["Displayname"];
                    }
                    else
                    {
                        displayName = dr["userdomain"] + "\\" + dr["username"];
                    }
                    int userid;
                    // A new htblusers row is inserted for each listed id, with no lookup for an
                    // existing row with the same username and domain. The address joins Street,
                    // Zip and City with single spaces.
                    DB.ExecuteInsert(
                        @"INSERT INTO htblusers(username, userdomain, name, email, upn, description, telephone, fax, mobile, company, department, address) VALUES (@username,@userdomain,@name, @email, @upn, @description, @telephone, @fax, @mobile, @company, @department,@address)",
                        out userid,
                        DB.NewDBParameter("@username", dr["username"]),
                        DB.NewDBParameter("@userdomain", dr["userdomain"]),
                        DB.NewDBParameter("@name", displayName),
                        DB.NewDBParameter("@email", dr["Email"]),
                        DB.NewDBParameter("@upn", dr["UPN"]),
                        DB.NewDBParameter("@description", dr["Description"]),
                        DB.NewDBParameter("@telephone", dr["Telephone"]),
                        DB.NewDBParameter("@fax", dr["Fax"]),
                        DB.NewDBParameter("@mobile", dr["Mobile"]),
                        DB.NewDBParameter("@company", dr["Company"]),
                        DB.NewDBParameter("@department", dr["Department"]),
                        DB.NewDBParameter("@address", dr["Street"] + " " + dr["Zip"] + " " + dr["City"]));
                    // Adds a comma only when the list already has content. For example, clientIDs
                    // "5" and new id 42 give "5,42", while an empty clientIDs gives just "42".
                    if (clientIDs != "")
                    {
                        clientIDs += ",";
                    }
                    clientIDs += userid;
                }
            }

            var values = clientIDs.Split(',');
            int tickId = int.Parse(context.Request["ticketid"]);
            foreach (string val in values)
            {
                // The existence check means a client already related to the ticket gets no new row
                // and no history entry.
                if (DB.ExecuteDataset("SELECT userid FROM htblticketuserrelation WHERE userid = @p2 AND ticketid = @p1",
                    DB.NewDBParameter("@p1", tickId),
                    DB.NewDBParameter("@p2", val)).Rows.Count == 0)
                {
                    DB.ExecuteNonQuery("INSERT htblticketuserrelation (ticketid, userid, type) VALUES (@p1,@p2,1)",
                        DB.NewDBParameter("@p1", tickId), DB.NewDBParameter("@p2", val));

                    var histitems = new Dictionary<HistoryItem, object>
                                        { 
                                            {HistoryItem.UserID2, val},
                                            {HistoryItem.Status, 1}
                                        };
                    HistoryController.InsertHistory(LS.Enums.HistoryType.CCClientAdded, tickId, histitems);
                }
            }

            // Called once, after all inserts for the ticket.
            GetTicketCCusers(tickId, true);

                        }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
            }

            page.Response.Write(result.GetJson());
        }

        #endregion

        #region Filters

        /// <summary>
        /// Renames one of the current user's custom ticket filters and returns the new title in
        /// Emsg.
        /// </summary>
        private static void RenameFilter()
        {
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            string newname;
            try
            {
                int id = int.Parse(context.Request["fid"]);
                newname = context.Request["newtitle"];
                // The title check is limited to the current user's filters, so another user's
                // filter may share the title. A filter renamed to its own current title is also
                // rejected as used.
                if (DB.ExecuteDataset("SELECT filterid FROM htblcustomticketfilters WHERE title = @p1 AND userid = @userid", DB.NewDBParameter("@p1", newname), DB.NewDBParameter("@userid", User.Current().UserID)).Rows.Count > 0)
                    throw new Exception(Translator.Do("This title is already used") + "!");

                // A filter id that does not exist or belongs to another user gives "No Access".
                if (DB.ExecuteDataset("SELECT filterid FROM htblcustomticketfilters WHERE filterid = @p1 AND userid = @userid", DB.NewDBParameter("@p1", id), DB.NewDBParameter("@userid", User.Current().UserID)).Rows.Count == 0)
                    throw new CustomException("No Access", "");

                // The UPDATE matches on filterid alone and relies on the ownership check above.
                DB.ExecuteNonQuery("UPDATE htblcustomticketfilters SET title = @p1 WHERE filterid = @p2", DB.NewDBParameter("@p1", newname), DB.NewDBParameter("@p2", id));

                
                result.Emsg = newname;
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
            }

            page.Response.Write(result.GetJson());
        }

        #endregion

        #region CC Clients

        /// <summary>
        /// Removes several clients from a ticket's CC relation, with one delete and one
        /// CCClientRemoved history entry per id, then calls GetTicketCCusers once.
        /// </summary>
        private static void RemoveCCClient()
        {
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                int tid = int.Parse(context.Request["tid"]);
                
                // Empty entries are dropped, so "3,,7," gives [3, 7]. The list is built before the
                // loop, so a non-numeric entry throws before any delete.
                var users = context.Request["clients"].Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                foreach (var uid in users)
                {
                    DB.ExecuteNonQuery("DELETE FROM htblticketuserrelation WHERE ticketid = @p1 AND userid = @p2", DB.NewDBParameter("@p1", tid), DB.NewDBParameter("@p2", uid));

                    var histitems = new Dictionary<HistoryItem, object>
                                        { 
                                            {HistoryItem.UserID2, uid},
                                            {HistoryItem.Status, 1}
                                        };
                    HistoryController.InsertHistory(LS.Enums.HistoryType.CCClientRemoved, tid, histitems);
                }

                GetTicketCCusers(tid, true);
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
            }

            page.Response.Write(result.GetJson());
        }

        #endregion

        #region Outside actions

        /// <summary>
        /// Adds the client ids in cctoadd as CC on a ticket and returns the number of ids in Emsg.
        /// It does not look for existing relations, so every listed id gets an insert and a history
        /// entry.
        /// </summary>
        private static void AddFromOutside()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            Exclude.JsReturnObject output = new Exclude.JsReturnObject();
            try
            {
            int tickId = int.Parse(context.Request["id"]);
                // HttpResponse.End stops the request here, so no ids are added for a ticket the
                // user cannot access.
                if (!TicketController.HasTicketAccess(tickId))
			{
                    page.Response.End();
			}
			
            //Add CC Users Outside Actions
            var ccList = context.Request["cctoadd"].Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)
                .Select(int.Parse).ToList();
            foreach (var ccuser in ccList)
            {                
                    DB.ExecuteNonQuery("INSERT htblticketuserrelation (userid, ticketid, [type]) VALUES (@p2,@p1,1)",
                                    DB.NewDBParameter("@p1", tickId),
                                    DB.NewDBParameter("@p2", ccuser));
                    var histitems = new Dictionary<HistoryItem, object>
                                        { 
                                            { HistoryItem.UserID2, ccuser},
                                            { HistoryItem.Status, 1}
                                        };
                HistoryController.InsertHistory(HistoryType.CCClientAdded, tickId, histitems);
            }
            // Counts the parsed ids, including repeats, not the rows actually inserted.
            output.Emsg = ccList.Count.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                output.Error = true;
                output.Emsg = ex.Message;
            }
            page.Response.Write(output.GetJson());
        }

        #endregion

        #region Emails

        /// <summary>
        /// Resets the status of a note's history entries from 2 to 0 for the four typeid values
        /// listed in both queries.
        /// </summary>
        private static void TryResendingMail()
        {
            Exclude.JsReturnObject result = new Exclude.JsReturnObject();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                int nid = int.Parse(context.Request["nid"]);
                // Only the first matching row's status is compared with "2". If it matches, the
                // UPDATE sets every matching row to 0, whatever its own status.
                if (DB.ExecuteScalar(@"SELECT TOP 1 status FROM htblhistory WHERE noteid = @p1 AND (typeid = 11 OR typeid = 30 OR typeid = 13 OR typeid = 12)", DB.NewDBParameter("@p1", nid)).ToString() == "2")
                {
                    DB.ExecuteNonQuery("UPDATE htblhistory SET status = 0 WHERE noteid = @p1 AND (typeid = 11 OR typeid = 30 OR typeid = 13 OR typeid = 12)", DB.NewDBParameter("@p1", nid));
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                result.Error = true;
                result.Emsg = ex.Message;
            }
            page.Response.Write(result.GetJson());
        }

        #endregion
    }
}
