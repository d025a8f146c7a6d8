/*
 * Handles helpdesk requests that create tickets and notes with imported attachment files, list and
 * pick clients, and look up assets. CreateTicket and CreateNote parse the posted date with the
 * current user's format and write the note rows. They record a history entry, then pass each
 * attachment name through GetImportFilePath and InsertAttachment, and return a success/message
 * dictionary instead of throwing. InsertAttachment stores each file's content once, keyed by its
 * SHA-1 hash, and links it to the note. AddAssetNewTicket, GetClients and SelectClient read values
 * from HttpContext.Current.Request and write a JsReturnObject as JSON to the current Page's
 * response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Vereyon.Web;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Creates a ticket, its optional team link, its first note, its CC relations and a
        /// TicketCreated history entry, then imports attachments onto that note. Exceptions are
        /// caught and returned as "success" false with a message. "ticketid" is the new id, or ""
        /// when no ticket row was inserted.
        /// </summary>
        private static Dictionary<string, object> CreateTicket(string subject, string description, string date, int clientid, string agentid, string typeid, string teamid, string stateid, string priorityid, List<string> attachmentList, string[] ccusers)
        {
            int ticketid;
            var message = "";
            ticketid = 0;
            var pl = new Dictionary<string, object> { };
            bool success = true;
            try
            {
                // A blank or whitespace subject is stored as a fixed placeholder, so the ticket
                // never has an empty subject.
                if (String.IsNullOrWhiteSpace(subject))
                {
                    subject = "No subject";
                }

                // Text counts as HTML only when it has more than two tag-like matches and also
                // contains one of the listed tags. Anything else gets its line breaks turned into
                // tags, e.g. "line1\r\nline2" becomes "line1</br>line2", while "<b>a</b>" (two
                // matches) is also converted. A null description throws and ends in the outer
                // catch.
                description = System.Text.RegularExpressions.Regex.Matches(description, "<.*?>").Count > 2
                && (description.Contains("<span", StringComparison.OrdinalIgnoreCase) || description.Contains("<div", StringComparison.OrdinalIgnoreCase)
                || description.Contains("<p", StringComparison.OrdinalIgnoreCase) || description.Contains("<br", StringComparison.OrdinalIgnoreCase)
                || description.Contains("<table", StringComparison.OrdinalIgnoreCase))
                    ? description
                    : description.Replace("\r\n", "</br>").Replace("\n", "</br>");
                // The date must match User.Current().DateTimeFormat exactly; otherwise a
                // FormatException is raised before any row is written.
                // DateTimeStyles.AdjustToUniversal converts the parsed value to UTC when the text
                // carries offset information.
                DateTime time = DateTime.ParseExact(date, User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);

                // Uses one fixed source value and a literal unflagged state; an empty agentid is
                // stored as NULL, any other text as given.
                string sql = "INSERT htblticket (subject,tickettypeid,ticketstateid,priority,fromuserid,agentid,flagged,date,sourceid) VALUES (@subject,@type,@state,@priority,@client,@agent,@flagged,@date,3)";
                // ExecuteInsert hands back the new ticket's id through ticketid, and every later
                // insert and update keys on that id.
                DB.ExecuteInsert(sql, out ticketid, new[] {
                    DB.NewDBParameter("@subject", subject),
                    DB.NewDBParameter("@type", typeid),
                    DB.NewDBParameter("@state", stateid),
                    DB.NewDBParameter("@priority", priorityid),
                    DB.NewDBParameter("@client", clientid),
                    DB.NewDBParameter("@agent", agentid == "" ? DBNull.Value : agentid),
                    DB.NewDBParameter("@flagged", false),
                    DB.NewDBParameter("@date", time)
                });
                // A teamid of "0" means no team, so no htblticketteam row is written.
                if (teamid != "0")
                {
                    DB.ExecuteNonQuery("INSERT htblticketteam (ticketid,teamid) VALUES (@ticketid,@teamid)", DB.NewDBParameter("@ticketid", ticketid),
                        DB.NewDBParameter("@teamid", teamid));
                }

                // The first note is written with the client as author and the same parsed time as
                // the ticket. Only the text returned by HtmlSanitizer.SanitizeHtml is stored.
                int noteid;
                sql = "INSERT htblnotes (ticketid,userid,date,note,notetype) VALUES (@ticketid,@userid,@date,@note,3)";
                DB.ExecuteInsert(sql, out noteid, DB.NewDBParameter("@ticketid", ticketid),
                    DB.NewDBParameter("@userid", clientid),
                    DB.NewDBParameter("@note", HtmlSanitizer.SanitizeHtml(description, new string[0])),
                    DB.NewDBParameter("@date", time)
                );

                // Adds one relation row per entry in ccusers; an empty array adds none.
                foreach (var userid in ccusers)
                {
                    DB.ExecuteNonQuery("INSERT htblticketuserrelation (ticketid, userid, type) VALUES (@ticketid, @userid, 1)", new[]
                    {
                        DB.NewDBParameter("@ticketid", ticketid),
                        DB.NewDBParameter("@userid", userid)
                    });
                }
                // Flags the ticket as changed from the website and stamps lastuserreply with the
                // database server's clock, not with the parsed date.
                DB.ExecuteNonQuery("UPDATE htblticket SET websitechange=1, lastuserreply=GETDATE() WHERE ticketid=@p2",
                    DB.NewDBParameter("@p2", ticketid)
                );

                // Reads the date back as the database stored it, so the history entry carries the
                // persisted value rather than the in-memory one.
                DateTime ticketDate = (DateTime)DB.ExecuteScalar("SELECT TOP 1 htblticket.date FROM htblticket WHERE htblticket.ticketid = @p1",
                    DB.NewDBParameter("@p1", ticketid)
                );

                var additionalData = new Dictionary<Enums.HistoryItem, object>
                {
                    { Enums.HistoryItem.NoteID, noteid },
                    { Enums.HistoryItem.Status, (int) Enums.HistoryStatus.New },
                    { Enums.HistoryItem.Date, ticketDate },
                    { Enums.HistoryItem.LuceneAdded, (int) Enums.LuceneAdded.Added }
                };

                // Written after the note insert so that NoteID in the history refers to an
                // existing note.
                Controllers.HistoryController.InsertHistory(Enums.HistoryType.TicketCreated, ticketid, additionalData, clientid);
                // Sets "updated" to the caller-supplied time, overriding nothing else set above.
                DB.ExecuteNonQuery("UPDATE htblticket SET updated = @p3 WHERE ticketid = @p2",
                    DB.NewDBParameter("@p2", ticketid),
                    DB.NewDBParameter("@p3", time)
                );

                // Attachment names are collected rather than aborting on the first failure. Blank
                // names are skipped, and each other name must resolve inside the import folder.
                string importfilemessage = "";
                foreach (var a in attachmentList)
                {
                    if (!String.IsNullOrWhiteSpace(a)) {
                        string thismessage = "";
                        FileStream file1 = null;
                        try
                        {
                            file1 = new FileStream(GetImportFilePath(a), FileMode.Open);
                            InsertAttachment(file1, noteid);
                        }
                        catch (Exception e)
                        {
                            // SQL errors come from InsertAttachment, which runs only after the
                            // stream opened, so file1 is set here. Error number 2627 is reported
                            // as an already-inserted attachment with the bare file name; other SQL
                            // errors use their message. Non-SQL messages get no " | " suffix, and
                            // GetImportFilePath's own message already ends with one.
                            if (e is SqlException)
                            {
                                if (((SqlException)e).Errors[0].Number == 2627)
                                {
                                    thismessage = "Could not import " + file1.Name.Split('\\').Last() + " : This attachment was already inserted. | ";
                                }
                                else
                                {
                                    thismessage = e.Message + " | ";
                                }
                            }
                            else
                            {
                                thismessage = e.Message;
                            }
                        }
                        importfilemessage += thismessage;
                        // Disposes the stream whether it was opened and closed, or never opened
                        // (null).
                        if (file1 != null)
                        {
                            file1.Dispose();
                        }
                    }
                }
                // Any collected attachment message marks the call failed and deletes the ticket
                // row just created.
                if (!String.IsNullOrWhiteSpace(importfilemessage))
                {
                    success = false;
                    message += "Something went wrong while importing the attachments. -> " + importfilemessage;

                    DB.ExecuteNonQuery("DELETE htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketid));
                }
                else
                {
                    // Any earlier text in message is kept after the success sentence.
                    message = "The creation was successful. " + message;
                }
            }
            catch (Exception ex)
            {
                message += ex.Message + " | ";
                success = false;
                ErrorLogging.LogToFile(ex);
            }
            pl.Add("success", success);
            // Trailing pipes and spaces are trimmed, e.g. "a | b | " becomes "a | b".
            pl.Add("message", message.TrimEnd(new char[] { '|', ' ' }));
            // ticketid stays 0 only when the failure came before the ticket insert returned an id.
            if (ticketid == 0)
            {
                pl.Add("ticketid", "");
            }
            else
            {
                pl.Add("ticketid", ticketid);
            }
            return pl;
        }

        /// <summary>
        /// Adds a public note to an existing ticket, records an AddedPublicNote history entry,
        /// updates the ticket's change fields and imports attachments onto the note. It returns the
        /// same success/message shape as CreateTicket, with "noteid" instead of "ticketid".
        /// </summary>
        private static Dictionary<string, object> CreateNote(int ticketID, string description, string date, int clientid, List<string> attachmentList)
        {
            string message = "";
            Dictionary<string, object> p1 = new Dictionary<string, object>();
            bool success = true;
            // Remains 0 if anything fails before the note insert assigns an id.
            int noteid = 0;
            {
                try
                {
                    // Same HTML-or-plain-text test as CreateTicket: more than two tag matches plus
                    // one of the listed tags keeps the text; otherwise newlines become tags.
                    description = System.Text.RegularExpressions.Regex.Matches(description, "<.*?>").Count > 2
                    && (description.Contains("<span", StringComparison.OrdinalIgnoreCase) || description.Contains("<div", StringComparison.OrdinalIgnoreCase)
                    || description.Contains("<p", StringComparison.OrdinalIgnoreCase) || description.Contains("<br", StringComparison.OrdinalIgnoreCase)
                    || description.Contains("<table", StringComparison.OrdinalIgnoreCase))
                        ? description
                        : description.Replace("\r\n", "</br>").Replace("\n", "</br>");
                    DateTime time = DateTime.ParseExact(date, User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
                    // The note is written with a different literal note type than a ticket's first
                    // note, and only the sanitized text is stored.
                    DB.ExecuteInsert("INSERT htblnotes (ticketid,userid,date,note,notetype) VALUES (@ticketid,@userid,@date,@note,1)", out noteid, DB.NewDBParameter("@ticketid", ticketID),
                        DB.NewDBParameter("@userid", clientid),
                        DB.NewDBParameter("@note", HtmlSanitizer.SanitizeHtml(description, new string[0])),
                        DB.NewDBParameter("@date", time)
                    );
                    DB.ExecuteNonQuery("UPDATE htblticket SET websitechange=1 WHERE ticketid=@p2",
                        DB.NewDBParameter("@p2", ticketID)
                    );

                    // Unlike CreateTicket, the history date is the parsed time itself, not a value
                    // re-read from the database.
                    Dictionary<Enums.HistoryItem, object> p2 = new Dictionary<Enums.HistoryItem, object> {
                        { Enums.HistoryItem.NoteID, noteid },
                        { Enums.HistoryItem.Status, (int) Enums.HistoryStatus.New },
                        { Enums.HistoryItem.Date, time },
                        { Enums.HistoryItem.LuceneAdded, (int) Enums.LuceneAdded.Added }
                    };
                    Controllers.HistoryController.InsertHistory(Enums.HistoryType.AddedPublicNote, ticketID, p2, clientid);

                    // Records the parsed time, the client as author of the latest note, and the
                    // server time as the latest user reply.
                    DB.ExecuteNonQuery("UPDATE htblticket SET updated = @p3, userid_lastnote = @p4, lastuserreply=GETDATE() WHERE ticketid = @p2",
                        DB.NewDBParameter("@p2", ticketID),
                        DB.NewDBParameter("@p3", time),
                        DB.NewDBParameter("@p4", clientid)
                    );

                    string importfilemessage = "";
                    // Same per-file import as in CreateTicket: blank names are skipped and
                    // failures are collected into importfilemessage.
                    foreach (var a in attachmentList)
                    {
                        if (!String.IsNullOrWhiteSpace(a))
                        {
                            string thismessage = "";
                            FileStream file1 = null;
                            try
                            {
                                file1 = new FileStream(GetImportFilePath(a), FileMode.Open);
                                InsertAttachment(file1, noteid);
                            }
                            catch (Exception e)
                            {
                                // Only InsertAttachment raises SqlException here, after the stream
                                // opened, so file1.Name is available for the 2627 message.
                                if (e is SqlException)
                                {
                                    if (((SqlException)e).Errors[0].Number == 2627)
                                    {
                                        thismessage = "Could not import " + file1.Name.Split('\\').Last() + " : This attachment was already inserted. | ";
                                    }
                                    else
                                    {
                                        thismessage = e.Message + " | ";
                                    }
                                }
                                else
                                {
                                    thismessage = e.Message;
                                }
                            }
                            importfilemessage += thismessage;
                            if (file1 != null)
                            {
                                file1.Dispose();
                            }
                        }
                    }
                    // Any attachment failure sets success to false and deletes the row of the
                    // ticket this note belongs to.
                    if (!String.IsNullOrWhiteSpace(importfilemessage))
                    {
                        success = false;
                        message += "Something went wrong while importing the attachments. -> " + importfilemessage;

                        DB.ExecuteNonQuery("DELETE htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketID));
                    }
                    else
                    {
                        message = "The creation was successful. " + message;
                    }
                }
                catch (Exception ex)
                {
                    // Errors before or outside the attachment loop are logged and returned; rows
                    // already written stay.
                    message += ex.Message + " | ";
                    success = false;
                    ErrorLogging.LogToFile(ex);
                }
                p1.Add("success", success);
                // Same trimming of the trailing " | " separators as in CreateTicket.
                p1.Add("message", message.TrimEnd(new char[] { '|', ' ' }));
                // The "noteid" value depends on ticketID, not on noteid: it is "" only for ticket
                // 0, otherwise the note id, which is 0 if the insert never ran.
                if (ticketID == 0)
                {
                    p1.Add("noteid", "");
                }
                else
                {
                    p1.Add("noteid", noteid);
                }
                return p1;
            }
        }

        /// <summary>
        /// Maps a file name to a full path inside the application's helpdesk\ticketimportfiles
        /// folder. GetFullPath collapses ".." segments before the prefix test, so "..\web.config"
        /// resolves above the folder and throws. An empty name resolves to the folder itself and
        /// fails the length test. The thrown message uses the same "Could not import ... | " format
        /// the callers collect.
        /// </summary>
        private static string GetImportFilePath(string name)
        {
            // The trailing backslash is kept by GetFullPath, so a sibling such as
            // "ticketimportfiles2\x" does not pass the StartsWith test below.
            string importFolder = Path.GetFullPath(HttpContext.Current.Server.MapPath("~") + @"\helpdesk\ticketimportfiles\");
            string fullPath = Path.GetFullPath(General.PathCombine(importFolder, name));
            if (fullPath.Length <= importFolder.Length || !fullPath.StartsWith(importFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Could not import " + name + " : The file is not in the import folder. | ");
            }
            return fullPath;
        }

        /// <summary>
        /// Stores one imported file for a note. It hashes the content, reuses an htblfiles row with
        /// the same hash or creates one under a new GUID, inserts the attachment link, and copies
        /// the file into the helpdesk files folder under that GUID. The stream is closed on every
        /// path; failures are rethrown for the caller to report.
        /// </summary>
        private static void InsertAttachment(FileStream file, int noteid)
        {
            HttpContext current = HttpContext.Current;
            string str;
            string str1;
            DataTable dataTable;
            try
            {
                using (System.Security.Cryptography.SHA1CryptoServiceProvider sHA1CryptoServiceProvider = new System.Security.Cryptography.SHA1CryptoServiceProvider())
                {
                    var stringBuilder = new StringBuilder();
                    // ComputeHash reads the stream from its current position to the end. Each byte
                    // becomes two lowercase hex digits, giving a 40-character string.
                    foreach (byte num in sHA1CryptoServiceProvider.ComputeHash(file))
                    {
                        stringBuilder.Append(num.ToString("x2").ToLower());
                    }
                    string str2 = stringBuilder.ToString();
                    // The new GUID is only used when no stored file has the same hash; otherwise
                    // it is replaced by the existing uid.
                    str = Guid.NewGuid().ToString();
                    dataTable = DB.ExecuteDataset("SELECT fileid, uid from htblfiles WHERE bithash=@bithash", DB.NewDBParameter("@bithash", str2));
                    int fileid;
                    // Identical content imported again reuses the first file's id and uid, so it
                    // is kept once on disk and linked from several notes.
                    if (dataTable.Rows.Count != 0)
                    {
                        fileid = int.Parse(dataTable.Rows[0]["fileid"].ToString());
                        str = dataTable.Rows[0]["uid"].ToString();
                    }
                    else
                    {
                        DB.ExecuteInsert("INSERT INTO htblfiles (uid, uploaded, bithash) VALUES (@uid, GetDate(), @bithash)", out fileid, DB.NewDBParameter("@uid", str),
                            DB.NewDBParameter("@bithash", str2)
                        );
                    }
                    // The stored file name is the text after the last backslash. The media type is
                    // looked up from the text after the last dot, e.g. "report.final.pdf" gives
                    // "pdf". Callers treat SQL error 2627 from this insert as an already-inserted
                    // attachment.
                    DB.ExecuteDataset("INSERT INTO htblattachements (noteid, fileid,mediatype,filename) VALUES (@noteid,@fileid,@mediatype,@filename)",
                        DB.NewDBParameter("@noteid", noteid),
                        DB.NewDBParameter("@fileid", fileid),
                        DB.NewDBParameter("@filename", file.Name.Split('\\').Last()),
                        DB.NewDBParameter("@mediatype", GetMimeType(file.Name.Split('.').Last()))
                     );
                    // The target folder is created on first use, so the copy below does not fail
                    // for a missing directory.
                    str1 = Enums.FolderMethods.GetPath(Enums.LSFolder.HelpdeskFiles);
                    if (!Directory.Exists(str1))
                    {
                        Directory.CreateDirectory(str1);
                    }
                    // Copies from the source path in file.Name, not from the stream. It is skipped
                    // when a file named by this uid already exists, which is the case for reused
                    // hashes.
                    if (!File.Exists(Path.Combine(str1, str)))
                    {
                        File.Copy(file.Name, Path.Combine(str1, str), true);
                    }
                    file.Close();
                }
            }
            catch
            {
                // Closes the stream before rethrowing, so the caller's later Dispose finds it
                // already closed.
                file.Close();
                throw;
            }
        }

        /// <summary>
        /// Reads a JSON array of asset ids from the "agentid" request value. For each id it writes
        /// a row of id, asset name, type icon and domain into the JSON response.
        /// </summary>
        private static void AddAssetNewTicket()
        {
            HttpContext httpContext = HttpContext.Current;
            var jsReturnObject = new Exclude.JsReturnObject();
            try
            {
                foreach (var str1 in new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<List<string>>(httpContext.Request["agentid"]))
                {
                    // Rows[0] throws when no asset matches the id; the catch turns that into an
                    // error response, and rows added before it are still sent.
                    DataTable dataTable = DB.ExecuteDataset("SELECT tblAssets.Domain, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon10 AS icon FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE assetID=@assetid",
                DB.NewDBParameter("@assetid", str1));
                    jsReturnObject.AddedRows.Add(
                        new[] {
                        str1,dataTable.Rows[0]["AssetName"].ToString(),
                        dataTable.Rows[0]["icon"].ToString(),
                        dataTable.Rows[0]["Domain"].ToString()
                         }
                    );
                }
            }
            catch (Exception ex)
            {
                // CustomException is not written to the log file; any other exception is. Both
                // kinds set Error and send the exception message.
                if (ex.GetType() != typeof(Exceptions.CustomException) && ex.GetType() != typeof(Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
            }
            // The response is written through the current handler cast to Page, so this only works
            // while a Page is handling the request.
            var p = (Page)HttpContext.Current.Handler;
            p.Response.Write(jsReturnObject.GetJson());
        }

        /// <summary>
        /// Searches helpdesk users, or helpdesk and AD users together, with optional filters, and
        /// sends one page of results as JSON. The total count of matching rows is sent alongside.
        /// </summary>
        private static void GetClients()
        {
            HttpContext current = HttpContext.Current;
            string search = "";
            string sql = "";
            var jsReturnObject = new Exclude.JsReturnObject();

            try
            {
                search = $"%{current.Request["s"]}%";


                // Pages are 1-based: length=10 and page=3 give start=20, so rows 20 to 29 are
                // sent. Missing or non-numeric values throw and produce an error response.
                var length = int.Parse(current.Request["length"]);
                var start = int.Parse(current.Request["page"]) * length - length;

                // Comma-separated ids are parsed to int, so only integers reach the NOT IN list
                // built below. Empty entries are dropped, and a non-numeric entry throws
                // FormatException.
                var excluded = string.IsNullOrEmpty(current.Request["excluded"]) ? new int[0] : current.Request["excluded"].Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries).Select(x => int.Parse(x)).ToArray();

                // Returns only helpdesk users, with isaduser fixed at 0 and no AD user id.
                if (current.Request["hdusersonly"] != null && current.Request["hdusersonly"] == "1")
                {
                    sql = @"SELECT *, 0 AS isaduser, null as ADUserID
                                FROM htblusers
                                WHERE  ";
                }
                else
                {
                    // The first branch starts from helpdesk users and fills empty fields from a
                    // matching AD user. The second starts from AD users and prefers their values.
                    // Both drop users whose address belongs to a row in htblemailaccounts, and
                    // DISTINCT removes rows the union still repeats.
                    sql = @"SELECT DISTINCT * FROM (SELECT htblusers.userid,
				                tblADusers.ADUserID,
                                CASE WHEN htblusers.Userdomain = '' OR htblusers.Userdomain IS NULL THEN tblADusers.Userdomain ELSE htblusers.Userdomain END AS Userdomain, 
                                CASE WHEN htblusers.Username = '' OR htblusers.Username IS NULL THEN tblADusers.Username ELSE htblusers.Username END AS Username, 
                                CASE WHEN htblusers.email = '' OR htblusers.email IS NULL THEN tblADusers.Email ELSE htblusers.email END AS email, 
                                CASE WHEN htblusers.name = '' OR htblusers.name IS NULL THEN tblADusers.Displayname ELSE htblusers.name END AS name,
                                CASE WHEN tblADusers.Username IS NULL THEN 0 ELSE 1 END AS isaduser
                                FROM htblusers
                                LEFT JOIN tblADusers ON tblADusers.Userdomain = htblusers.userdomain AND tblADusers.Username = htblusers.username
                                LEFT OUTER JOIN htblemailaccounts ON htblemailaccounts.address = htblusers.email OR htblemailaccounts.address = tblADusers.Email 
                                WHERE htblemailaccounts.accountid IS NULL
                                union
                                SELECT htblusers.userid,
								tblADusers.ADUserID,
                                tblADusers.Userdomain, 
								tblADusers.Username, 
                                CASE WHEN tblADusers.email = '' OR tblADusers.email IS NULL THEN htblusers.Email ELSE tblADusers.email END AS email, 
                                CASE WHEN tblADusers.name = '' OR tblADusers.name IS NULL THEN htblusers.name ELSE tblADusers.Displayname END AS name,
                                1 AS isaduser
                                FROM tblADusers
                                LEFT JOIN htblusers ON htblusers.userdomain = tblADusers.Userdomain AND htblusers.username = tblADusers.Username
                                LEFT OUTER JOIN htblemailaccounts ON htblemailaccounts.address = htblusers.email OR htblemailaccounts.address = tblADusers.Email 
                                WHERE htblemailaccounts.accountid IS NULL
                                ) AS users WHERE  ";
                }

                // Each optional filter ends with " AND " so the fixed clause appended last always
                // completes the WHERE. A missing "s" is not equal to "" either, so the filter is
                // added with "%%".
                if (current.Request["s"] != "")
                {
                    sql += "(name like @search OR email like @search OR (userdomain + '\\' + username) like @search) AND ";
                }

                if (current.Request["domonly"] != null && current.Request["domonly"] == "1")
                {
                    sql += "userdomain <> '' AND username <> '' AND userdomain IS NOT NULL AND username IS NOT NULL AND ";
                }

                // Excludes the ticket's requester and users already related to that ticket, so
                // they are not offered again.
                if (current.Request["ccuserstid"] != null && !String.IsNullOrEmpty(current.Request["ccuserstid"]))
                {
                    sql += " userid NOT IN (SELECT fromuserid AS userid FROM htblticket WHERE ticketid = @ccuserstid UNION SELECT userid FROM htblticketuserrelation WHERE ticketid = @ccuserstid) AND ";
                }

                if (excluded.Length > 0)
                {
                    sql += " userid NOT IN (" + String.Join(",", excluded) + ") AND ";
                }

                // Drops user ids of zero or below but keeps NULL ids, which come from AD users
                // with no helpdesk row.
                sql += "(userid > 0 OR userid IS NULL) ORDER BY name ASC, Username ASC";

                // When ccuserstid is absent it is passed as "", and the query text does not
                // reference it in that case.
                var ds = DB.ExecuteDataset(sql, true, DB.NewDBParameter("@search", search), DB.NewDBParameter("@ccuserstid", current.Request["ccuserstid"] ?? ""));
                // Emsg holds the total number of matching rows before paging, not an error text.
                jsReturnObject.Emsg = ds.Rows.Count.ToString();
                // Stops at the page end or at the last row, so the final page may be shorter than
                // length.
                for (int i = start; i < start + length && i < ds.Rows.Count; i++)
                {
                    var row = ds.AsEnumerable().ElementAt(i);
                    // Name, domain, username and email are HTML-encoded; the ids and the isaduser
                    // flag are sent as plain strings.
                    jsReturnObject.AddedRows.Add(
                        new[] {
                            row["userid"].ToString(),
                            row["aduserid"].ToString(),
                            HttpUtility.HtmlEncode(row["name"].ToString()),
                            HttpUtility.HtmlEncode(row["userdomain"]),
                            HttpUtility.HtmlEncode(row["username"]),
                            HttpUtility.HtmlEncode(row["email"]),
                            row["isaduser"].ToString()
                        }
                    );
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(Exceptions.CustomException) && ex.GetType() != typeof(Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
            }

            var p = (Page)HttpContext.Current.Handler;
            p.Response.Write(jsReturnObject.GetJson());
        }

        /// <summary>
        /// Turns each AD user id in "adclientid" into a new helpdesk user, adds the new ids to the
        /// comma list in "clientid", and sends the helpdesk data for every id in that list as JSON.
        /// </summary>
        private static void SelectClient()
        {
            DataRow dataRow;
            HttpContext current = HttpContext.Current;
            var jsReturnObject = new Exclude.JsReturnObject();
            string str;
            str = current.Request["clientid"];
            string username;
            string str1 = current.Request["adclientid"];
            // Runs outside the try, so a missing "adclientid" throws here and no JSON is written.
            string[] strArrays = str1.Split(new char[] { ',' });
            if (str1 != "")
            {
                foreach (string str2 in strArrays)
                {
                    DataRow row = DB.ExecuteDataset("SELECT username, userdomain, Displayname, Email, UPN, Description, Telephone, Fax, Mobile, Company, Department, Street, Zip, City, Country FROM tblADusers WHERE aduserid=@aduserid",
                    DB.NewDBParameter("@aduserid", str2)).Rows[0];
                    username = (!(row["Displayname"] != DBNull.Value) || (string)row["Displayname"] == "" ?
                        string.Concat(row["userdomain"], "\\", row["username"]) :
                        (string)row["Displayname"]);
                    string username1 = row["Email"].ToString();
                    // An email already held by any helpdesk user is stored as empty for the new
                    // user, so no email ends up on two helpdesk users.
                    if (DB.ExecuteDataset("SELECT userid FROM htblusers WHERE email = @email", DB.NewDBParameter("@email", username1)).Rows.Count > 0)
                    {
                        username1 = "";
                    }
                    // The address joins Street, Zip and City with single spaces, and the language
                    // is the default translation language. The new userid comes back in num.
                    DB.ExecuteInsert("INSERT INTO htblusers(username, userdomain, name, email, upn, description, telephone, fax, mobile, company, department, address, language) VALUES (@username,@userdomain,@name, @email, @upn, @description, @telephone, @fax, @mobile, @company, @department,@address, @language)", out int num, DB.NewDBParameter("@username", row["username"]),
                        DB.NewDBParameter("@userdomain", row["userdomain"]),
                        DB.NewDBParameter("@name", username),
                        DB.NewDBParameter("@email", username1),
                        DB.NewDBParameter("@upn", row["UPN"]),
                        DB.NewDBParameter("@description", row["Description"]),
                        DB.NewDBParameter("@telephone", row["Telephone"]),
                        DB.NewDBParameter("@fax", row["Fax"]),
                        DB.NewDBParameter("@mobile", row["Mobile"]),
                        DB.NewDBParameter("@company", row["Company"]),
                        DB.NewDBParameter("@department", row["Department"]),
                        DB.NewDBParameter("@address", string.Concat(row["Street"], " ", row["Zip"], " ", row["City"])),
                        DB.NewDBParameter("@language", LS.Controllers.TranslationController.GetDefaultLanguage().Id)
                     );
                    // Builds a comma list, e.g. clientid "5" plus new ids 12 and 13 gives
                    // "5,12,13".
                    if (str != "")
                    {
                        str += ",";
                    }
                    str = string.Concat(str, num);
                }
            }
            try
            {
                // Each id is parsed and looked up; a non-numeric id or an unknown userid throws
                // and turns the response into an error.
                if (str != "")
                {
                    string[] strArrays1 = str.Split(new char[] { ',' });
                    for (int i = 0; i < strArrays1.Length; i++)
                    {
                        string str3 = strArrays1[i];
                        dataRow = DB.ExecuteDataset("SELECT htblusers.userid, htblusers.name, htblusers.userdomain, htblusers.email, htblusers.username FROM htblusers WHERE htblusers.userid = @p1",
                        DB.NewDBParameter("@p1", int.Parse(str3))).Rows[0];
                        // Sends five columns in query order, userid, name, domain, email and
                        // username, each HTML-encoded.
                        jsReturnObject.AddedRows.Add(
                            new[] {
                            HttpUtility.HtmlEncode(dataRow[0].ToString()),
                            HttpUtility.HtmlEncode(dataRow[1].ToString()),
                            HttpUtility.HtmlEncode(dataRow[2].ToString()),
                            HttpUtility.HtmlEncode(dataRow[3].ToString()),
                            HttpUtility.HtmlEncode(dataRow[4].ToString())
                            }
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(Exceptions.CustomException) && ex.GetType() != typeof(Exceptions.CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
            }
            var p = (Page)HttpContext.Current.Handler;
            p.Response.Write(jsReturnObject.GetJson());
        }
    }
}
