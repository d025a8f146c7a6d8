/*
 * Serves helpdesk AJAX actions: the asset picker list, changing a ticket's user, adding and
 * removing ticket assets, changing ticket state, removing a scheduled task, and downloading a note
 * attachment. Every action reads its inputs from the current request's query or form values and
 * checks access through TicketController before it changes anything. All but the download collect
 * their result in a JsReturnObject, which is written as JSON to the current Page's response. On
 * failure they set Error and put the exception message in Emsg, writing to the error log only for
 * exceptions that are not exactly CustomException. Changes are logged through HistoryController,
 * and some actions then call GetTicketMozaiek or GetTicketAssets of the same class for the ticket
 * they touched. Getattachement streams the file itself and answers any failure with an empty 404.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using LS.Enums;
using LS.WS.Exclude;
using System.Web.Script.Serialization;
using LS.Controllers;
using LS.Models;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Builds one page of assets for the asset picker. Setup flags and whether the current user
        /// is an agent pick one of three queries. Each branch runs the same filter twice: once for
        /// the page of rows and once for a total count, which is returned in Emsg rather than an
        /// error text.
        /// </summary>
        static void Getassets()
        {
            JsReturnObject jssrel = new JsReturnObject();
            HttpContext ctx = HttpContext.Current;

            try
            {
                // The ticket id is used only in the agent branch, to leave out assets already
                // linked to that ticket; the other branches ignore it.
                int ticketid = int.Parse(ctx.Request["tid"]);
                // Wraps the term in % so LIKE matches it anywhere in the text. If "s" is absent,
                // concatenating null gives "%%", which matches every non-null value.
                string search = "%" + ctx.Request["s"] + "%";
                Int32 length = int.Parse(ctx.Request["length"]);
                // Page numbers start at 1, so the row offset is (page - 1) * length. For example,
                // page 3 with length 25 gives 75 - 25 = 50, and page 1 gives 0.
                Int32 start = int.Parse(ctx.Request["page"]) * length - length;

                DataTable dt;
                /*Display same client assets on userassets*/
                bool selectUnrelated;
                // Reads the first row of the setup table held in Application state. If the value
                // does not parse as a boolean, TryParse leaves the flag false.
                bool.TryParse(((DataTable)ctx.Application["hdsetup"])
                    .Rows[0]["selectunrelated"].ToString(), out selectUnrelated);            

                String assetwhere;

                // Agents, or every user when selectunrelated is on, get the searchable list of all
                // assets. Other users only see assets tied to their own domain and user name
                // through relation types listed in htblshownclientrelations.
                if (!(User.Current().IsAgent() || selectUnrelated))
                {
                    // This flag only matters for non-agents. It chooses between the user's own
                    // assets and their own assets plus the assets sharing a parent with them.
                    bool selectSameLocation;
                    bool.TryParse(((DataTable)ctx.Application["hdsetup"])
                        .Rows[0]["selectsamelocation"].ToString(), out selectSameLocation);
                    if (!selectSameLocation)
                    {
                        // Holds the shared FROM and WHERE part, so the page query and the count
                        // query apply exactly the same filter.
                        assetwhere = @"FROM tblAssetUserRelations INNER JOIN tblAssets ON tblAssetUserRelations.AssetID = tblAssets.AssetID
                                                INNER JOIN TsysAssetTypes ON TsysAssetTypes.AssetType = tblAssets.AssetType
                                                WHERE (tblAssetUserRelations.Userdomain = @p1) AND (tblAssetUserRelations.Username = @p2) 
                                                AND (tblAssetUserRelations.Type IN (SELECT RelationTypeID FROM htblshownclientrelations))";

                        // Both parameters come from the current user, so the search term and
                        // ticket id play no part here.
                        dt = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Assettype, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon " + assetwhere,
                                                            start, length, true,
                                                            DB.NewDBParameter("@p1", User.Current().UserDomain),
                                                            DB.NewDBParameter("@p2", User.Current().UserName));
                        
                        // On success Emsg carries the total number of matching rows, not the
                        // number on this page.
                        jssrel.Emsg = ((int)DB.ExecuteScalar("SELECT count(tblAssets.AssetID) " + assetwhere, true,
                                                            DB.NewDBParameter("@p1", User.Current().UserDomain),
                                                            DB.NewDBParameter("@p2", User.Current().UserName))).ToString();

                    }
                    else
                    {
                        // A derived table with two parts joined by UNION. The first part holds
                        // assets linked as children, through relations of Type 14, to the same
                        // parents as the user's own assets, leaving out the user's own assets. The
                        // second part holds the user's own assets, with IPAddress blanked and
                        // Assettype set to 0. Wrapping the union as derivedtbl_1 lets the outer
                        // ORDER BY and count apply to the combined set.
                        assetwhere = @"(SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.IPAddress, 
                                        tblAssets.Assettype, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM tblAssets 
                                                        INNER JOIN tblAssetRelations ON tblAssetRelations.ChildAssetID = tblAssets.AssetID
                                                        INNER JOIN TsysAssetTypes ON TsysAssetTypes.AssetType = tblAssets.AssetType
                                                        WHERE      (tblAssetRelations.ParentAssetID IN
                                                                                  (SELECT     ParentAssetID
                                                                                    FROM          tblAssetRelations AS tblAssetRelations_1
                                                                                    WHERE      (Type = 14) AND (ChildAssetID IN
                                                                                                               (SELECT     tblAssets_1.AssetID
                                                                                                                 FROM          tblAssetUserRelations INNER JOIN
                                                                                                                                        tblAssets AS tblAssets_1 ON tblAssetUserRelations.AssetID = tblAssets_1.AssetID
                                                                                                                 WHERE      (tblAssetUserRelations.Userdomain = @p1) AND (tblAssetUserRelations.Username = @p2) AND 
                                                                                                                                        (tblAssetUserRelations.Type IN
                                                                                                                                            (SELECT     RelationTypeID
                                                                                                                                              FROM          htblshownclientrelations)))))) AND (tblAssets.AssetID NOT IN
                                                                                  (SELECT     tblAssets_2.AssetID
                                                                                    FROM          tblAssetUserRelations AS tblAssetUserRelations_1 INNER JOIN
                                                                                                           tblAssets AS tblAssets_2 ON tblAssetUserRelations_1.AssetID = tblAssets_2.AssetID
                                                                                    WHERE      (tblAssetUserRelations_1.Userdomain = @p1) AND (tblAssetUserRelations_1.Username = @p2) AND 
                                                                                                           (tblAssetUserRelations_1.Type IN
                                                                                                               (SELECT     RelationTypeID
                                                                                                                 FROM          htblshownclientrelations AS htblshownclientrelations_1))))
                                                       UNION
                                                       SELECT TOP 1000000    tblAssets_3.AssetID, tblAssets_3.Domain, '' AS IPAddress, 0 AS Assettype, tblAssets_3.AssetName, TsysAssetTypes_2.AssetTypeIcon10 AS icon FROM tblAssetUserRelations AS tblAssetUserRelations_2 
                                                        INNER JOIN tblAssets AS tblAssets_3 ON tblAssetUserRelations_2.AssetID = tblAssets_3.AssetID
                                                        INNER JOIN TsysAssetTypes AS TsysAssetTypes_2  ON TsysAssetTypes_2.AssetType = tblAssets_3.AssetType
                                                       WHERE     (tblAssetUserRelations_2.Userdomain = @p1) AND (tblAssetUserRelations_2.Username = @p2) AND (tblAssetUserRelations_2.Type IN
                                                                                 (SELECT     RelationTypeID
                                                                                   FROM          htblshownclientrelations AS htblshownclientrelations_2))) AS derivedtbl_1";

                        // Ordering by AssetName is applied to the whole union before paging, so
                        // pages stay in a stable name order across both parts.
                        dt = DB.ExecuteDataset(@"SELECT AssetID, Domain, IPAddress, Assettype, AssetName, icon FROM " + assetwhere + " ORDER BY AssetName",
                                                            start, length, true,
                                                            DB.NewDBParameter("@p1", User.Current().UserDomain),
                                                            DB.NewDBParameter("@p2", User.Current().UserName));

                        // Counts every row of the same derived table, giving the total for paging.
                        jssrel.Emsg = ((int)DB.ExecuteScalar("SELECT count(AssetID) FROM " + assetwhere, true,
                                                            DB.NewDBParameter("@p1", User.Current().UserDomain),
                                                            DB.NewDBParameter("@p2", User.Current().UserName))).ToString();

                    }
                }
                else
                {
                    // Only this branch applies the search term, matching it against Domain or
                    // AssetName. Unlike the other branches, the icon column keeps its name
                    // AssetTypeIcon10 instead of the alias icon.
                    dt = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.Domain, tblAssets.IPAddress, 
                                        tblAssets.Assettype, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10
                                        FROM         tblAssets INNER JOIN
                                                              tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType 
                                        WHERE AssetID NOT IN (SELECT AssetID FROM htblticketasset WHERE ticketid=@tid) AND (Domain LIKE @search OR AssetName LIKE @search) ORDER BY tblAssets.AssetName ASC",
                                            start, length, true,
                                            DB.NewDBParameter("@tid", ticketid),
                                            DB.NewDBParameter("@search", search));

                    // Uses the same exclusion and search as the page query, so the count matches
                    // the paged rows.
                    jssrel.Emsg = ((int)DB.ExecuteScalar(@"SELECT count(AssetID) FROM tblAssets WHERE AssetID NOT IN (SELECT AssetID FROM htblticketasset WHERE ticketid=@tid) AND (Domain LIKE @search OR AssetName LIKE @search)",
                                           true,
                                            DB.NewDBParameter("@tid", ticketid),
                                            DB.NewDBParameter("@search", search))).ToString();
                }

                // Turns each row into a string array indexed by column ordinal, so the client gets
                // values in SELECT column order.
                foreach (DataRow r in dt.Rows)
                {
                    string[] values = new string[dt.Columns.Count];

                    foreach (DataColumn c in dt.Columns)
                    {
                        // HTML-encodes every value, so text such as an asset name holding "<"
                        // reaches the client as "&lt;".
                        values[c.Ordinal] = HttpUtility.HtmlEncode(r[c.Ordinal].ToString());
                    }

                    jssrel.AddedRows.Add(values);

                }


            }
            catch (Exception ex)
            {
                // This compares exact types, so an exception derived from CustomException would
                // still be logged.
                if (ex.GetType() != typeof(Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }

                // On failure, Emsg is replaced by the exception message, so the client must check
                // Error before reading Emsg as a count.
                jssrel.Error = true;
                jssrel.Emsg = ex.Message;
            }

            // The cast runs outside the try, so a handler that is not a Page throws here instead
            // of producing an error reply.
            Page pasha = ((Page)HttpContext.Current.Handler);
            pasha.Response.Write(jssrel.GetJson());
        }

        /// <summary>
        /// Sets the ticket's requesting user (fromuserid) to the "uid" value, then rebuilds the
        /// ticket view.
        /// </summary>
        static void Changeuser()
        {

            JsReturnObject json = new JsReturnObject();
            Int32 tid;
            HttpContext ctx = HttpContext.Current;

            try
            {
                tid = int.Parse(ctx.Request["tid"]);
                string userid = ctx.Request["uid"];

                // Callers without agent access get their response ended, with no JSON body.
                if (TicketController.GetTicketAccess(tid, null, null) != TicketAccessType.AgentAccess) HttpContext.Current.Response.End();
                // Edit rights are checked separately from access. Missing rights produce a
                // CustomException, which is reported to the client but not logged.
                if (!TicketController.HasEditRights(tid))
                    throw new Exceptions.CustomException("You have no edit rights to ticket: #" + tid, "");

                // Log History
                var historyVal = new Dictionary<HistoryItem, object> { { HistoryItem.Status, 1 },
                                                                                { HistoryItem.UserID3, userid }
                                                                              };
                // The history entry is written before the update and stores the new user id under
                // UserID3 with Status 1.
                HistoryController.InsertHistory(HistoryType.TicketuserAltered, tid, historyVal);

                // Change ticket user
                DB.ExecuteNonQuery("UPDATE htblticket SET fromuserid=@userid WHERE ticketid=@tid",
                    DB.NewDBParameter("@tid", tid),
                    DB.NewDBParameter("@userid", userid));

                // Reload the ticket mosaiek
                GetTicketMozaiek(tid, true, false);

            }
            catch (Exception ex)
            {
                json.Error = true;
                json.Emsg = ex.Message;

                if (ex.GetType() != typeof(Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
            }


            Page pasha = ((Page)HttpContext.Current.Handler);
            pasha.Response.Write(json.GetJson());
        }


        /// <summary>
        /// Removes one asset link from a ticket, records the removal and refreshes the ticket's
        /// asset list.
        /// </summary>
        static void Dellasset()
        {
            int tid;
            HttpContext ctx = HttpContext.Current;
            JsReturnObject json = new JsReturnObject();
            try
            {
                tid = int.Parse(ctx.Request["tid"]);
                int assetid = int.Parse(ctx.Request["assetid"]);

                // Only agent access is checked here; edit rights are not checked in this method.
                if (TicketController.GetTicketAccess(tid, null, null) != TicketAccessType.AgentAccess) HttpContext.Current.Response.End();

                // If the link does not exist, no rows are deleted, but the history entry below is
                // still written.
                DB.ExecuteNonQuery("DELETE FROM htblticketasset WHERE ticketid=@tid AND assetid=@assetid",
                    DB.NewDBParameter("@assetid", assetid),
                    DB.NewDBParameter("@tid", tid));

                var historyVal = new Dictionary<HistoryItem, object> { { HistoryItem.AssetID, assetid },
                                                                            { HistoryItem.Status, 1 }
                                                                            };
                HistoryController.InsertHistory(HistoryType.AssetRemoved, tid, historyVal);
                GetTicketAssets(tid,true);


            }
            catch (Exception ex)
            {
                json.Error = true;
                json.Emsg = ex.Message;
                if (ex.GetType() != typeof(Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
            }

            Page pasha = ((Page)HttpContext.Current.Handler);
            pasha.Response.Write(json.GetJson());
        }

        /// <summary>
        /// Links each listed asset to each listed ticket, skipping pairs that are already linked.
        /// It returns one row per new link.
        /// </summary>
        static void Addasset()
        {
            JsReturnObject json = new JsReturnObject();
            HttpContext ctx = HttpContext.Current;
            
            try
            {

                var jsonserial = new JavaScriptSerializer();
                // Asset ids arrive as a JSON array of strings in the "agentid" parameter.
                IList<string> assets = jsonserial.Deserialize<List<string>>(ctx.Request["agentid"]);
                // Ticket ids are the keys of a JSON object whose parameter name is the translated
                // word "Add" with its first letter capitalized. The values of that object are
                // never read.
                Dictionary<string, string> tttid = jsonserial.Deserialize<Dictionary<string, string>>(ctx.Request[Strings.UCaseFirst(Translator.Do("Add", Translator.TranslationEncoding.None))]);

                DataTable dt;

                Int32 tid;
                StringBuilder tids = new StringBuilder();
                Boolean hasEditRights = true;

                // This first pass checks edit rights on every ticket before anything is inserted,
                // so one ticket without rights rejects the whole batch. Tickets 5 and 9 failing,
                // for example, give "You have no edit rights to ticket: #5, #9" once the trailing
                // ", " is trimmed.
                foreach (KeyValuePair<string, string> ticket in tttid)
                {
                    tid = Int32.Parse(ticket.Key);
                    if (!TicketController.HasEditRights(tid))
                    {
                        tids.Append("#" + tid + ", ");
                        hasEditRights = false;
                    }
                }

                if (!hasEditRights)
                    throw new Exceptions.CustomException("You have no edit rights to ticket: " + tids.ToString().TrimEnd(new char[] { ',', ' ' }), "");

                foreach (KeyValuePair<string, string> ticket in tttid)
                {
                    // Access is checked per ticket during the insert pass. Because of this,
                    // tickets handled earlier in the loop may already have been changed when the
                    // response is ended.
                    if (TicketController.GetTicketAccess(int.Parse(ticket.Key), null, null) != TicketAccessType.AgentAccess) ctx.Response.End();

                    foreach (string assetid in assets)
                    {
                        // Inserts only when the pair is not already present, so repeating a
                        // request adds no duplicate links or history entries.
                        if (DB.ExecuteDataset("SELECT ticketid FROM htblticketasset WHERE ticketid = @tid AND assetid = @assetid",
                                            DB.NewDBParameter("@assetid", assetid),
                                            DB.NewDBParameter("@tid", ticket.Key)).Rows.Count == 0)
                        {
                            DB.ExecuteNonQuery("INSERT INTO htblticketasset(ticketid,assetid) VALUES(@tid,@assetid)",
                                                DB.NewDBParameter("@assetid", assetid),
                                                DB.NewDBParameter("@tid", ticket.Key));

                            // Of this wide asset row, only AssetName and AssetTypeIcon10 are used
                            // below. An asset id with no row here makes Rows[0] throw after the
                            // link has been inserted.
                            dt = DB.ExecuteDataset(@"SELECT tblAssets.AssetUnique, tblAssets.Domain, tblAssets.Username, tblAssets.Userdomain, tblAssets.FQDN, tblAssets.IPAddress, tblAssets.IPNumeric, tblAssets.SiteID, tblAssets.Scanserver, tblAssets.OScode, tblAssets.SP, tblAssets.Description, tblAssets.Descriptionlock, tblAssets.Assettype, tblAssets.AssetTypeLock, tblAssets.AssetName, tblAssets.AssetNameLock, tblAssets.Mac, tblAssets.Firstseen, tblAssets.Lastseen, tblAssets.Lasttried, tblAssets.Lasttriggered, tblAssets.LastScheduled, tblAssets.LastActiveScan, tblAssets.LastIPScan, tblAssets.LastBriviVel, tblAssets.LastSaved, tblAssets.Uptime, tblAssets.Memory, tblAssets.NrProcessors, tblAssets.Processor, tblAssets.ServiceVersion, tblAssets.BriviVelVersion, tblAssets.lastWorkgroupScan, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16, tsysAssetTypes.AssetTypeIcon10, tsysAssetTypes.AssetTypeIcon48 FROM         tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE assetID=@assetid",
                                                DB.NewDBParameter("@assetid", assetid));
                            // Each new link adds [asset id, name, icon]. Adding the same asset to
                            // two tickets therefore returns it twice.
                            json.AddedRows.Add(new String[] { assetid,
                                                        dt.Rows[0]["AssetName"].ToString(),
                                                        dt.Rows[0]["AssetTypeIcon10"].ToString() });

                            var historyVal = new Dictionary<HistoryItem, object> { { HistoryItem.AssetID, assetid },
                                                                            { HistoryItem.Status, 1 }
                                                                        };
                            HistoryController.InsertHistory(HistoryType.AssetAdded, int.Parse(ticket.Key), historyVal);
                        }
                    }
                    // Refreshes the asset list of each ticket after its assets are processed,
                    // whether or not any were added.
                    GetTicketAssets(int.Parse(ticket.Key),true);
                }
            }
            catch (Exception ex)
            {
                json.Error = true;
                json.Emsg = ex.Message;
                if (ex.GetType() != typeof(Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
            }

            Page pasha = ((Page)HttpContext.Current.Handler);
            pasha.Response.Write(json.GetJson());

        }

        /// <summary>
        /// Sets a ticket's state after a general access check. When an agent sets state 1, the
        /// ticket is also taken by that agent if it has no agent yet, and its notification checks
        /// are cleared.
        /// </summary>
        static void Ticketstate()
        {
            int tid;
            JsReturnObject json = new JsReturnObject();
            HttpContext ctx = HttpContext.Current;
            
            try
            {
                tid = int.Parse(ctx.Request["tid"]);
                int state = int.Parse(ctx.Request["state"]);

                if (!TicketController.HasTicketAccess(tid))
                    throw new Exceptions.CustomException("No Access", "");

                if (state == 1 && User.Current().IsAgent())
                {
                    DataTable dt = DB.ExecuteDataset("SELECT agentid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", tid));
                    // An agentid that is DBNull (which becomes "" through ToString) or "0" means
                    // no agent is assigned. Rows[0] assumes the ticket row exists.
                    if (dt.Rows[0]["agentid"].ToString() == "" || dt.Rows[0]["agentid"].ToString() == "0")
                    {
                        var historyVal = new Dictionary<HistoryItem, object> { { HistoryItem.AgentID2, User.Current().AgentID } };
                        HistoryController.InsertHistory(HistoryType.AgentAssigned, tid, historyVal);


                        DB.ExecuteNonQuery("UPDATE htblticket SET agentid = @p1 WHERE ticketid=@p2",
                        DB.NewDBParameter("@p1", User.Current().AgentID),
                        DB.NewDBParameter("@p2", tid));
                    }

                    // Removes the checked marks for every history entry of this ticket, across all
                    // users.
                    DB.ExecuteNonQuery("DELETE FROM htblnotificationschecked WHERE histid IN (SELECT histid FROM htblhistory WHERE ticketid = @tid)",
                                        DB.NewDBParameter("@tid", tid));
                }

                // The history entry is written before the state update and records the new state
                // id.
                var historyValState = new Dictionary<HistoryItem, object> { { HistoryItem.TicketStateID, state } };
                HistoryController.InsertHistory(HistoryType.StatusChanged, tid, historyValState);

                DB.ExecuteDataset("UPDATE htblticket SET ticketstateid=@stateid WHERE ticketid=@tid",
                DB.NewDBParameter("@tid", tid),
                DB.NewDBParameter("@stateid", state));

                // Clears this user's cached notifications for the ticket. The second argument
                // passed is HistoryType.None.
                User.Current().Cache.RemoveNotificationByTicketid(tid, HistoryType.None);

            }
            catch (Exception ex)
            {
                json.Error = true;
                json.Emsg = ex.Message;

                if (ex.GetType() != typeof(Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
            }

            Page pasha = ((Page)HttpContext.Current.Handler);
            pasha.Response.Write(json.GetJson());

        }


        /// <summary>
        /// Deletes a scheduled task and records the deletion on the cached event, on the ticket's
        /// history and as dismissed for the current agent. It returns the schedule id in
        /// ReturnValues["ID"].
        /// </summary>
        static void Removetask()
        {
            Int32 schedid;

            JsReturnObject json = new JsReturnObject();

            Page pasha = ((Page)HttpContext.Current.Handler);
            HttpContext ctx = HttpContext.Current;
            
            try
            {
                schedid = Int32.Parse(ctx.Request["schedid"]);
                // The cached event is taken before deletion, so the Deleted info can be appended
                // to it afterwards.
                Event evnt = EventController.GetCachedEvent(schedid);

                // Get data for history
                DataTable dtsc = DB.ExecuteDataset(@"SELECT ticketid, title FROM htblschedule WHERE scheduleid=@schedid",
                                            DB.NewDBParameter("@schedid", schedid));
                // The title and ticketid were read just above, before this delete, because the
                // history entry needs them once the row is gone.
                EventController.DeleteEvent(schedid);

                EventInfo eventInfo = EventReminderController.InsertEventInfo(EventInfoType.Deleted, schedid, User.Current().UserID, null);
                // The new Deleted info is appended to the cached event's EventInfo list.
                evnt.EventInfo.Add(eventInfo);


                // Rows[0] requires the schedule row to have existed. A missing id throws, and the
                // client gets an error reply.
                var historyVal = new Dictionary<HistoryItem, object> { { HistoryItem.Action, dtsc.Rows[0]["title"] },
                                                                            { HistoryItem.Status, 1 },
                                                                            { HistoryItem.ScheduleID, schedid }
                                                                            };
                // A ticketid that is DBNull, or that is not an int, gives 0, so tasks without a
                // ticket are logged against ticket 0.
                HistoryController.InsertHistory(HistoryType.TaskRemoved, dtsc.Rows[0]["ticketid"] as int? ?? 0, historyVal);

                EventController.DeleteEvent(schedid);
                // Dismisses the reminder info for this schedule for the current agent.
                EventReminderController.DismissEventInfo(schedid, User.Current().AgentID);

                json.ReturnValues = new Dictionary<string, object>();
                json.ReturnValues.Add("ID", schedid);

            }
            catch (Exception ex)
            {
                json.Error = true;
                json.Emsg = ex.Message;

                if (ex.GetType() != typeof(Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
            }

            pasha.Response.Write(json.GetJson());
        }


        /// <summary>
        /// Streams a stored helpdesk file as a download. When "nid" names a note, the file name and
        /// ticket are looked up from that note's attachment record. The file must pass the ticket
        /// access check and resolve inside the helpdesk files folder. Any failure becomes an empty
        /// 404.
        /// </summary>
        static void Getattachement()
        {
            HttpContext ctx = HttpContext.Current;
            try
            {
                // A missing "fileuid" makes Trim throw, which the catch turns into a 404.
                string fileuid = ctx.Request["fileuid"].Trim();
                // Without a note id, the download name is the stored file's uid.
                string filename = fileuid;
                Int32 ticketid = 0;

                Int32 nid;
                // The note id, file uid and ticket id are only looked up when "nid" parses as an
                // integer. Otherwise ticketid stays 0 for the access check below.
                if (Int32.TryParse(ctx.Request["nid"], out nid))
                {
                    // If no attachment matches, ExecuteScalar returning null makes ToString throw,
                    // which ends in a 404.
                    filename = DB.ExecuteScalar(@"SELECT TOP 1 htblattachements.filename FROM htblfiles INNER JOIN
                                            htblattachements ON htblfiles.fileid = htblattachements.fileid
                                            WHERE (htblfiles.uid = @p2) AND (htblattachements.noteid = @p1)", true,
                            DB.NewDBParameter("@p1", nid),
                            DB.NewDBParameter("@p2", fileuid)).ToString();

                    // Finds the ticket that owns the note holding this file, so access can be
                    // checked on that ticket.
                    ticketid = int.Parse(DB.ExecuteScalar(@"select DISTINCT(ticket.ticketid) from htblattachements as attachm 
                                                inner join htblnotes as notes on attachm.noteid = notes.noteid 
                                                INNER JOIN htblticket as ticket on ticket.ticketid = notes.ticketid
                                                INNER JOIN htblfiles ON htblfiles.fileid = attachm.fileid
                                                WHERE (htblfiles.uid = @p2) AND (attachm.noteid = @p1)", true,
                            DB.NewDBParameter("@p1", nid),
                            DB.NewDBParameter("@p2", fileuid)).ToString());

                }

                // Access denial is also caught below and turned into a plain 404, so callers
                // cannot tell it apart from a missing file.
                if (!TicketController.HasTicketAccess(ticketid))
                    throw new Exceptions.CustomException("No Access", "");

                // Normalizes the folder to end in exactly one backslash before the uid is
                // appended.
                string basefolder = FolderMethods.GetPath(LSFolder.HelpdeskFiles).TrimEnd(new char[] { '\\' }) + "\\";
                string physfile = basefolder + fileuid;
                // Both paths are resolved to full form, and the file must start with the base
                // folder, compared case-insensitively. A uid such as "..\other.txt" that resolves
                // outside the folder is rejected as not found.
                string basefull = Path.GetFullPath(basefolder);
                if (!basefull.EndsWith("\\")) basefull += "\\";
                if (!Path.GetFullPath(physfile).StartsWith(basefull, StringComparison.OrdinalIgnoreCase))
                    throw new Exceptions.CustomException("file not found on fileserver...", "");
                if (!File.Exists(physfile)) throw new Exceptions.CustomException("file not found on fileserver...", "");

                // Drops anything already buffered, so only the file bytes are sent.
                ctx.Response.Clear();

                // Lets browsers and proxies cache the download for 24 hours.
                ctx.Response.Cache.SetCacheability(HttpCacheability.Public);
                ctx.Response.Cache.SetMaxAge(new TimeSpan(24, 0, 0));
                // Browser types whose upper-cased text contains "INTERNETEXPLORER" or "IE" get a
                // percent-encoded filename. For example, "a b.txt" becomes "a%20b.txt". Other
                // browsers get the name as stored.
                if (ctx.Request.Browser.Type.ToUpper().Contains("INTERNETEXPLORER") || ctx.Request.Browser.Type.ToUpper().Contains("IE"))
                {
                    ctx.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Uri.EscapeDataString(filename) + "\"");
                }
                else
                {
                    ctx.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + filename + "\"");
                }
                ctx.Response.ContentType = "application/octet-stream";
                // TransmitFile writes the file to the response straight from disk.
                ctx.Response.TransmitFile(physfile);
                ctx.Response.Flush();
            }
            catch
            {
                // Any failure, including denied access, clears the response and ends it with
                // status 404 and no body.
                ctx.Response.Clear();
                ctx.Response.StatusCode = 404;
                ctx.Response.End();
            }
        }
    }
}
