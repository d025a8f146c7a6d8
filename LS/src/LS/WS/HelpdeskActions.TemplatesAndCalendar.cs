/*
 * Handles helpdesk web requests for user transfers, subscriptions, ticket deletion, time worked,
 * ticket templates and calendar attachments, plus a few helpers for icons, image versions, mail
 * message ids and login return URLs. Each request handler reads its input from
 * HttpContext.Current.Request, changes the database through DB, and records changes through
 * HistoryController and LoggingController. Each handler then writes a JsReturnObject as JSON to
 * the current Page response, with Error and Emsg set when an exception was caught. Notification
 * caches on User.Current() or on cached WebUser objects are cleared after changes, so that stale
 * ticket notifications are not shown.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Net.Mail;
using System.ServiceModel;
using System.Security.Cryptography;
using System.IO;

using LS.Enums;
using LS.Exceptions;
using LS.WS.Exclude;
using LS.Controllers;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Moves everything owned by the user in "clientid" to the user in "id": authored tickets,
        /// the three history user columns, notes, last-note authorship and ticket-user relations.
        /// It then adds a UserTransfer history entry to each ticket the source user had authored.
        /// On error the target id is sent back with the message.
        /// </summary>
        private static void TransferFromUser()
        {
            Page pg = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int tfrom;
            int tto;
            JsReturnObject t = new JsReturnObject();
            try
            {
                tfrom = int.Parse(context.Request["clientid"]);
                // Both names are read before any update so the log line can name the two users;
                // they are used only for logging.
                string fromName = Utils.FixDbNull<string>(DB.ExecuteScalar("Select name from htblUsers  where userid = @userid", DB.NewDBParameter("@userid", tfrom)));

                tto = int.Parse(context.Request["id"]);
                string toName = Utils.FixDbNull<string>(DB.ExecuteScalar("Select name from htblUsers  where userid = @userid", DB.NewDBParameter("@userid", tto)));

                // Collects the source user's tickets before the UPDATE on the next statement runs,
                // because afterwards no ticket still has this fromuserid and the loop below would
                // find nothing to record.
                DataTable all_ex_user_tickets = DB.ExecuteDataset("SELECT ticketid FROM htblticket WHERE fromuserid = @p1", DB.NewDBParameter("@p1", tfrom));

                DB.ExecuteNonQuery("UPDATE htblticket SET fromuserid = @p1 WHERE fromuserid = @p2", DB.NewDBParameter("@p1", tto), DB.NewDBParameter("@p2", tfrom));
                // History stores users in three columns, so each column is rewritten separately to
                // move every reference to the source user.
                DB.ExecuteNonQuery("UPDATE htblhistory SET userid = @p1 WHERE userid = @p2", DB.NewDBParameter("@p1", tto), DB.NewDBParameter("@p2", tfrom));
                DB.ExecuteNonQuery("UPDATE htblhistory SET userid2 = @p1 WHERE userid2 = @p2", DB.NewDBParameter("@p1", tto), DB.NewDBParameter("@p2", tfrom));
                DB.ExecuteNonQuery("UPDATE htblhistory SET userid3 = @p1 WHERE userid3 = @p2", DB.NewDBParameter("@p1", tto), DB.NewDBParameter("@p2", tfrom));
                DB.ExecuteNonQuery("UPDATE htblnotes SET userid = @p1 WHERE userid = @p2", DB.NewDBParameter("@p1", tto), DB.NewDBParameter("@p2", tfrom));
                DB.ExecuteNonQuery("UPDATE htblticket SET userid_lastnote = @p1 WHERE userid_lastnote = @p2", DB.NewDBParameter("@p1", tto), DB.NewDBParameter("@p2", tfrom));
                DB.ExecuteNonQuery("UPDATE htblticketuserrelation SET userid = @p1 WHERE userid = @p2", DB.NewDBParameter("@p1", tto), DB.NewDBParameter("@p2", tfrom));

                // Add entry to the history of the tickets
                foreach (DataRow ticketRow in all_ex_user_tickets.Rows)
                { 
                    // UserID2 holds the new owner and UserID3 the previous owner for each
                    // transferred ticket's history entry.
                    Dictionary<HistoryItem, object> help = new Dictionary<HistoryItem, object> 
                    { 
                        { HistoryItem.UserID2, tto },
                        { HistoryItem.UserID3, tfrom }
                    };
                    HistoryController.InsertHistory(HistoryType.UserTransfer, (int)(ticketRow["ticketid"] ?? 0), help);
                }

                // Uses the names captured before the updates, since the ids alone would not tell a
                // reader of the log who was involved.
                LoggingController.InsertLogItem(LogAction.Changed, "Copied user information from user '" + fromName + "' to user '" + toName + "'. (Users)", User.Current());
            }

            catch (Exception ex)
            {
                // CustomException carries a message meant for the user, so only other exception
                // types are written to the error file; both kinds go back to the client through
                // Emsg.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                t.Error = true;
                t.Emsg = ex.Message;
                // Returns the target user id as a row so the client can tell which transfer
                // failed.
                t.AddedRows.Add(new String[] { context.Request["id"] });
            }

            // Clears anything already buffered in the response, so the body contains only the JSON
            // object.
            pg.Response.Clear();
            pg.Response.Write(t.GetJson());
        }

        /// <summary>
        /// Returns a relative icon path for the type of ticket id. Agents see the icon of the
        /// ticket's own type. Other users see the icon of the type named in replacementid when that
        /// type exists. Any exception, including a ticket with no row (Rows[0] fails), falls
        /// through to the default layout image.
        /// </summary>
        public static String GetTicketTypeIcon(int id)
        {
            DataTable dt;
            try
            {

                if (User.Current().IsAgent())
                {
                    dt = DB.ExecuteDataset("SELECT icon FROM htbltickettypes INNER JOIN htblticket ON htblticket.tickettypeid = htbltickettypes.tickettypeid WHERE htblticket.ticketid = @p1", 
                        true, DB.NewDBParameter("@p1", id));

                    return "helpdesk/icons/" + dt.Rows[0][0];
                }
                else
                {
                     // Example: a ticket of type 5 whose replacementid is 2 returns type 2's icon.
                     // If replacementid matches no type, the LEFT JOIN leaves
                     // replacement.tickettypeid NULL and type 5's own icon is used.
                     dt = DB.ExecuteDataset("SELECT CASE WHEN replacement.tickettypeid IS NOT NULL THEN replacement.icon ELSE htbltickettypes.icon END as typeid " +
                                            "FROM htbltickettypes " +
                                            "INNER JOIN htblticket ON htblticket.tickettypeid = htbltickettypes.tickettypeid " +
                                            "LEFT JOIN htbltickettypes replacement ON replacement.tickettypeid = htbltickettypes.replacementid " +
                                            "WHERE htblticket.ticketid = @typeid",
                                            true, DB.NewDBParameter("@typeid", id));

                    return "helpdesk/icons/" + dt.Rows[0][0];
                }
            }
            catch
            {
            }

            // Reached only when the lookup above threw, for example on a missing ticket or a
            // database error.
            return "images/layout.png";
        }

        /// <summary>
        /// Subscribes the current agent as an active subscriber to each ticket in "ticks". The
        /// AlterSubscribers permission and edit rights on every ticket are checked before anything
        /// is written. This means one forbidden ticket stops the whole request with no
        /// subscriptions changed.
        /// </summary>
        private static void SubscribeSelf()
        {
            Page pg = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject t = new JsReturnObject();

            try
            {
                int agentId = User.Current().AgentID;
                int type = 1; //type 1 is an active subscriber

                // Ids are separated by '|' and empty entries are not removed. "12|15" gives 12 and
                // 15, while "12|" or an empty value makes int.Parse throw, which is reported as an
                // error.
                List<int> ticketIds = context.Request["ticks"].Split('|').Select(int.Parse).ToList();

                // Check permissions
                if (!User.Current().IsInRole(Permission.AlterSubscribers))
                {
                    throw new CustomException("You have no permission to alter subscribers.");
                }
                
                // Gathers every ticket without edit rights so all of them are reported together.
                // If 12 and 15 fail, the text "#12, #15, " is trimmed to "#12, #15".
                StringBuilder badTickets = new StringBuilder();
                bool hasRights = true;

                foreach (int ticketid in ticketIds)
                {
                    if (!TicketController.HasEditRights(ticketid))
                    {
                        badTickets.Append("#" + ticketid + ", ");
                        hasRights = false;
                    }
                }
                
                if (!hasRights)
                {
                    throw new CustomException("You have no edit rights to ticket: " + badTickets.ToString().TrimEnd(new char[] { ',', ' ' }));
                }

                // For each ticket a missing subscription is inserted, and an existing one with a
                // different type is switched to type 1. A subscription already of type 1 is left
                // alone, with no history and no cache change.
                foreach (int ticketid in ticketIds)
                {
                    bool notiUpdated = false;
                    // Check for existing subscribers & history
                    DataTable dt = DB.ExecuteDataset("SELECT subscriberid, ticketid, [type] FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2", DB.NewDBParameter("@p1", ticketid), DB.NewDBParameter("@p2", agentId));

                    // Only the first returned subscription row is examined when deciding between
                    // insert and update.
                    if (dt.Rows.Count == 0)
                    {
                        DB.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)", DB.NewDBParameter("@p1", ticketid), DB.NewDBParameter("@p2", agentId), DB.NewDBParameter("@p3", type));
                        Dictionary<HistoryItem, object> help = new Dictionary<HistoryItem, object> 
                        { 
                            { HistoryItem.AgentID2, agentId },
                            { HistoryItem.Type, type }
                        };
                        HistoryController.InsertHistory(HistoryType.SubscriberAdded, ticketid, help);
                        notiUpdated = true;
                    }
                    else if (type != Int32.Parse(dt.Rows[0]["type"].ToString()))
                    {
                        DB.ExecuteNonQuery("UPDATE htblticketsubscribers SET [type] = @p1 WHERE subscriberid = @p2", DB.NewDBParameter("@p1", type), DB.NewDBParameter("@p2", dt.Rows[0]["subscriberid"]));
                        Dictionary<HistoryItem, object> help = new Dictionary<HistoryItem, object> 
                        { 
                            { HistoryItem.AgentID2, agentId },
                            { HistoryItem.Type, type }
                        };
                        // Takes the ticket id from the stored row; it matches the loop's ticketid
                        // because the query filtered on it.
                        HistoryController.InsertHistory(HistoryType.SubscriberAdded, (int)(dt.Rows[0]["ticketid"] ?? 0), help);
                        notiUpdated = true;
                    }

                    if (notiUpdated)
                    {
                        // The cached notification for this ticket is dropped only when a
                        // subscription actually changed.
                        User.Current().Cache.RemoveNotificationByTicketid(ticketid);
                    }
                }

            }
            catch (Exception ex)
            {
                // Logs every exception, including CustomException from the permission checks.
                ErrorLogging.LogToFile(ex);
                t.Error = true;
                t.Emsg = ex.Message;
            }

            pg.Response.Write(t.GetJson());
        }

        /// <summary>
        /// Deletes each ticket in "ids" and logs it with its subject. It clears that ticket's
        /// notifications from the current user and from every cached WebUser, then queues all ids
        /// for removal from the search index.
        /// </summary>
        private static void DeleteTickets()
        {
            Page pg = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject t = new JsReturnObject();

            try
            {
                // RemoveEmptyEntries lets a trailing separator pass: "3|4|" yields 3 and 4.
                List<int> ticketIds = context.Request["ids"].Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                
                string name;
                foreach (int ticketid in ticketIds)
                {
                    // The subject has to be read before the DELETE on the next statement, which
                    // removes the row it comes from.
                    name = DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketid)).ToString(); //keep for logging

                    //Delete ticket
                    DB.ExecuteNonQuery("DELETE FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid));

                    LoggingController.InsertLogItem(LogAction.Deleted, "Deleted ticket #" + ticketid + ": " + name + ".", ticketid, User.Current());

                    // Clear notification caches
                    Dictionary<String, WebUser> users = (Dictionary<String, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers);
                    // The current user's cache is cleared directly as well as through the cached
                    // user list.
                    User.Current().Cache.RemoveNotificationByTicketid(ticketid);
                    foreach (WebUser wUser in users.Values)
                    {
                        wUser.Cache.RemoveNotificationByTicketid(ticketid);
                        // Unassigned-ticket notifications are cached separately from per-ticket
                        // ones, so both are removed.
                        wUser.Cache.RemoveUnassignedNotification(ticketid);
                    }
                }


                // Push tickets to deletion queue
                TicketSearch.PushRecordsToDelete(ticketIds.ToArray());
            }

            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                t.Error = true;
                t.Emsg = ex.Message;
            }

            pg.Response.Write(t.GetJson());
        }

        /// <summary>
        /// Either clears the time worked on note "nid" of ticket "id" or stores it as a total
        /// number of minutes. It writes a matching history entry and returns an HTML fragment for
        /// the client to show.
        /// </summary>
        private static void SetTimeWorked()
        {
            HttpContext context = HttpContext.Current;
            Page pg = (Page)HttpContext.Current.Handler;
            JsReturnObject e = new JsReturnObject();

            try
            {
                int noteid = Int32.Parse(context.Request["nid"]);
                int ticketid = Int32.Parse(context.Request["id"]);

                // Only the exact value "remove1" selects removal; any other value or a missing
                // field sets the time instead.
                if (context.Request["remove"] != null && context.Request["remove"] == "remove1")
                {
                    // Removal sets the minutes and the user to NULL but still stamps
                    // timeworkeddate with the database time.
                    DB.ExecuteNonQuery("UPDATE htblnotes SET timeworked = @p1, timeworkeduserid = @p3, timeworkeddate = GETDATE() WHERE noteid = @p2", DB.NewDBParameter("@p1", System.DBNull.Value), DB.NewDBParameter("@p2", noteid), DB.NewDBParameter("@p3", System.DBNull.Value));
                    Dictionary<HistoryItem, object> help = new Dictionary<HistoryItem, object> 
                    { 
                        { HistoryItem.Action, "" },
                        { HistoryItem.NoteID, noteid },
                        { HistoryItem.Status, 1 }
                    };
                    HistoryController.InsertHistory(HistoryType.TimeWorkedRemoved, ticketid, help);

                    // An empty row tells the client to blank the time display.
                    e.AddedRows.Add(new String[] { "" });
                }
                else
                {
                    // All three parts are required; a missing or non-numeric field throws and is
                    // reported as an error.
                    int days = Int32.Parse(context.Request["days"]);
                    int hours = Int32.Parse(context.Request["hours"]);
                    int minutes = Int32.Parse(context.Request["minutes"]);

                    string output = "";

                    // Zero parts are left out of the text. Days 1, hours 0 and minutes 30 give
                    // "1&nbsp;days&nbsp;30&nbsp;minutes&nbsp;", with the unit words translated and
                    // HTML-encoded.
                    if (days != 0)
                        output += days + "&nbsp;" + Translator.Do("days", Translator.TranslationEncoding.Html) + "&nbsp;";

                    if (hours != 0)
                        output += hours + "&nbsp;" + Translator.Do("hours", Translator.TranslationEncoding.Html) + "&nbsp;";

                    if (minutes != 0)
                        output += minutes + "&nbsp;" + Translator.Do("minutes", Translator.TranslationEncoding.Html) + "&nbsp;";

                    // Stores the total in minutes: 1 day, 2 hours and 30 minutes is 1440 + 120 +
                    // 30 = 1590.
                    DB.ExecuteNonQuery("UPDATE htblnotes SET timeworked = @p1, timeworkeduserid = @p3, timeworkeddate = GETDATE() WHERE noteid = @p2", DB.NewDBParameter("@p1", days * 24 * 60 + hours * 60 + minutes), DB.NewDBParameter("@p2", noteid), DB.NewDBParameter("@p3", User.Current().UserID));

                    Dictionary<HistoryItem, object> help = new Dictionary<HistoryItem, object> 
                    { 
                        { HistoryItem.Action, (days * 24 * 60 + hours * 60 + minutes) },
                        { HistoryItem.NoteID, noteid },
                        { HistoryItem.Status, 1 }
                    };
                    HistoryController.InsertHistory(HistoryType.TimeWorkedEdited, ticketid, help);

                    // The fragment shows the translated label, the duration text, the current
                    // user's display name and the database server's current time in the user's
                    // DateTimeFormat.
                    e.AddedRows.Add(new String[] { "<b>&nbsp;" + Translator.Do("Worked on", Translator.TranslationEncoding.Html) + ":&nbsp;</b><span>" + output + @"</span><span style=""color: #888;"">(" + User.Current().Displayname + "&nbsp;-&nbsp;" + DB.GetDBDate().ToString(User.Current().DateTimeFormat) + @")</span>" });
                }

            }

            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                e.Error = true;
                e.Emsg = ex.Message;
            }

            pg.Response.Write(e.GetJson());
        }

        /// <summary>
        /// Echoes the "selectedcustomfields" value back unchanged as the only row, so the client
        /// receives it in the usual JSON shape.
        /// </summary>
        private static void SelectCustomFields()
        {
            Page pg = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject t = new JsReturnObject();

            try
            {
                t.AddedRows.Add(new String[] { context.Request["selectedcustomfields"] });
            }

            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                t.Error = true;
                t.Emsg = ex.Message;
            }

            pg.Response.Write(t.GetJson());
        }

        /// <summary>
        /// Deletes template "tempid", its attachment files and its cached state, then logs the
        /// template name. The id is parsed before the try block, so a missing or bad value throws
        /// out of the method without a JSON reply.
        /// </summary>
        private static void DeleteTemplate()
        {
            HttpContext context = HttpContext.Current;
            int id = Int32.Parse(context.Request["tempid"]);

            Page pg = (Page)HttpContext.Current.Handler;
            JsReturnObject t = new JsReturnObject();

            try
            {
                // The name is read before the delete because it is needed for the log entry
                // afterwards.
                string name = (string)DB.ExecuteScalar("SELECT name FROM htbltemplates WHERE templateid=@p1", DB.NewDBParameter("@p1", id));
                DB.ExecuteDataset("DELETE FROM htbltemplates WHERE templateid=@p1", DB.NewDBParameter("@p1", id));

                if (Directory.Exists(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.HelpdeskTemplateFiles)))
                {
                    DirectoryInfo d = new DirectoryInfo(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.HelpdeskTemplateFiles));
                    // Attachments are stored as "<templateid>_<name>", so template 7 matches
                    // "7_logo.png". It does not match "17_logo.png", because the pattern has to
                    // match from the start of the file name.
                    foreach (FileInfo fi in d.GetFiles(id + "_*"))
                        fi.Delete();
                }
                // Called after the row and files are gone so the controller's state follows the
                // database.
                TemplateController.DeleteTemplate(id);

                pg.Response.Write("ok");

                LoggingController.InsertLogItem(LogAction.Deleted, "Deleted ticket template: '" + name + "'. (Ticket templates)", name, User.Current());

            }

            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                t.Error = true;
                t.Emsg = ex.Message;
            }

            // Discards earlier output so the body holds only the JSON object.
            pg.Response.Clear();
            pg.Response.Write(t.GetJson());
        }

        /// <summary>
        /// Updates template "id" with new text, name and category. It then deletes the files listed
        /// in "filestodelete" and stores uploaded and inline base64 attachments as
        /// "&lt;id&gt;_&lt;name&gt;". Next it rewrites embedded images in the text, logs the change
        /// and refreshes TemplateController. The id and category are parsed outside the try block,
        /// so bad values throw without a JSON reply.
        /// </summary>
        private static void EditTemplate()
        {
            HttpContext context = HttpContext.Current;

            HttpFileCollection uploadedfiles = context.Request.Files;

            int id = Int32.Parse(context.Request["id"]);
            string reqtext = context.Request["templatetext"];
            string newname = context.Request["name"];
            int categoryid = Int32.Parse(context.Request["templatecategory"]);
            bool hasAttachments = false;

            Page pg = (Page)HttpContext.Current.Handler;
            JsReturnObject t = new JsReturnObject();

            try
            {
                // An empty name skips all work: the reply has no error and no rows.
                if (newname != "")
                {
                    if (newname.Length > 100)
                    {
                        throw new CustomException(Translator.Do("Please enter a shorter title. (Maximum 100 characters)", Translator.TranslationEncoding.Html), "");
                    }

                    // Every extension is checked before the first database write, so a rejected
                    // file leaves the template unchanged.
                    for (int i = 0; i < uploadedfiles.Count; i++)
                    {
                        if (uploadedfiles[i].FileName != "")
                        {
                            // Lower-cased before the check, so "Report.PDF" is tested as ".pdf".
                            string inputFileExt = Path.GetExtension(uploadedfiles[i].FileName).ToLower();
                            if (!General.AllowedExtensions.Contains(inputFileExt))
                                throw new CustomException("Extension '" + inputFileExt + "' is not allowed as attachment.");
                        }
                    }

                    // Ssteelnumber is the count of inline attachments. Their fields are numbered
                    // from 1: inlineattachment1 / inlineattachmentname1 up to N.
                    int Ssteelnumber = Int32.Parse(context.Request["inlineattachmentste"]);
                    for (int i = 1; i <= Ssteelnumber; i++)
                    {
                        string inputFileExt = Path.GetExtension(context.Request["inlineattachmentname" + i]);
                        if(!String.IsNullOrWhiteSpace(inputFileExt) && !General.AllowedExtensions.Contains(inputFileExt))
                            throw new CustomException("Extension '" + inputFileExt + "' is not allowed as attachment.");
                    }


                    // Saves the raw text first; the text is written again further down after
                    // ParseNonNoteImages has processed it.
                    DB.ExecuteNonQuery("UPDATE htbltemplates SET text=@p1, name=@p2, categoryid=@p4 WHERE templateid=@p3",
                        DB.NewDBParameter("@p1", reqtext),
                        DB.NewDBParameter("@p2", newname),
                        DB.NewDBParameter("@p3", id),
                        DB.NewDBParameter("@p4", categoryid));

                    string templateFilesRoot = Path.Combine(context.Server.MapPath("~/"), "helpdesk", "templatefiles");
                    // File names are separated by "|||". Each is resolved under
                    // helpdesk/templatefiles and deleted only if IsInsideFolder confirms it stays
                    // in that folder, so a name like "..\web.config" is ignored. Any failure on
                    // one file is swallowed so the others are still processed.
                    foreach (string f in context.Request["filestodelete"].Split(new string[] { "|||" }, StringSplitOptions.None))
                    {
                        if (f != "")
                        {
                            try
                            {
                                string deletePath = context.Server.MapPath("~/") + General.PathCombine("helpdesk", "templatefiles", f);
                                if (IsInsideFolder(templateFilesRoot, deletePath))
                                    File.Delete(deletePath);
                            }
                            catch { }

                        }
                    }

                    string templatesFolder = LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.HelpdeskTemplateFiles);
                    // The target folder is created on first use so SaveAs and FileStream have
                    // somewhere to write.
                    if (!Directory.Exists(templatesFolder))
                    {
                        Directory.CreateDirectory(templatesFolder);
                    }

                    for (int i = 0; i < uploadedfiles.Count; i++)
                    {
                        if (uploadedfiles[i].FileName != "")
                        {
                            string fullName = uploadedfiles[i].FileName;
                            // Keeps only the part after the last backslash, since some browsers
                            // send a full client path. "C:\docs\a.png" becomes "a.png", and for
                            // template 12 it is saved as "12_a.png".
                            var name = fullName.IndexOf('\\') > -1 ? fullName.Substring(fullName.LastIndexOf('\\') + 1) : fullName;
                            string fileName = id + "_" + name;

                            string savePath = context.Server.MapPath("~/helpdesk/") + General.PathCombine("templatefiles", fileName);
                            // A name that would resolve outside templatefiles is skipped rather
                            // than treated as an error.
                            if (!IsInsideFolder(Path.Combine(context.Server.MapPath("~/helpdesk/"), "templatefiles"), savePath))
                                continue;

                            uploadedfiles[i].SaveAs(savePath);
                            hasAttachments = true;
                        }

                    }

                    for (int i = 1; i <= Ssteelnumber; i++)
                    {
                        // Inline attachments arrive as data URLs. The text after "base64," is
                        // decoded, which is why 7 characters past the start of "base64" are
                        // skipped. startpoint must be above 0, so a value that begins with
                        // "base64" is not decoded.
                        int startpoint = (context.Request["inlineattachment" + i] ?? "").IndexOf("base64");
                        if (context.Request["inlineattachment" + i] != null && startpoint > 0)
                        {

                            byte[] imageBytes = Convert.FromBase64String(context.Request["inlineattachment" + i].Substring(startpoint + 7));
                            string fileName = id + "_" + context.Request["inlineattachmentname" + i];

                             try
                             {
                                if (!IsInsideFolder(templatesFolder, templatesFolder + fileName))
                                    continue;

                                // FileMode.CreateNew throws when the file already exists. The
                                // surrounding empty catch keeps the existing file, and
                                // hasAttachments is not set by that attachment.
                                using (var imageFile = new FileStream(templatesFolder + fileName, FileMode.CreateNew,
                                FileAccess.Write, FileShare.None))
                                 {
                                    imageFile.Write(imageBytes, 0, imageBytes.Length);
                                    hasAttachments = true;
                                 }
                             }
                                catch
                             {
                             }
                        }
                    }

                    // Works on reqtext by reference; the rewritten text is stored by the UPDATE
                    // two statements later.
                    GlobalActions.ParseNonNoteImages(ref reqtext, TextType.Template, id);


                    string oldname = (string)DB.ExecuteScalar("select name from htbltemplates where templateid = @p2", DB.NewDBParameter("@p2", id));
                    DB.ExecuteNonQuery("UPDATE htbltemplates SET text = @p1 WHERE templateid = @p2", DB.NewDBParameter("@p1", reqtext), DB.NewDBParameter("@p2", id));

                    LoggingController.InsertLogItem(LogAction.Changed, "Altered ticket template: " + oldname + ". (Ticket templates)", oldname, newname, User.Current());

                    // Refreshes the controller's copy only after all database and file changes are
                    // done.
                    TemplateController.UpdateTemplate(id);

                    // Returns the new name, the category id and "True" or "False" for whether any
                    // file was saved in this request.
                    t.AddedRows.Add(new String[] { newname, categoryid.ToString(), hasAttachments.ToString() });
                }

            }

            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                t.Emsg = ex.Message;
                t.Error = true;
            }

            pg.Response.Write(t.GetJson());
        }

        /// <summary>
        /// Returns true only when path lies strictly below folder once both are made absolute. The
        /// root gets exactly one trailing separator, so "templatefiles2\x" does not count as inside
        /// "templatefiles", and the folder itself is not inside. Example:
        /// "C:\site\templatefiles\..\web.config" resolves to "C:\site\web.config" and gives false.
        /// The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Parses "fid" and writes the calendar data for that file as JSON; a bad fid throws before
        /// any reply.
        /// </summary>
        private static void GetICalendar()
        {
            Page pg = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int fileid = int.Parse(context.Request["fid"]);
            JsReturnObject t = GetICalendarData(fileid);
            pg.Response.Write(t.GetJson());
        }

        /// <summary>
        /// Loads the stored iCalendar file for fileid; the file name on disk is the uid column of
        /// htblfiles under the helpdesk files folder. It returns one row per event across every
        /// calendar in the file: start, end, summary, description, location, priority and
        /// attendees. Any failure is reported in Error and Emsg instead of being thrown.
        /// </summary>
        internal static JsReturnObject GetICalendarData(int fileid)
        {
            JsReturnObject t = new JsReturnObject();
            HttpContext context = HttpContext.Current;
            try
            {
                DDay.iCal.IICalendarCollection iCals = DDay.iCal.iCalendar.LoadFromFile(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.HelpdeskFiles) + DB.ExecuteScalar("SELECT uid FROM htblfiles WHERE fileid = @p1", DB.NewDBParameter("@p1", fileid)).ToString());
                string attend;
                DDay.iCal.IEvent evt;
                int i, j;
                IList<DDay.iCal.IAttendee> attendees;

                for (j = 0; j < iCals.Count; j++)
                {
                    for (i = 0; i < iCals[j].Events.Count; i++)
                    {
                        evt = iCals[j].Events[i];
                        attendees = evt.Attendees;
                        attend = "";
                        for (int h = 0; h < attendees.Count; h++)
                        {
                            // Attendees are joined with ", " and no separator comes before the
                            // first one.
                            if (attend != "")
                                attend += ", ";
                            // Each attendee becomes "commonname---uri---rsvp", using "---" as the
                            // field separator inside the entry.
                            attend += attendees[h].CommonName + "---" + attendees[h].Value.AbsoluteUri + "---" + attendees[h].RSVP.ToString();
                        }

                        // Start and end are formatted with the current user's DateTimeFormat so
                        // the client shows them in the user's style.
                        t.AddedRows.Add(new String[] { evt.Start.ToString(User.Current().DateTimeFormat), evt.End.ToString(User.Current().DateTimeFormat), evt.Summary, evt.Description, evt.Location, evt.Priority.ToString(), attend });
                    }
                }
            }

            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                t.Error = true;
                t.Emsg = ex.Message;
            }
            return t;
        }

        /// <summary>
        /// This functions specifically removes that subscription from the current Database belonging to the current agent.
        /// The main goal hereby is consistency because Ralvorix doesn't allow subscribing for other users only.
        /// This is also the reason why we do not have to check the permissions to perform this operation.
        /// </summary>
        private static void RemoveSubscriptions()
        {
            Page pg = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject t = new JsReturnObject();

            try
            {
                // Ids are separated by '|' and empty entries are kept, so an empty or
                // trailing-separator value makes int.Parse throw.
                List<int> ticketids = context.Request["ids"].Split('|').Select(int.Parse).ToList();
                int agentid = User.Current().AgentID;

                foreach (int ticketid in ticketids)
                {
                    // Only the current agent's subscription is looked up; a ticket without one is
                    // skipped silently.
                    DataTable dt = DB.ExecuteDataset("SELECT subscriberid FROM htblticketsubscribers WHERE agentid = @p1 AND ticketid = @p2", DB.NewDBParameter("@p1", agentid), DB.NewDBParameter("@p2", ticketid));

                    if (dt.Rows.Count != 0)
                    {
                        // Deletes by subscriberid, using the first matching row only.
                        DB.ExecuteNonQuery("DELETE FROM htblticketsubscribers WHERE subscriberid = @p1", DB.NewDBParameter("@p1", dt.Rows[0][0]));

                        Dictionary<HistoryItem, object> help = new Dictionary<HistoryItem, object> 
                        { 
                            { HistoryItem.AgentID, User.Current().AgentID }, 
                            { HistoryItem.AgentID2, agentid }, 
                            { HistoryItem.Status, 1 }
                        };
                        // Recorded only when a subscription was actually removed.
                        HistoryController.InsertHistory(HistoryType.Subscriberremoved, ticketid, help);

                        User.Current().Cache.RemoveNotificationByTicketid(ticketid);
                    }
                }

            }

            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                t.Error = true;
                t.Emsg = ex.Message;
            }

            pg.Response.Write(t.GetJson());
        }

        /// <summary>
        /// For each comma-separated id in "agentid", returns the agent id with the linked user's
        /// name, username, domain and user id. For example, "3,8" gives two rows. An unknown agent
        /// makes Rows[0] throw, which ends the loop; rows added before that stay in the reply next
        /// to the error.
        /// </summary>
        private static void AssignNewTicket()
        {
            Page pg = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject t = new JsReturnObject();
            try
            {
                List<int> agentIds = context.Request["agentid"].Split(',').Select(int.Parse).ToList();

                DataRow dt;
                string sql;
                foreach (int agentid in agentIds)
                {
                    // Read specific agent's username, displayname and userdomain information from the database
                    sql = @"SELECT htblusers.name, htblusers.username, htblusers.userdomain, htblusers.userid
                                                    FROM  htblagents 
                                                    JOIN htblusers ON htblagents.userid = htblusers.userid
                                                    WHERE (htblagents.agentid = @p1)";

                    dt = DB.ExecuteDataset(sql, DB.NewDBParameter("@p1", agentid)).Rows[0];
                    // The direct string casts throw if name, username or userdomain is NULL in the
                    // database.
                    t.AddedRows.Add(new string[] { agentid.ToString(), (string)dt["name"], (string)dt["username"], (string)dt["userdomain"], dt["userid"].ToString() });
                }

            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                t.Error = true;
                t.Emsg = ex.Message;
            }
            pg.Response.Write(t.GetJson());
        }

        public static String GetUserImageVersion(String userid, String userdomain, String username)
        {
            String version = "";
            try
            {
                HttpContext context = System.Web.HttpContext.Current;
                
                if (context.Application["UserThumbnailVersions"] == null)
                {
                    context.Application["UserThumbnailVersions"] = new Dictionary<String, int>();
                }
                else if (userdomain != "" && username != "")
                {
                    if(((Dictionary<String, int>)context.Application["UserThumbnailVersions"]).ContainsKey(userdomain + @"\" + username))
                    {
                        version = "&imageversion=" + ((Dictionary<String,int>)context.Application["UserThumbnailVersions"])[userdomain + @"\" + username];
                    }
                }
                else
                {
                    if (((Dictionary<String, int>)context.Application["UserThumbnailVersions"]).ContainsKey(userid))
                    {
                        version = "&imageversion=" + ((Dictionary<String, int>)context.Application["UserThumbnailVersions"])[userid];
                    }
                }
            }
            catch(Exception ex)
            {
                ErrorLogging.LogToFile(ex);
            }

            return version;
        }

        /// <summary>
        /// Builds a message id of the form "&lt;guid&gt;@&lt;host&gt;". The host is the FQDN of the
        /// asset server flagged as mail server. A second GUID takes its place when there is no such
        /// row, the FQDN is empty, or the query fails, so a value is always returned.
        /// </summary>
        public static string GetNewEmailMessageID()
        {
            String MessageId = Guid.NewGuid().ToString() + "@";

            try
            {
                //FQDN uitvragen!
                DataTable helpDt = DB.ExecuteDataset(@"SELECT tblAssets.FQDN FROM tsysASServers INNER JOIN tblAssets ON tsysASServers.Servername = tblAssets.AssetName WHERE mailserver = 1");
                if (helpDt.Rows.Count > 0 && helpDt.Rows[0][0].ToString() != "")
                {
                    MessageId += helpDt.Rows[0][0].ToString();
                }
                else
                {
                    MessageId += Guid.NewGuid().ToString();
                }

            }

            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                MessageId += Guid.NewGuid().ToString();
            }

            return MessageId;
        }

        /// <summary>
        /// Remembers url as the page to return to after login for the current session. It adds a
        /// new entry or replaces an existing one. The shared dictionary lives in the cache and is
        /// changed only while holding the lock object that the cache also provides, so concurrent
        /// requests do not modify it at the same time.
        /// </summary>
        public static void SetLoginReturn(String url)
        {
            lock (CacheController.GetFromCache(CacheItem.LoginReturn_lock))
            {
                HttpContext context = System.Web.HttpContext.Current;
                if (((Dictionary<string, string>)CacheController.GetFromCache(CacheItem.LoginReturn)).ContainsKey(context.Session.SessionID))
                {
                    ((Dictionary<string, string>)CacheController.GetFromCache(CacheItem.LoginReturn))[context.Session.SessionID] = url;
                }
                else
                {
                    ((Dictionary<string, string>)CacheController.GetFromCache(CacheItem.LoginReturn)).Add(context.Session.SessionID, url);
                }
            }
        }

    }
}
