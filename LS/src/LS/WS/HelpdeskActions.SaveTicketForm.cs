/*
 * Saves a posted helpdesk ticket edit form and writes a JSON result to the response. Savefrmticket
 * first reads the ticket's stored priority, state, type, agent and team as a snapshot. It then
 * merges request values with those stored values according to the current user's permissions. For
 * agents it updates the ticket, team, agent and subscriber rows; for every user it then saves
 * custom fields, SLA settings and state-change side effects, and each detected change is recorded
 * through HistoryController.InsertHistory. Changes that clear cached notifications set a shared
 * flag, which is returned with the status to show and acted on at the end; any exception becomes
 * an error flag and message in the same JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.SessionState;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.Security;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using LS.Enums;
using System.Data.SqlClient;
using System.Data.Common;
using System.Web.Caching;
using System.Net.Mail;
using log4net;
using System.Web.Mail;
using LS.Exceptions;
using LS.Controllers;
using LS.WS.Exclude;
using Microsoft.Win32;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Takes no parameters: every input is read from HttpContext.Current.Request, and the
        /// output is the JsReturnObject serialized to the current page's response after the
        /// try/catch, so success and failure both reach the caller as JSON.
        /// </summary>
        private static void Savefrmticket()
        {
            // The current handler is treated as a Page because its Response is what receives the
            // JSON at the end.
            Page curPage = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var result = new JsReturnObject();

            try
            {
                // "tid" is required; a missing or non-numeric value makes int.Parse throw, which
                // the catch turns into an error response before anything is written.
                var ticketid = int.Parse(context.Request["tid"]);
                // Snapshot taken before any update, so later comparisons against t detect what
                // this save changed. The inner join with htblticketteam means a ticket with no
                // team row returns no rows, and Rows[0] then throws into the catch.
                var t = DB.ExecuteDataset(@"SELECT htblticket.priority, htblticket.ticketstateid, htblticket.agentid, htblticket.tickettypeid, htblticket.deadline, htblticketteam.teamid 
                                                            FROM htblticket JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid=@p1", DB.NewDBParameter("@p1", ticketid)).Rows[0];
                // Set whenever a recorded change should drop the user's cached notifications for
                // this ticket; returned to the client and used just before the response is built.
                var deletenotification = false;


                // Each of these values falls back to the stored value when the field is not posted
                // or the user lacks the matching permission; e.g. priority=3 posted by a user
                // without AlterPriority keeps the stored priority.
                var priority = context.Request["priority"] != null && User.Current().IsInRole(Permission.AlterPriority) ? int.Parse(context.Request["priority"]) : (int)t["priority"];
                // The posted state is also ignored when sendingNote is "1" (the two-part test
                // reduces to sendingNote != "1"), so in that case state equals the stored state
                // and the state-change block near the end does nothing.
                var state = context.Request["state"] != null && User.Current().IsInRole(Permission.AlterStates) && (string.IsNullOrEmpty(context.Request["sendingNote"]) || context.Request["sendingNote"] != "1") ? int.Parse(context.Request["state"]) : (int)t["ticketstateid"];
                // Team has no permission check: any posted team id is used as is.
                var team = context.Request["team"] != null ? int.Parse(context.Request["team"]) : (int)t["teamid"];
                var type = context.Request["ttype"] != null && User.Current().IsInRole(Permission.AlterType) ? int.Parse(context.Request["ttype"]) : (int)t["tickettypeid"];
                // "agent" is required. Values of -2 or below leave the assignment alone, -1
                // unassigns, and values above 0 assign that agent; 0 changes nothing.
                var agent = int.Parse(context.Request["agent"]);
                // Entries have the form "agentid|type". The request value must be present when the
                // user holds AlterSubscribers, otherwise Split is called on null; without that
                // permission both arrays are empty. Empty entries are kept here and skipped in the
                // loop.
                var subscribers = !User.Current().IsInRole(Permission.AlterSubscribers) ? new string[0] : context.Request["editfrmsubscribers"].Split(new char[] { ',' });
                // Plain agent ids to drop, with empty entries removed by the split option.
                var subscribersToRemove = !User.Current().IsInRole(Permission.AlterSubscribers) ? new string[0] : context.Request["editfrmsubscribersremove"].Split(new String[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                int loggedInAgentID = User.Current().AgentID;
                // Ticket, team, agent and subscriber changes are applied only for an agent with a
                // nonzero AgentID; the custom-field and SLA sections after this block run for any
                // user.
                if (User.Current().IsAgent() && loggedInAgentID != 0)
                {
                    if (context.Request["recalculatesla"] == "on")
                    {
                        // The SLA recalculation needs the agent to have an htblagentteam row with
                        // webroleid 2 for the ticket's team. Otherwise the CustomException is
                        // thrown before the update below, so nothing from this request is saved.
                        if (User.Current().IsAgent() && DB.ExecuteDataset(@"SELECT htblagentteam.webroleid FROM htblagentteam INNER JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3",
                            DB.NewDBParameter("@p3", ticketid),
                            DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count == 0) { throw new CustomException("Teamleaders can only adjust the SLA of their own teams.", ""); }
                    }

                    // Priority, state and type are written in one statement even when unchanged,
                    // and websitechange is set to 1 on every save by an agent.
                    DB.ExecuteDataset("UPDATE htblticket SET priority=@priority,ticketstateid=@state, tickettypeid=@type, websitechange=1 WHERE ticketid=@tid",
                        DB.NewDBParameter("@tid", ticketid),
                        DB.NewDBParameter("@priority", priority),
                        DB.NewDBParameter("@state", state),
                        DB.NewDBParameter("@type", type));

                    // History entries are written only when the new value differs from the
                    // snapshot, so re-saving an unchanged form adds no priority or type history.
                    if ((int)t["priority"] != priority)
                    {
                        var ht = new Dictionary<HistoryItem, object>() { { HistoryItem.Status, 1 } };
                        HistoryController.InsertHistory(HistoryType.PriorityChanged, ticketid, ht);
                        deletenotification = true;
                    }

                    if ((int)t["tickettypeid"] != type)
                    {
                        var ht = new Dictionary<HistoryItem, object>()
                        {
                            { HistoryItem.Status, 0}
                        };
                        HistoryController.InsertHistory(HistoryType.TypeChanged, ticketid, ht);
                        deletenotification = true;
                    }

                    // The current team is read before writing, so the comparison below uses the
                    // pre-update value; the row is updated if one exists, otherwise inserted.
                    var prevteam = DB.ExecuteDataset("select teamid from htblticketteam WHERE ticketid=@tid", DB.NewDBParameter("@tid", ticketid));
                    if (prevteam.Rows.Count == 0)
                    {
                        DB.ExecuteDataset("INSERT INTO htblticketteam(teamid,ticketid) VALUES(@team,@tid)",
                            DB.NewDBParameter("@tid", ticketid),
                            DB.NewDBParameter("@team", team));
                    }
                    else
                    {
                        DB.ExecuteDataset("UPDATE htblticketteam SET teamid=@team WHERE ticketid=@tid",
                            DB.NewDBParameter("@tid", ticketid),
                            DB.NewDBParameter("@team", team));
                    }

                    // Compared as strings, so the database value and the parsed int match
                    // regardless of the column's boxed type.
                    if (prevteam.Rows.Count == 0 || prevteam.Rows[0][0].ToString() != team.ToString())
                    {
                        var ht = new Dictionary<HistoryItem, object>()
                        {
                            {HistoryItem.Status,0}
                        };
                        HistoryController.InsertHistory(HistoryType.TeamChanged, ticketid, ht);
                    }


                    if (context.Request["recalculatesla"] == "on")
                    {
                        // SetTicketsSLA receives a one-row dataset with the ticket, the
                        // requester's company and department, and the database's current time; the
                        // second argument is true only when "nowdate" is "on".
                        SetTicketsSLA(
                            DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority, htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department,
                                    GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid WHERE ticketid = @p1",
                            DB.NewDBParameter("@p1", ticketid)), (context.Request["nowdate"] == "on"));
                        // History is logged only when the recalculation left a non-empty slaname,
                        // and that name is read again as the history action text.
                        if (DB.ExecuteScalar("SELECT slaname FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid)).ToString() != "")
                        {
                            var h = new Dictionary<HistoryItem, object>()
                            {
                                { HistoryItem.Action, DB.ExecuteScalar("SELECT slaname FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid)).ToString()},
                                { HistoryItem.Status, 1 }
                            };
                            HistoryController.InsertHistory(HistoryType.TicketSLAchanged, ticketid, h);
                        }
                    }

                    // Runs before the "agent" handling below, which compares against the snapshot.
                    // Example: stored agent 5, unassign checked, agent=5 posted: agentid becomes
                    // NULL and the later comparison sees 5 == 5, so the ticket stays unassigned;
                    // with agent=7 it ends assigned to 7.
                    if (context.Request["unassignagent"] == "on")
                    {
                        var ht = new Dictionary<HistoryItem, object>() { { HistoryItem.Status, 1 } };
                        HistoryController.InsertHistory(HistoryType.Unassigned, ticketid, ht);
                        DB.ExecuteNonQuery("UPDATE htblticket SET agentid = NULL WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid));
                    }

                    if (agent > -2)
                    {
                        if (agent > 0)
                        {
                            // A NULL agentid from the database prints as an empty string, which is
                            // tested first so the int cast only runs on a real id.
                            if (t["agentid"].ToString() == "" || (int)t["agentid"] != int.Parse(context.Request["agent"]))
                            {
                                DB.ExecuteNonQuery("UPDATE htblticket SET agentid=@p1 WHERE ticketid=@p2", DB.NewDBParameter("@p1", agent), DB.NewDBParameter("@p2", ticketid));
                                // Both AgentID and AgentID2 carry the newly assigned agent.
                                var ht = new Dictionary<HistoryItem, object>() { { HistoryItem.AgentID, agent }, { HistoryItem.AgentID2, agent } };
                                HistoryController.InsertHistory(HistoryType.AgentAssigned, ticketid, ht);
                                deletenotification = true;
                            }
                        }
                        else if (agent == -1 && t["agentid"].ToString() != "")
                        {
                            // agentid is read from the database at this point rather than from the
                            // snapshot, so it reflects the NULL written by the unassign checkbox
                            // above if that ran.
                            var prevagent = DB.ExecuteDataset("SELECT htblticket.agentid FROM htblticket WHERE htblticket.ticketid = @p1", DB.NewDBParameter("@p1", ticketid));
                            var ht = new Dictionary<HistoryItem, object>() { { HistoryItem.Status, 1 }, { HistoryItem.AgentID2, prevagent.Rows[0]["agentid"] } };
                            HistoryController.InsertHistory(HistoryType.Unassigned, ticketid, ht);
                            DB.ExecuteNonQuery("UPDATE htblticket SET agentid = NULL WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid));
                        }
                    }

                    if (User.Current().IsInRole(Permission.AlterSubscribers))
                    {
                        var curSubscribers = DB.ExecuteDataset("SELECT * FROM htblticketsubscribers WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid));
                        // Collects every posted agent id, including entries of type "0", so those
                        // agents are protected from the removal pass below.
                        List<string> newSubscribers = new List<string>();

                        foreach (var subscriber in subscribers)
                        {
                            if (subscriber != "")
                            {
                                // The first part is the agent id and the second the subscription
                                // type; an entry with no '|' makes the [1] index throw, failing
                                // the whole save.
                                string sAgentID = subscriber.Split(new char[] { '|' })[0];
                                newSubscribers.Add(sAgentID);

                                string sType = subscriber.Split(new char[] { '|' })[1];


                                var inList = DB.ExecuteDataset("SELECT subscriberid, [type] FROM htblticketsubscribers WHERE agentid = @p1 AND ticketid = @p2",
                                    DB.NewDBParameter("@p1", sAgentID),
                                    DB.NewDBParameter("@p2", ticketid));
                                // An existing subscriber is updated only when the posted type is
                                // not "0" and differs from the stored one; type "0" never changes
                                // or deletes an existing row.
                                if (inList.Rows.Count > 0)
                                {
                                    if (sType != "0" && inList.Rows[0]["type"].ToString() != sType)
                                    {
                                        DB.ExecuteNonQuery("UPDATE htblticketsubscribers SET [type] = @p1 WHERE subscriberid = @p2",
                                            DB.NewDBParameter("@p1", sType),
                                            DB.NewDBParameter("@p2", inList.Rows[0]["subscriberid"]));

                                        var ht = new Dictionary<HistoryItem, object>() {
                                            { HistoryItem.AgentID, User.Current().AgentID },
                                            { HistoryItem.Type, sType },
                                            { HistoryItem.Status, 1 },
                                            { HistoryItem.AgentID2, sAgentID }
                                        };
                                        HistoryController.InsertHistory(HistoryType.Subscribertypealtered, ticketid, ht);
                                        deletenotification = true;
                                    }
                                }
                                else
                                {
                                    // A new subscriber row is inserted only for a type other than
                                    // "0", so type "0" entries neither insert nor alter anything.
                                    if (sType != "0")
                                    {
                                        DB.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)",
                                            DB.NewDBParameter("@p1", ticketid),
                                            DB.NewDBParameter("@p2", sAgentID),
                                            DB.NewDBParameter("@p3", sType));

                                        var ht = new Dictionary<HistoryItem, object> { 
                                            { HistoryItem.Type, sType }, 
                                            { HistoryItem.AgentID2, sAgentID } 
                                        };
                                        HistoryController.InsertHistory(HistoryType.SubscriberAdded, ticketid, ht);
                                        deletenotification = true;
                                    }
                                }
                            }

                        }

                        // Example: subscribers "4|1,9|0" and remove list "9,12": agent 9 is still
                        // in the posted list and is kept, agent 12 is deleted and logged.
                        foreach (var s in subscribersToRemove)
                        {
                            if (!newSubscribers.Contains(s))
                            {
                                DB.ExecuteDataset("DELETE FROM htblticketsubscribers WHERE agentid = @p1 AND ticketid = @p2", DB.NewDBParameter("@p1", s), DB.NewDBParameter("@p2", ticketid));
                                var ht = new Dictionary<HistoryItem, object>() { { HistoryItem.AgentID, User.Current().AgentID }, { HistoryItem.Status, 1 }, { HistoryItem.AgentID2, s } };
                                HistoryController.InsertHistory(HistoryType.Subscriberremoved, ticketid, ht);
                                deletenotification = true;
                            }
                        }

                    }
                }


                // "customfields" is required and holds the pipe-separated ids of the type-linked
                // fields on the form; empty entries are kept and skipped later.
                var fields = context.Request["customfields"].Split(new char[] { '|' });


                // Stored values for fields missing from the posted list are removed only when the
                // field is linked to the ticket's current type; values of fields not linked to
                // that type are left for the independent-field handling below.
                foreach (DataRow cfa in DB.ExecuteDataset(@"SELECT fieldid, data FROM htblticketcustomfield WHERE htblticketcustomfield.ticketid = @p1", DB.NewDBParameter("@p1", ticketid)).Rows)
                {
                    if (!fields.Contains(cfa["fieldid"].ToString()))
                    {
                        // The type is read after the update above, so a type changed in this save
                        // is the one checked.
                        var ticketTypes = DB.ExecuteDataset("SELECT tickettypeid FROM htblticket where ticketid = @p1", DB.NewDBParameter("@p1", ticketid));
                        if (DB.ExecuteDataset("SELECT * FROM htbltickettypecustomfield WHERE tickettypeid = @p1 AND fieldid = @p2", DB.NewDBParameter("@p1", ticketTypes.Rows[0]["tickettypeid"]), DB.NewDBParameter("@p2", cfa["fieldid"])).Rows.Count > 0)
                        {
                            DB.ExecuteNonQuery("DELETE FROM htblticketcustomfield where ticketid = @p1 and fieldid = @p2", DB.NewDBParameter("@p1", ticketid), DB.NewDBParameter("@p2", cfa["fieldid"]));
                            var ht = new Dictionary<HistoryItem, object>() {
                                { HistoryItem.Action, cfa["data"] },
                                { HistoryItem.Status, 1 },
                                { HistoryItem.FieldID, cfa["fieldid"]}
                            };
                            HistoryController.InsertHistory(HistoryType.CustomfieldRemoved, ticketid, ht);
                        }
                    }
                }

                foreach (string fieldid in fields)
                {
                    if (fieldid != "")
                    {
                        // Each field's value is posted as "c_" plus its id; an absent value counts
                        // as an empty string.
                        string cfdata = context.Request["c_" + fieldid] ?? "";

                        // The field definition must exist, otherwise Rows[0] throws and the save
                        // fails at this point.
                        DataRow cf = DB.ExecuteDataset("SELECT * FROM htblcustomfields WHERE fieldid = @fieldid", DB.NewDBParameter("@fieldid", fieldid)).Rows[0];
                        var olds = DB.ExecuteDataset(@"SELECT * FROM htblticketcustomfield
                                                WHERE htblticketcustomfield.ticketid = @p1 AND htblticketcustomfield.fieldid = @p2",
                            DB.NewDBParameter("@p1", ticketid),
                            DB.NewDBParameter("@p2", fieldid));

                        int fieldType = (int)cf["type"];
                        // Date and DateTime values are normalized through General.GetSaveDate
                        // (true for DateTime) and turned to text, which is what gets compared with
                        // the stored data below; other types are stored as posted.
                        switch (fieldType)
                        {
                            case (int)CustomFieldType.Date:
                                cfdata = General.GetSaveDate(cfdata, false).ToString();
                                break;
                            case (int)CustomFieldType.DateTime:
                                cfdata = General.GetSaveDate(cfdata, true).ToString();
                                break;

                        }

                        int ttypeid = (int)DB.ExecuteScalar("SELECT tickettypeid FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid));

                        // The id of the link between this field and the ticket's type; the
                        // null-coalescing turns a null result into DBNull.Value so it can be used
                        // as a parameter.
                        object ttypeFieldID = DB.ExecuteScalar(@"select htbltickettypecustomfield.tickettypecustomfieldid from htbltickettypecustomfield
			                            WHERE htbltickettypecustomfield.fieldid = @fieldid AND htbltickettypecustomfield.tickettypeid = @typeid",
                            DB.NewDBParameter("@fieldid", fieldid),
                            DB.NewDBParameter("@typeid", ttypeid)) ?? DBNull.Value;

                        // For an existing row: a changed non-empty value is updated and logged as
                        // altered; a change to empty deletes the row and logs removal; an
                        // unchanged value that is stored empty is deleted without history.
                        if (olds.Rows.Count != 0)
                        {
                            if (olds.Rows[0]["data"].ToString() != cfdata)
                            {
                                if (!string.IsNullOrEmpty(cfdata))
                                {
                                    DB.ExecuteNonQuery("UPDATE htblticketcustomfield SET data = @data WHERE ticketid = @p1 AND fieldid = @p2",
                                        DB.NewDBParameter("@p1", ticketid),
                                        DB.NewDBParameter("@p2", fieldid),
                                        DB.NewDBParameter("@data", cfdata)
                                    );
                                    var ht = new Dictionary<HistoryItem, object> {
                                        { HistoryItem.Action, olds.Rows[0]["data"] },
                                        { HistoryItem.Status, 1 },
                                        { HistoryItem.FieldID, fieldid },
                                        { HistoryItem.NewValue, cfdata }
                                    };
                                    HistoryController.InsertHistory(HistoryType.CustomfieldAltered, ticketid, ht);
                                }
                                else
                                {
                                    DB.ExecuteNonQuery("DELETE FROM htblticketcustomfield where ticketid = @p1 and fieldid = @p2",
                                    DB.NewDBParameter("@p1", ticketid),
                                    DB.NewDBParameter("@p2", fieldid)
                                    );
                                    var ht = new Dictionary<HistoryItem, object> {
                                        { HistoryItem.Action, olds.Rows[0]["data"] },
                                        { HistoryItem.Status, 1 },
                                        { HistoryItem.FieldID, fieldid }
                                    };
                                    HistoryController.InsertHistory(HistoryType.CustomfieldRemoved, ticketid, ht);
                                }
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(olds.Rows[0]["data"].ToString()))
                                {
                                    DB.ExecuteNonQuery("DELETE FROM htblticketcustomfield where ticketid = @p1 and fieldid = @p2",
                                        DB.NewDBParameter("@p1", ticketid),
                                        DB.NewDBParameter("@p2", fieldid)
                                    );
                                }
                            }

                            // Points the stored row at the current type's link when it has none or
                            // a different one, e.g. after the ticket type changed in this save.
                            if (ttypeFieldID != null && (olds.Rows[0]["tickettypefieldid"] == DBNull.Value || (int)olds.Rows[0]["tickettypefieldid"] != (int)ttypeFieldID))
                            {
                                DB.ExecuteNonQuery(@"UPDATE htblticketcustomfield SET tickettypefieldid = @tickettypefieldid WHERE ticketid = @p1 AND fieldid = @p2",
                                    DB.NewDBParameter("@p1", ticketid),
                                    DB.NewDBParameter("@p2", fieldid),
                                    DB.NewDBParameter("@tickettypefieldid", ttypeFieldID)
                                );
                            }
                        }
                        else
                        {
                            // A row is created only for a value that is not empty or whitespace,
                            // so an empty posted field leaves no row behind; the update branch
                            // above tests only for empty, not whitespace.
                            if (!string.IsNullOrWhiteSpace(cfdata))
                            {
                                DB.ExecuteNonQuery(@"INSERT INTO htblticketcustomfield(fieldid,ticketid,data,tickettypefieldid) VALUES(@fieldid,@tid,@data,@tickettypefieldid)",
                            DB.NewDBParameter("@tid", ticketid),
                            DB.NewDBParameter("@fieldid", fieldid),
                            DB.NewDBParameter("@data", cfdata),
                            DB.NewDBParameter("@tickettypefieldid", ttypeFieldID));
                                var ht = new Dictionary<HistoryItem, object> {
                            { HistoryItem.Status, 1 },
                            { HistoryItem.FieldID, fieldid},
                            { HistoryItem.NewValue, cfdata }
                        };
                                HistoryController.InsertHistory(HistoryType.CustomfieldAdded, ticketid, ht);
                            }
                        }
                    }
                }

                // Both request values are required. Independent fields are not tied to the ticket
                // type; any id also listed in deletedCustomFields is skipped here and deleted in
                // the loop after.
                var cfindependant = context.Request["customfieldsIndependant"].Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                var removedFields = context.Request["deletedCustomFields"].Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string fieldid in cfindependant)
                {
                    if (!removedFields.Contains(fieldid))
                    {
                        string cfdata = context.Request["c_" + fieldid] ?? "";

                        // The field type is read by ExecuteScalar and cast to int, so the field id
                        // must exist in htblcustomfields.
                        switch ((int)DB.ExecuteScalar(@"SELECT [type] FROM htblcustomfields
                                            WHERE htblcustomfields.fieldid = @p1",
                            DB.NewDBParameter("@p1", fieldid)))
                        {
                            case (int)CustomFieldType.Date:
                                cfdata = General.GetSaveDate(cfdata, false).ToString();
                                break;
                            case (int)CustomFieldType.DateTime:
                                cfdata = General.GetSaveDate(cfdata, true).ToString();
                                break;
                        }

                        var olds = DB.ExecuteDataset(@"SELECT htblticketcustomfield.fieldid, htblticketcustomfield.data FROM htblticketcustomfield 
                                                WHERE htblticketcustomfield.ticketid = @p1 AND htblticketcustomfield.fieldid = @p2",
                            DB.NewDBParameter("@p1", ticketid),
                            DB.NewDBParameter("@p2", fieldid));
                        // Unlike type-linked fields, a changed value here is always updated, even
                        // to empty, and a missing row is always inserted, with added history only
                        // when the value is non-empty; tickettypefieldid is not set for these
                        // rows.
                        if (olds.Rows.Count != 0)
                        {
                            if (olds.Rows[0]["data"].ToString() != cfdata)
                            {
                                DB.ExecuteNonQuery("UPDATE htblticketcustomfield SET data = @data WHERE ticketid = @p1 AND fieldid = @p2",
                                    DB.NewDBParameter("@p1", ticketid),
                                    DB.NewDBParameter("@p2", fieldid),
                                    DB.NewDBParameter("@data", cfdata));
                                var ht = new Dictionary<HistoryItem, object> {
                            { HistoryItem.Action, olds.Rows[0]["data"] },
                            { HistoryItem.Status, 1 },
                            { HistoryItem.FieldID, fieldid},
                            { HistoryItem.NewValue, cfdata }
                        };
                                HistoryController.InsertHistory(HistoryType.CustomfieldAltered, ticketid, ht);
                            }
                        }
                        else
                        {
                            DB.ExecuteNonQuery(@"INSERT INTO htblticketcustomfield(fieldid,ticketid,data) VALUES(@fieldid,@tid,@data)",
                                DB.NewDBParameter("@tid", ticketid),
                                DB.NewDBParameter("@fieldid", fieldid),
                                DB.NewDBParameter("@data", cfdata));
                            if (cfdata != "")
                            {
                                var ht = new Dictionary<HistoryItem, object> {
                            { HistoryItem.Status, 1 },
                            { HistoryItem.FieldID, fieldid },
                            { HistoryItem.NewValue, cfdata }
                        };
                                HistoryController.InsertHistory(HistoryType.CustomfieldAdded, ticketid, ht);
                            }
                        }
                    }
                }

                // Each removed id with a stored row is deleted and logged with its old data; ids
                // that have no row for this ticket are ignored.
                foreach (var rcf in removedFields)
                {
                    DataTable getOldCustomFields = DB.ExecuteDataset("SELECT data FROM htblticketcustomfield WHERE fieldid = @fieldid AND ticketid=@ticketid", DB.NewDBParameter("@fieldid", rcf), DB.NewDBParameter("@ticketid", ticketid));
                    if (getOldCustomFields.Rows.Count > 0)
                    {
                        string oldDescr = getOldCustomFields.Rows[0][0].ToString();

                        DB.ExecuteNonQuery("DELETE FROM htblticketcustomfield WHERE fieldid = @fieldid AND ticketid=@ticketid",
                            DB.NewDBParameter("@fieldid", rcf),
                            DB.NewDBParameter("@ticketid", ticketid)
                        );

                        var ht = new Dictionary<HistoryItem, object> {
                            { HistoryItem.Action, oldDescr },
                            { HistoryItem.Status, 1 },
                            { HistoryItem.FieldID, rcf}
                        };
                        HistoryController.InsertHistory(HistoryType.CustomfieldRemoved, ticketid, ht);
                    }
                }

                // Only one SLA option applies per save, checked in this order: custom SLA, then
                // removal, then time change.
                if ((context.Request["customticketsla"] ?? "") == "on")
                {
                    // All eight numeric fields are required integers, else int.Parse throws; the
                    // name is HTML-encoded before MakeCustomSLA stores it.
                    MakeCustomSLA(ticketid,
                        HttpUtility.HtmlEncode(context.Request["slaname"]),
                        int.Parse(context.Request["hours"]),
                        int.Parse(context.Request["sladay1"]), int.Parse(context.Request["slahour1"]), int.Parse(context.Request["slaminute1"]),
                        int.Parse(context.Request["sladay2"]), int.Parse(context.Request["slahour2"]), int.Parse(context.Request["slaminute2"]), (context.Request["nowdate"] ?? "") == "on");
                }
                else if ((context.Request["removeticketsla"] ?? "") == "on")
                {
                    // Removing the SLA clears both deadlines, sets the name to empty and resets
                    // resolvecalc to 0.
                    DB.ExecuteNonQuery("UPDATE htblticket SET slainitial = @p1, slaresolved = @p2, slaname = @p3, resolvecalc = 0 WHERE ticketid = @px",
                        DB.NewDBParameter("@p1", DBNull.Value),
                        DB.NewDBParameter("@p2", DBNull.Value),
                        DB.NewDBParameter("@p3", ""),
                        DB.NewDBParameter("@px", ticketid)
                    );
                    var ht = new Dictionary<HistoryItem, object> {
                        { HistoryItem.AgentID, User.Current().AgentID },
                        { HistoryItem.Status, 1 }
                    };
                    HistoryController.InsertHistory(HistoryType.SLARemoved, ticketid, ht);
                }
                else if ((context.Request["changeslatime"] ?? "") == "on")
                {
                    // The new deadline is the database's current time plus the offset in minutes;
                    // e.g. sladay 1, slahour 2, slaminute 30 gives 30 + 120 + 1440 = 1590 minutes.
                    int sladay = int.Parse(context.Request["sladay"]);
                    int slahour = int.Parse(context.Request["slahour"]);
                    int slaminute = int.Parse(context.Request["slaminute"]);
                    DataRow ticketdata = DB.ExecuteDataset(@"SELECT slainitial, slaresolved, resolvecalc, GETDATE() AS datenow from htblticket WHERE ticketid = @p1",
                        DB.NewDBParameter("@p1", ticketid)
                    ).Rows[0];

                    // resolvecalc's text must parse as True or False, as a bit column does; a NULL
                    // prints as empty and bool.Parse throws. True moves slaresolved, false moves
                    // slainitial.
                    if (bool.Parse(ticketdata["resolvecalc"].ToString()))
                    {
                        DB.ExecuteNonQuery(@"UPDATE htblticket SET slaresolved = @p1 WHERE ticketid = @p2",
                            DB.NewDBParameter("@p1", ((DateTime)ticketdata["datenow"]).AddMinutes(slaminute + (slahour * 60) + (sladay * 24 * 60))),
                            DB.NewDBParameter("@p2", ticketid)
                        );
                    }
                    else
                    {
                        DB.ExecuteNonQuery(@"UPDATE htblticket SET slainitial = @p1 WHERE ticketid = @p2",
                            DB.NewDBParameter("@p1", ((DateTime)ticketdata["datenow"]).AddMinutes(slaminute + (slahour * 60) + (sladay * 24 * 60))),
                            DB.NewDBParameter("@p2", ticketid)
                        );
                    }

                    // The history stores the same computed deadline that was written, recomputed
                    // from the same datenow value.
                    var ht = new Dictionary<HistoryItem, object> {
                        { HistoryItem.AgentID, User.Current().AgentID },
                        { HistoryItem.NewValue, ((DateTime)ticketdata["datenow"]).AddMinutes(slaminute + (slahour * 60) + (sladay * 24 * 60)) },
                        { HistoryItem.Status, 1 }
                    };
                    HistoryController.InsertHistory(HistoryType.TicketSLAtimeincreased, ticketid, ht);
                }


                // Compared with the snapshot after all other saves, so a state change is acted on
                // only once per save.
                if ((int)t["ticketstateid"] != state)
                {
                    if (string.IsNullOrEmpty(context.Request["sendingNote"]) || context.Request["sendingNote"] != "1")
                    {
                        // For state id 1 a note with the translated "Ticket closed" text is added,
                        // reusing the email message id of the newest note that has one, or an
                        // empty string if none.
                        if (state == 1)
                        {
                            DataTable emailmessageid = DB.ExecuteDataset(@"SELECT TOP 1 emailmessageid FROM htblnotes WHERE ticketid = @p1 AND emailmessageid IS NOT NULL ORDER BY date DESC", DB.NewDBParameter("@p1", ticketid));

                            DB.ExecuteNonQuery("INSERT htblnotes (ticketid, userid, note, notetype, servicechange, emailmessageid) VALUES (@p1, @p2, @p3, @p4, @p5, @p6)",
                                DB.NewDBParameter("@p1", ticketid),
                                DB.NewDBParameter("@p2", User.Current().UserID),

                                DB.NewDBParameter("@p3", "<b>" + Translator.Do(Strings.UCaseFirst("Ticket closed"), Translator.TranslationEncoding.Html) + "</b>"),
                                DB.NewDBParameter("@p4", 2),
                                DB.NewDBParameter("@p5", 1),
                                DB.NewDBParameter("@p6", emailmessageid.Rows.Count > 0 ? emailmessageid.Rows[0][0] : ""));

                            // Clears the checked-notification markers for every history row of
                            // this ticket.
                            DB.ExecuteNonQuery("DELETE FROM htblnotificationschecked WHERE histid IN (SELECT histid FROM htblhistory WHERE ticketid = @tid)", DB.NewDBParameter("@tid", ticketid));
                        }
                        var ht = new Dictionary<HistoryItem, object> {
                { HistoryItem.Status, 0 }
            };
                        HistoryController.InsertHistory(HistoryType.StatusChanged, ticketid, ht);
                        deletenotification = true;
                    }
                }

                GetTicketCustomFields(ticketid, true);

                int statustoset;
                // The status returned to the client is -1 when the ticket's (possibly new) type
                // ignores the default state, otherwise the id of the state flagged default, whose
                // value must exist for the cast to succeed.
                if (TicketTypeController.GetCachedTicketType(type).IgnoreDefaultState)
                {
                    statustoset = -1;
                }
                else
                {
                    statustoset = (int)DB.ExecuteScalar("SELECT ticketstateid FROM htblticketstates WHERE [default]=1");
                }

                result.ReturnValues.Add("ticketstatus", statustoset);
                result.ReturnValues.Add("DeleteNotification", deletenotification);

                // Drops cached notifications for this ticket only when some change above set the
                // flag.
                if (deletenotification) { User.Current().Cache.RemoveNotificationByTicketid(ticketid, HistoryType.None); }


            }
            catch (Exception ex)
            {
                // The exact type is compared, so only CustomException itself (such as the SLA
                // permission check) skips the log file; every error's message is still returned to
                // the client.
                if (!ex.GetType().Equals(typeof(CustomException))) { ErrorLogging.LogToFile(ex, ""); }

                result.Error = true;
                result.Emsg = ex.Message;
            }
            // Runs after both the success path and the catch, so the client always receives the
            // JSON with either return values or Error and Emsg.
            curPage.Response.Write(result.GetJson());
        }
    }
}
