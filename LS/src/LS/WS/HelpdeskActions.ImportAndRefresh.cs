/*
 * Imports helpdesk tickets from an uploaded CSV file, and runs the background loops that keep
 * application-wide state current. The import works in two passes over the parsed rows. First,
 * CreateTicketTest and CreateNoteTest check each ticket row and its following note rows, and the
 * resolved ids and dates they return are written back into those rows. Only if that pass reports
 * no errors does a second pass create tickets, custom field values and notes from the rewritten
 * cells. It collects the new ticket ids so the end step can either delete them all or queue their
 * history for indexing. RefreshCacheData and RefreshData are endless loops that take the
 * HttpContext as their thread argument and store their results in HttpContext.Current.Application.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using LS.Controllers;
using System.Text.RegularExpressions;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        #region public
        /// <summary>
        /// Reads the first posted file from the current request and always ends by writing one JSON
        /// object to the response. The object carries an error flag, up to 200 per-row errors, an
        /// overall message, the count of imported tickets and the count of failed tickets. Nothing
        /// is returned to the caller, and a request with no posted file fails at the Files[0]
        /// lookup.
        /// </summary>
        private static void ImportTickets()
        {
            HttpContext ctx = HttpContext.Current;
            List<string[]> rows = new List<string[]>();
            bool anyErrors = false;
            string message = "";

            message = "";
            anyErrors = false;
            HttpPostedFile aFileInput = ctx.Request.Files[0];
            Dictionary<string, object> createTicketResult;
            string filesUploaded = "";

            rows = new List<string[]>();

            //clear the response
            ctx.Response.Clear();
            // Counts tickets that were created in the second pass together with all their notes.
            int added = 0;

            // Counts tickets that failed, either in the test pass or in the creating pass; each
            // failed ticket with its notes adds one.
            int errors = 0;
            List<int> rowsProcessedWithErrors = new List<int>();
            Dictionary<int, string> rowErrors = new Dictionary<int, string>();
            // Holds every ticket id that the second pass gets back, whether or not that row went
            // on to succeed. The final step uses it to delete the tickets after any error, or to
            // reset their indexing flag after a clean run.
            List<int> ticketsToDelete = new List<int>();
            // A zero-length upload skips all parsing and goes to the file size message in the else
            // branch.
            if (aFileInput.ContentLength > 0)
            {
                try
                {
                    // The extension check ignores case, so ".CSV" passes. Any other extension
                    // throws into the outer catch, which logs the error and returns its text as
                    // the message.
                    if (Path.GetExtension(aFileInput.FileName).ToLower() != ".csv")
                    {
                        filesUploaded += "Only file extension .csv allowed.";

                        throw new LS.Exceptions.CustomException(filesUploaded, "");
                    }
                    else
                    {
                        rows = General.ParseCSV(aFileInput.InputStream, -1);
                    }

                    aFileInput.InputStream.Close();

                    // Header cells 0–7 are indexed directly, so an empty file or a header with
                    // fewer than eight cells throws into the outer catch. Cells 8–15 default to ""
                    // when absent, so they are reported as missing columns instead of throwing.
                    string data0 = rows[0][0].ToLower().Trim();
                    string data1 = rows[0][1].ToLower().Trim();
                    string data2 = rows[0][2].ToLower().Trim();
                    string data3 = rows[0][3].ToLower().Trim();
                    string data4 = rows[0][4].ToLower().Trim();
                    string data5 = rows[0][5].ToLower().Trim();
                    string data6 = rows[0][6].ToLower().Trim();
                    string data7 = rows[0][7].ToLower().Trim();
                    string data8 = rows[0].Length > 8 ? rows[0][8].ToLower().Trim() : "";
                    string data9 = rows[0].Length > 9 ? rows[0][9].ToLower().Trim() : "";
                    string data10 = rows[0].Length > 10 ? rows[0][10].ToLower().Trim() : "";
                    string data11 = rows[0].Length > 11 ? rows[0][11].ToLower().Trim() : "";
                    string data12 = rows[0].Length > 12 ? rows[0][12].ToLower().Trim() : "";
                    string data13 = rows[0].Length > 13 ? rows[0][13].ToLower().Trim() : "";
                    string data14 = rows[0].Length > 14 ? rows[0][14].ToLower().Trim() : "";
                    string data15 = rows[0].Length > 15 ? rows[0][15].ToLower().Trim() : "";

                    List<int> customFieldsIds = new List<int>();

                    var success = true;
                    List<string> missing = new List<string>();

                    // Headers are compared after lowercasing and trimming, so " Subject" matches.
                    // Every mismatch is collected before failing, so one message names all the bad
                    // columns, for example "missing Priority column, missing State column".
                    if (data0 != "old_ticket_id") { missing.Add("missing OLD_TICKET_ID column"); success = false; }
                    if (data1 != "subject") { missing.Add("missing Subject column"); success = false; }
                    if (data2 != "description") { missing.Add("missing Description column"); success = false; }
                    if (data3 != "date") { missing.Add("missing Date column"); success = false; }
                    if (data4 != "userdisplayname") { missing.Add("missing UserDisplayname column"); success = false; }
                    if (data5 != "userdomain") { missing.Add("missing UserDomain column"); success = false; }
                    if (data6 != "username") { missing.Add("missing UserName column"); success = false; }
                    if (data7 != "useremail") { missing.Add("missing UserEmail column"); success = false; }
                    if (data8 != "agentdomain") { missing.Add("missing AgentDomain column"); success = false; }
                    if (data9 != "agentusername") { missing.Add("missing AgentUsername column"); success = false; }
                    if (data10 != "agentemail") { missing.Add("missing AgentEmail column"); success = false; }
                    if (data11 != "priority") { missing.Add("missing Priority column"); success = false; }
                    if (data12 != "state") { missing.Add("missing State column"); success = false; }
                    if (data13 != "type") { missing.Add("missing Type column"); success = false; }
                    if (data14 != "attachments") { missing.Add("missing Attachments column"); success = false; }
                    if (data15 != "ccusers") { missing.Add("missing CCUsers column"); success = false; }

                    if (success)
                    {
                        // The working copies are kept in a fixed order: clients, agents, ticket
                        // types, teams, states, priorities. One array is passed by ref to every
                        // test call, so whatever a test call changes in it carries over to the
                        // rows after it.
                        object[] cachedData = new object[] { ClientController.GetClonedCachedClients(), AgentController.GetClonedCachedAgents(), TicketTypeController.GetClonedCachedTicketTypes(), TeamController.GetClonedCachedTeams(), StateController.GetClonedCachedStates(), PriorityController.GetClonedCachedPriorities() };

                        DataTable dtCustomField;
                        int oldTicketIdCustomField;
                        // The OLD_TICKET_ID custom field is looked up once per import and inserted
                        // if it is absent. Each ticket created later stores the CSV's first column
                        // under this field id.
                        dtCustomField = DB.ExecuteDataset("SELECT fieldid FROM htblcustomfields WHERE name = 'OLD_TICKET_ID'");
                        oldTicketIdCustomField = 0;
                        if (dtCustomField.Rows.Count > 0)
                        {
                            oldTicketIdCustomField = (int)dtCustomField.Rows[0][0];
                        }
                        else
                        {
                            DB.ExecuteInsert("INSERT htblcustomfields (name, type, labeltext, editable) VALUES ('OLD_TICKET_ID', 8, 'Keeps track of imported tickets', 0)", out oldTicketIdCustomField);
                        }
                        DataTable dtFind;
                        // Columns from index 16 onward name further custom fields. The scan stops
                        // at the first placeholder name or blank header, so customFieldsIds[k]
                        // lines up with column 16 + k. For example, headers "Location", "Cost", ""
                        // give two ids. An unknown name aborts the whole import before any data
                        // row is read.
                        for (int d = 16; d < rows[0].Length; d++)
                        {
                            //check if any of the cells has a label that equals the dynamic field stuff. if so, break the for
                            if (rows[0][d] == "CUST_FIELDNAME_1" || rows[0][d] == "CUST_FIELDNAME_2" || string.IsNullOrWhiteSpace(rows[0][d]))
                                break;

                            dtFind = DB.ExecuteDataset("SELECT fieldid FROM htblcustomfields WHERE name = @p1",
                                                            DB.NewDBParameter("@p1", rows[0][d]));

                            if (dtFind.Rows.Count == 0)
                            {
                                throw new LS.Exceptions.CustomException("The custom field '" + rows[0][d] + "' does not exist.", "");
                            }
                            else
                            {

                                customFieldsIds.Add(int.Parse(dtFind.Rows[0]["fieldid"].ToString()));
                            }
                        }

                        List<string> usersAdded = new List<string>();

                        // First pass: validation only. No tickets are created here. It fills
                        // rowErrors and rewrites the cells of rows that pass.
                        for (int i = 1; i < rows.Count; i++)
                        {
                            // A row whose non-empty id equals the previous row's id is a note and
                            // is handled by the inner loop of its ticket, so it is skipped here.
                            // The check looks only at the row just before it, so a ticket's rows
                            // must be adjacent. In the id sequence A, A, B, A, the final A starts
                            // a new ticket.
                            if (i > 1 && !string.IsNullOrWhiteSpace(rows[i][0]) && rows[i - 1][0] == rows[i][0])
                            {
                                continue;
                            }

                            try
                            {
                                data0 = rows[i][0].Trim();
                                data1 = rows[i][1].Trim();
                                data2 = rows[i][2].Trim();
                                data3 = rows[i][3].Trim();
                                data4 = rows[i][4].Trim();
                                data5 = rows[i][5].Trim();
                                data6 = rows[i][6].Trim();
                                data7 = rows[i][7].Trim();
                                // Columns 8, 9, 10 and 14 accept a lone "-" as an empty value.
                                data8 = (rows[i].Length > 8 ? rows[i][8] : "").Trim();
                                if (data8 == "-")
                                {
                                    data8 = "";
                                }
                                data9 = (rows[i].Length > 9 ? rows[i][9] : "").Trim();
                                if (data9 == "-")
                                {
                                    data9 = "";
                                }
                                data10 = (rows[i].Length > 10 ? rows[i][10] : "").Trim();
                                if (data10 == "-")
                                {
                                    data10 = "";
                                }
                                data11 = (rows[i].Length > 11 ? rows[i][11] : "").Trim();
                                data12 = (rows[i].Length > 12 ? rows[i][12] : "").Trim();
                                data13 = (rows[i].Length > 13 ? rows[i][13] : "").Trim();
                                data14 = (rows[i].Length > 14 ? rows[i][14] : "").Trim();
                                if (data14 == "-")
                                {
                                    data14 = "";
                                }
                                data15 = (rows[i].Length > 15 ? rows[i][15] : "").Trim();

                                // The first row whose first four cells are blank ends the pass.
                                // Any rows after a blank line are never read.
                                if (string.IsNullOrWhiteSpace(data0) && string.IsNullOrWhiteSpace(data1) && string.IsNullOrWhiteSpace(data2) && string.IsNullOrWhiteSpace(data3))
                                    break;

                                // The agent email (data10) is passed after the attachment list.
                                // The attachment and CC cells are split on "|" with empty entries
                                // dropped, so "a.png||b.png" yields two names.
                                createTicketResult = CreateTicketTest(data1, data2, data3, data4, data5, data6, data7, data8, data9, data11, data12, data13, data14.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList(), data10, data15.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries), ref cachedData, ref usersAdded);

                                if (bool.Parse(createTicketResult["success"].ToString()))
                                {
                                    // Cells 3–10 are overwritten with the values the test
                                    // resolved, such as the client id, agent id and state id. The
                                    // second pass reads these cells and not the original CSV text,
                                    // which is why it can parse rows[i][4] as an int.
                                    rows[i][3] = createTicketResult["date"].ToString();
                                    rows[i][4] = createTicketResult["clientid"].ToString();
                                    rows[i][5] = createTicketResult["agentid"].ToString();
                                    rows[i][6] = createTicketResult["typeid"].ToString();
                                    rows[i][7] = createTicketResult["teamid"].ToString();
                                    rows[i][8] = createTicketResult["stateid"].ToString();
                                    rows[i][9] = createTicketResult["priorityid"].ToString();
                                    rows[i][10] = createTicketResult["ccusers"].ToString();

                                    bool errorOccurred = false;
                                    Dictionary<string, object> result;

                                    // Note rows are the rows that follow and share the ticket's
                                    // non-empty id. The loop stops at the first different id or
                                    // the first failure. A ticket with a blank id gets no notes.
                                    for (int n = i + 1; n < rows.Count; n++)
                                    {
                                        if (errorOccurred || string.IsNullOrWhiteSpace(rows[i][0]) || rows[i][0] != rows[n][0])
                                        {
                                            break;
                                        }

                                        // A note takes its values from cells 2–7 of its own row.
                                        // Its attachment list is empty when column 14 is missing
                                        // or holds "-".
                                        result = CreateNoteTest(rows[n][2], rows[n][3], rows[n][4], rows[n][5], rows[n][6], rows[n][7], rows[n].Length > 14 && rows[n][14] != "-" ? rows[n][14].Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList() : new List<string>(), ref cachedData);
                                        if (bool.Parse(result["success"].ToString()) == false)
                                        {
                                            rowErrors.Add(n + 1, result["message"].ToString());
                                            errorOccurred = true;
                                            break;
                                        }
                                        else
                                        {
                                            // A valid note row gets its cells 3 and 4 replaced
                                            // with the resolved date and client id, which the
                                            // second pass passes to CreateNote.
                                            rows[n][3] = result["date"].ToString();
                                            rows[n][4] = result["clientid"].ToString();
                                        }
                                    }
                                    // A ticket with a failing note counts as one failure, no
                                    // matter how many notes come after it.
                                    if (errorOccurred)
                                    {
                                        errors++;
                                        message = "Tickets could not be imported.";
                                        anyErrors = true;
                                    }
                                }
                                else
                                {
                                    rowErrors.Add(i + 1, createTicketResult["message"].ToString());
                                    message = "Tickets could not be imported.";
                                    anyErrors = true;
                                    errors++;
                                }
                            }
                            catch (System.Exception err)
                            {
                                // Unexpected exceptions are stored under index i rather than i +
                                // 1. The exception text replaces the overall message.
                                rowErrors.Add(i, err.Message);

                                message = err.Message;
                                anyErrors = true;
                            }

                        }

                        // Second pass: runs only when every row passed the test pass. It creates
                        // the tickets, custom field values and notes from the rewritten cells.
                        if (!anyErrors)
                        {
                            for (int i = 1; i < rows.Count; i++)
                            {
                                if (i > 1 && !string.IsNullOrWhiteSpace(rows[i][0]) && rows[i - 1][0] == rows[i][0])
                                {
                                    continue;
                                }

                                try
                                {
                                    data0 = rows[i][0];
                                    data1 = rows[i][1];
                                    data2 = rows[i][2];
                                    data3 = rows[i][3];

                                    // From here on the cells already hold values rewritten by the
                                    // first pass. The same blank-row rule ends this pass at the
                                    // same row.
                                    if (string.IsNullOrEmpty(data0) && string.IsNullOrEmpty(data1) && string.IsNullOrEmpty(data2) && string.IsNullOrEmpty(data3))
                                        break;

                                    int clientid = int.Parse(rows[i][4]);

                                    data5 = rows[i][5];
                                    data6 = rows[i][6];
                                    data7 = rows[i][7];
                                    data8 = rows[i][8];
                                    data9 = rows[i][9];
                                    data10 = rows[i][10];
                                    data14 = rows[i].Length > 14 ? rows[i][14] : "";
                                    if (data14 == "-")
                                    {
                                        data14 = "";
                                    }

                                    if (string.IsNullOrWhiteSpace(data0) && string.IsNullOrWhiteSpace(data1) && string.IsNullOrWhiteSpace(data2) && string.IsNullOrWhiteSpace(data3))
                                        break;

                                    // Cells 5–9 now hold the ids resolved in the first pass. Cell
                                    // 10 holds the CC value that CreateTicketTest returned, split
                                    // again on "|".
                                    Dictionary<string, object> resultData = CreateTicket(data1, data2, data3, clientid, data5, data6, data7, data8, data9, data14.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList(), data10.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries));

                                    // The id is recorded before success is checked, so a ticket id
                                    // that comes back with a failure is still removed on rollback.
                                    if (!string.IsNullOrWhiteSpace(resultData["ticketid"].ToString()))
                                        ticketsToDelete.Add((int)resultData["ticketid"]);

                                    if (bool.Parse(resultData["success"].ToString()))
                                    {
                                        // x walks the custom field columns in step with
                                        // customFieldsIds. A blank cell skips its insert but still
                                        // moves x on, and a shorter row stops the loop. Example:
                                        // ids [5, 9] with column 16 = "North" and column 17 = ""
                                        // give a single insert of (ticket, 5, "North").
                                        int x = 0;
                                        foreach (int cf in customFieldsIds)
                                        {
                                            if (rows[i].Length > (16 + x))
                                            {
                                                if (!string.IsNullOrWhiteSpace(rows[i][16 + x]))
                                                    DB.ExecuteNonQuery("INSERT htblticketcustomfield (ticketid, fieldid, data) VALUES (@p1,@p2,@p3)",
                                                        DB.NewDBParameter("@p1", (int)resultData["ticketid"]),
                                                        DB.NewDBParameter("@p2", cf),
                                                        DB.NewDBParameter("@p3", rows[i][16 + x]));
                                                x++;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        // Every created ticket gets its original id from column 0,
                                        // stored under the OLD_TICKET_ID field, even when that
                                        // value is blank.
                                        DB.ExecuteNonQuery("INSERT htblticketcustomfield (ticketid, fieldid, data) VALUES (@p1,@p2,@p3)",
                                                            DB.NewDBParameter("@p1", (int)resultData["ticketid"]),
                                                            DB.NewDBParameter("@p2", oldTicketIdCustomField),
                                                            DB.NewDBParameter("@p3", data0));

                                        bool errorOccurred = false;
                                        Dictionary<string, object> result;

                                        // The notes are created against the new ticket id with the
                                        // date and client id written in the first pass. The first
                                        // failing note stops this ticket's notes.
                                        for (int n = i + 1; n < rows.Count; n++)
                                        {
                                            if (errorOccurred || string.IsNullOrWhiteSpace(rows[i][0]) || rows[i][0] != rows[n][0])
                                            {
                                                break;
                                            }

                                            //Create note
                                            result = CreateNote((int)resultData["ticketid"], rows[n][2], rows[n][3],
                                                int.Parse(rows[n][4]), rows[n].Length > 14 && rows[n][14] != "-" ? rows[n][14].Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries).ToList() : new List<string>());

                                            if (bool.Parse(result["success"].ToString()) == false)
                                            {
                                                rowErrors.Add((n + 1), result["message"].ToString());
                                                errorOccurred = true;
                                                break;
                                            }
                                        }
                                        if (!errorOccurred)
                                        {
                                            added++;
                                        }
                                        else
                                        {
                                            errors++;
                                            message = "Tickets could not be imported.";
                                            anyErrors = true;
                                        }
                                    }
                                    else
                                    {
                                        rowErrors.Add(i + 1, resultData["message"].ToString());
                                        message = "Tickets could not be imported.";
                                        anyErrors = true;
                                        errors++;
                                    }
                                }
                                catch (System.Exception err)
                                {
                                    rowErrors.Add(i, err.Message);

                                    message = err.Message;
                                    anyErrors = true;
                                }

                            }
                        }
                        // One log entry is written for each import that passed the header check,
                        // with ", failed" added when any row error occurred.
                        Controllers.LoggingController.InsertLogItem(LS.Enums.LogAction.Added, "Imported a .CSV-file containing tickets. (Import tickets)"
                            + (anyErrors ? ", failed" : ""),
                            User.Current());
                    }
                    else
                    {
                        // The thrown message lists every header mismatch collected above and
                        // reaches the response through the outer catch.
                        throw new ArgumentException("The csv-file has a wrong format: " + string.Join(", ", missing) + ".");
                    }
                }

                catch (System.Exception ex)
                {
                    // File-level failures end here. These are a wrong extension, a short header,
                    // an unknown custom field and a header mismatch. The exception is logged, and
                    // its text becomes the response message.
                    ErrorLogging.LogToFile(ex, "");
                    anyErrors = true;
                    message = ex.Message;
                }
            }
            else
            {
                // Reached only for a zero-length upload. The message quotes the MaxFileSize
                // application setting.
                message = "Filesize has to be between 0MB and " + ctx.Application["MaxFileSize"] + "MB.";
                anyErrors = true;
            }

            // After any error, every ticket created in the second pass is deleted, so a failed
            // import leaves no htblticket rows behind. After a clean run, the tickets' history
            // rows get luceneadded = 0, which is the condition RefreshData counts for its
            // BuildingIndex flag.
            if (anyErrors)
            {
                foreach (int ticketid in ticketsToDelete)
                {
                    DB.ExecuteNonQuery("DELETE FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid));
                }
            }
            else
            {
                foreach (int ticketid in ticketsToDelete)
                {
                    DB.ExecuteNonQuery("UPDATE htblhistory SET luceneadded = 0 WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid));
                }
            }

            // Builds the rowerrors array entries, capped at 200. With 250 errors, 200 entries are
            // written, then the 201st key gets an entry reading "50 more errors." and the loop
            // stops.
            StringBuilder errorBuilder = new StringBuilder();
            int j = 1;
            foreach (int key in rowErrors.Keys)
            {

                if (j > 200)
                {
                    if (rowErrors.Count > 200)
                        errorBuilder.Append("{\"rowNumber\": " + key + ",\"message\": \"" + (rowErrors.Count - 200) + " more errors.\"},");
                    break;
                }
                string rowMessage = rowErrors[key];
                // Backslashes are doubled and CRLF pairs are removed so the text can sit inside a
                // JSON string.
                rowMessage = rowMessage.Replace("\\", "\\\\");
                rowMessage = Regex.Replace(rowMessage, @"\r\n", "");
                errorBuilder.Append("{\"rowNumber\": " + key + ",\"message\": \"" + rowMessage + "\"},");
                j++;
            }

            // Removes the comma left after the last entry so the array stays valid JSON.
            string errors2 = errorBuilder.ToString().TrimEnd(',');

            message = message.Replace("\\", "\\\\");   //json error
            message = Regex.Replace(message, @"\r\n", "");  //json error

            // The JSON is built by string concatenation. "success" is the count of imported
            // tickets and "failure" is the count of failed ones.
            ctx.Response.Write("{ \"error\":" + anyErrors.ToString().ToLower()
                + ", \"rowerrors\" : [" + errors2
                + "] , \"message\":\"" + message
                + "\", \"success\":" + added + ", \"failure\":" + errors + ", \"failedRows\":\"" + string.Join(",", rowsProcessedWithErrors.ToArray()) + "\"}");
        }
        #endregion

        #region internal
        /// <summary>
        /// Thread entry point that never returns. The HttpContext arrives as the thread argument
        /// and is attached to this thread so the Application state is reachable. The invariant
        /// culture makes parsing and formatting independent of the server locale. Each pass
        /// refreshes the license, mail server and scan server state and the cached events. Active
        /// Directory groups are refreshed at most once a day, and old events are cleaned up every
        /// eleventh pass. A failure in one step skips the rest of that pass, and the loop goes on
        /// after the sleep.
        /// </summary>
        internal static void RefreshCacheData(object data)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            HttpContext.Current = (HttpContext)(data);
            int z = 0;
            // Starting 25 hours in the past makes the very first pass load the AD groups.
            DateTime ADDomainsUpdated = DateTime.Now.AddHours(-25);
            while (true)
            {
                try
                {
                    if (ADDomainsUpdated.AddHours(24) < DateTime.Now)
                    {
                        ADDomainsUpdated = DateTime.Now;
                        // SetADDomains catches its own errors, but not a missing directory library (Mono has no
                        // AccountManagement): that throws as it is called, so it is logged here and the pass goes on.
                        try { SetADDomains(); }
                        catch (System.Exception ex) { ErrorLogging.LogToFile(ex, "SetADDomains"); }
                    }
                    UpdateLicense();
                    RefreshMailServers();
                    RefreshScanServers();
                    EventController.RefreshCachedEvents();
                    // The counter only advances when the pass gets this far without throwing.
                    // EventsCleanup runs when it passes 10, that is on every 11th good pass, about
                    // every 11 minutes.
                    z++;
                    if (z > 10)
                    {
                        z = 0;
                        EventsCleanup();

                    }
                }
                catch (System.Exception ex)
                {
                    ErrorLogging.LogToFile(ex, "RefreshCacheData");
                }
                finally
                {
                    // The sleep sits in finally, so a pass that fails still waits 60 seconds
                    // before the next one.
                    System.Threading.Thread.Sleep(60000);
                }
            }
        }

        /// <summary>
        /// Rebuilds the license from database data and replaces the cached License item on each
        /// pass.
        /// </summary>
        private static void UpdateLicense()
        {
            var licenseController = new LicenseController(new LS.DAL.ConfigRepository());
            var license = licenseController.CreateLicenseWithDbData();
            CacheController.SetCacheItem(LS.Enums.CacheItem.License, license);
        }

        /// <summary>
        /// Lists every group in the domain, or on the local machine when not joined to a domain.
        /// The names go to Application["foundADgroups"]. The groups whose SID ends in one of the
        /// listed well-known administrator identifiers also go to
        /// Application["foundADgroupsproblems"]. Both keys are set only after the search completes,
        /// so after a failure they keep their previous lists.
        /// </summary>
        internal static void SetADDomains()
        {
            string illegalSID;

            List<string> domainNames = new List<string>();
            List<string> adminGroupNamesWithInvalidSID = new List<string>();

            try
            {
                using (System.DirectoryServices.AccountManagement.PrincipalContext pc = new System.DirectoryServices.AccountManagement.PrincipalContext((NetUtil.IsInDomain() ? System.DirectoryServices.AccountManagement.ContextType.Domain : System.DirectoryServices.AccountManagement.ContextType.Machine)))
                {
                    using (System.DirectoryServices.AccountManagement.GroupPrincipal qbeFilter = new System.DirectoryServices.AccountManagement.GroupPrincipal(pc))
                    {
                        using (System.DirectoryServices.AccountManagement.PrincipalSearcher searcher = new System.DirectoryServices.AccountManagement.PrincipalSearcher(qbeFilter))
                        {
                            using (System.DirectoryServices.AccountManagement.PrincipalSearchResult<System.DirectoryServices.AccountManagement.Principal> srchResult = searcher.FindAll())
                            {
                                foreach (System.DirectoryServices.AccountManagement.Principal foundPrinc in srchResult)
                                {
                                    try
                                    {
                                        // The SID is translated to its account name first. If that
                                        // throws, the principal's Name is used instead, and if
                                        // that also throws, the group is left out.
                                        domainNames.Add(foundPrinc.Sid.Translate(typeof(System.Security.Principal.NTAccount)).ToString());
                                        // The length guard keeps the Substring of the last four
                                        // characters in range. For example, "S-1-5-32-544" gives
                                        // "-544".
                                        if (foundPrinc.Sid.ToString().Length > 3)
                                        {
                                            illegalSID = foundPrinc.Sid.ToString().Substring(foundPrinc.Sid.ToString().Length - 4);
                                            if (illegalSID == "-544" || illegalSID == "-519" || illegalSID == "-518" || illegalSID == "-512" || illegalSID == "-500")
                                            {
                                                adminGroupNamesWithInvalidSID.Add(foundPrinc.Sid.Translate(typeof(System.Security.Principal.NTAccount)).ToString());
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            domainNames.Add(foundPrinc.Name);
                                            if (foundPrinc.Sid.ToString().Length > 3)
                                            {
                                                illegalSID = foundPrinc.Sid.ToString().Substring((foundPrinc.Sid.ToString().Length - 4));
                                                if (illegalSID == "-544" || illegalSID == "-519" || illegalSID == "-518" || illegalSID == "-512" || illegalSID == "-500")
                                                {
                                                    adminGroupNamesWithInvalidSID.Add(foundPrinc.Name);
                                                }
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                HttpContext.Current.Application["foundADgroups"] = domainNames;
                HttpContext.Current.Application["foundADgroupsproblems"] = adminGroupNamesWithInvalidSID;
            }
            catch (System.Exception ex)
            {
                ErrorLogging.LogToFile(ex, "SetADDomains");
            }
        }

        /// <summary>
        /// Reads the retention setting in days from the cached setup table. A negative value turns
        /// cleanup off. Otherwise, schedules whose end date plus that many days lies before now are
        /// deleted from htblschedule and passed to EventController.DeleteEvent. For example, with
        /// 30, a schedule that ended 31 days ago is removed.
        /// </summary>
        internal static void EventsCleanup()
        {
            string pasteventsdeletion = ((System.Data.DataTable)(HttpContext.Current.Application["hdsetup"])).Rows[0]["pasteventsdeletion"].ToString();
            int timeunit = 180;
            int.TryParse(pasteventsdeletion, out timeunit);
            if (timeunit > -1)
            {
                // Non-repeating schedules: ids that have no htblschedulerepeat row.
                var toBeDeletedList = DB.ExecuteDataset("SELECT scheduleid FROM htblschedule WHERE scheduleid NOT IN (select scheduleid from htblschedulerepeat) AND DATEADD (dd , @days , enddate ) < GETDATE() ", DB.NewDBParameter("@days", timeunit));
                foreach (System.Data.DataRow aSchedule in toBeDeletedList.Rows)
                {
                    DB.ExecuteNonQuery("DELETE FROM htblschedule WHERE scheduleid = @scheduleid", DB.NewDBParameter("@scheduleid", aSchedule["scheduleid"]));

                    LS.Controllers.EventController.DeleteEvent(int.Parse(aSchedule["scheduleid"].ToString()));
                }
                // Repeating schedules are chosen by the end date on their repeat row, and only
                // where ends is not 1.
                var toBeDeletedListRepeats = DB.ExecuteDataset("SELECT scheduleid FROM htblschedulerepeat WHERE DATEADD (dd , @days , enddate) < GETDATE() AND ends <> 1", DB.NewDBParameter("@days", timeunit));
                foreach (System.Data.DataRow aRepeat in toBeDeletedListRepeats.Rows)
                {
                    DB.ExecuteNonQuery("DELETE FROM htblschedule WHERE scheduleid = @scheduleid", DB.NewDBParameter("@scheduleid", aRepeat["scheduleid"]));

                    LS.Controllers.EventController.DeleteEvent(int.Parse(aRepeat["scheduleid"].ToString()));
                }
            }
        }

        /// <summary>
        /// Tests the email accounts and stores the first seven cells of each returned row in
        /// Application["mailservererrors"]. The whole list is replaced on each pass.
        /// </summary>
        internal static void RefreshMailServers()
        {
            List<string[]> mailservererrors = new List<string[]>();
            WS.Exclude.JsReturnObject returnObj = CF.HelpdeskEmailActions.TestEmailAccounts(true, "-1");
            for (int i = 0; i < returnObj.AddedRows.Count; i++)
            {
                //Name | EmailIn (encrypted) | EmailOut (encrypted) | EmailID | Errors | Error (encrypted) | PasswordError
                mailservererrors.Add(new[] { returnObj.AddedRows[i][0], returnObj.AddedRows[i][1], returnObj.AddedRows[i][2], returnObj.AddedRows[i][3], returnObj.AddedRows[i][4], returnObj.AddedRows[i][5], returnObj.AddedRows[i][6] });
            }
            HttpContext.Current.Application["mailservererrors"] = mailservererrors;
        }

        /// <summary>
        /// Builds Application["scanserverlist"]. A server counts as online when it was polled in
        /// the last 90 seconds, and as started when its service started at least 90 seconds ago. A
        /// server is listed with its HTML-encoded name, an online flag and the KeyChangeRequired
        /// flag. When at least one server is online and started but none was listed, each
        /// credential table is checked. At most one marker row per table is added, with an empty
        /// name and a code from 2 to 8 identifying the table whose stored password carries a key
        /// hash different from the current one.
        /// </summary>
        private static void RefreshScanServers()
        {

            DataTable dtHdTableResults, dtTemp = null;
            List<string[]> scanserverlist = new List<string[]>();

            dtHdTableResults = DB.ExecuteDataset("SELECT Servername, EncryptionKeyHash, CASE WHEN Servicelastpolled >= DATEADD(s, - 90, GETDATE()) THEN 1 ELSE 0 END AS online, CASE WHEN Servicestarted <= DATEADD(s, - 90, GETDATE()) THEN 1 ELSE 0 END AS started FROM tsysASServers ORDER BY Servername", true);

            string CredentialEncryptionHash = ((CredentialEncryption)HttpContext.Current.Application["CredentialEncryption"]).credentialEncryptionHash.ToString();
            bool online, started;
            bool hasOnlineServers = false;
            bool KeyChangeRequired;

            foreach (DataRow dr in dtHdTableResults.Rows)
            {
                online = dr["online"].ToString() == "1";
                // KeyChangeRequired is true when the server's stored key hash equals the current
                // credential hash.
                KeyChangeRequired = dr["EncryptionKeyHash"].ToString() == CredentialEncryptionHash;
                started = dr["started"].ToString() == "1";

                if (online & started)
                {
                    hasOnlineServers = true;
                }

                // Worked cases: an offline server is listed with online "0". An online, started
                // server with a matching hash is not listed. An online, started server with a
                // different hash is listed with flags "1", "0". An online server that has not yet
                // been started for 90 seconds is not listed.
                if (!online || (online & started & !KeyChangeRequired))
                {
                    scanserverlist.Add(new[] { System.Web.HttpUtility.HtmlEncode(dr["Servername"].ToString()), (online ? "1" : "0"), (KeyChangeRequired ? "1" : "0") });
                }
            }
            // The table checks run only when every online, started server has a matching hash. Any
            // listed server therefore suppresses these markers.
            if (hasOnlineServers && scanserverlist.Count == 0)
            {
                dtTemp = DB.ExecuteDataset("SELECT Password, KeyHash FROM tsysCredentials");

                foreach (DataRow dr in dtTemp.Rows)
                {
                    // Rows with an empty password are ignored, since only a stored password with a
                    // different key hash adds the marker.
                    if (dr["Password"].ToString() != "" && dr["KeyHash"].ToString() != CredentialEncryptionHash)
                    {
                        scanserverlist.Add(new[] { "", "2", "2" });
                        break;
                    }
                }
                dtTemp = DB.ExecuteDataset("SELECT SharePassword, ShareKeyHash FROM tsysIPLocations WHERE LocationID <> -1");

                foreach (DataRow dr in dtTemp.Rows)
                {
                    if (dr["SharePassword"].ToString() != "" && dr["ShareKeyHash"].ToString() != CredentialEncryptionHash)
                    {
                        scanserverlist.Add(new[] { "", "3", "3" });
                        break;
                    }
                }

                dtTemp = DB.ExecuteDataset("SELECT passwordincoming, passwordoutgoing, PasswordKeyHash FROM htblemailaccounts");

                foreach (DataRow dr in dtTemp.Rows)
                {
                    // An email account counts only when both its incoming and outgoing passwords
                    // are non-empty.
                    if (dr["passwordincoming"].ToString() != "" && dr["passwordoutgoing"].ToString() != "" && dr["PasswordKeyHash"].ToString() != CredentialEncryptionHash)
                    {
                        scanserverlist.Add(new[] { "", "4", "4" });
                        break;
                    }
                }
                dtTemp = DB.ExecuteDataset("SELECT SMTPPassword, SMTPPasswordKeyHash FROM tsysMailConfig");

                foreach (DataRow dr in dtTemp.Rows)
                {
                    if (dr["SMTPPassword"].ToString() != "" && dr["SMTPPasswordKeyHash"].ToString() != CredentialEncryptionHash)
                    {
                        scanserverlist.Add(new[] { "", "5", "5" });
                        break;
                    }
                }
                dtTemp = DB.ExecuteDataset("SELECT proxyPassword, ProxyPasswordKeyHash FROM tsysASServers");

                foreach (DataRow dr in dtTemp.Rows)
                {
                    if (dr["proxyPassword"].ToString() != "" && dr["ProxyPasswordKeyHash"].ToString() != CredentialEncryptionHash)
                    {
                        scanserverlist.Add(new[] { "", "6", "6" });
                        break;
                    }
                }
                dtTemp = DB.ExecuteDataset("SELECT DefaultSharePassword, DefaultShareKeyHash FROM TsysConfig");

                foreach (DataRow dr in dtTemp.Rows)
                {
                    if (dr["DefaultSharePassword"].ToString() != "" && dr["DefaultShareKeyHash"].ToString() != CredentialEncryptionHash)
                    {
                        scanserverlist.Add(new[] { "", "7", "7" });
                        break;
                    }
                }
                dtTemp = DB.ExecuteDataset("SELECT usecustomfolder, attfolderpass, attfolderkeyhash FROM htblsetup");

                // Reads only the first htblsetup row. The folder password is checked only when
                // usecustomfolder is set.
                if ((bool)(dtTemp.Rows[0]["usecustomfolder"]) && dtTemp.Rows[0]["attfolderpass"].ToString() != "" && dtTemp.Rows[0]["attfolderkeyhash"].ToString() != CredentialEncryptionHash)
                {
                    scanserverlist.Add(new[] { "", "8", "8" });
                }
            }
            // The list is rebuilt from scratch each pass, so entries that are no longer true
            // disappear.
            HttpContext.Current.Application["scanserverlist"] = scanserverlist;
        }

        /// <summary>
        /// Thread entry point that never returns. It waits 30 seconds before its first pass and
        /// then runs every 30 seconds. Each pass sets BuildingIndex when more than 100 ticket
        /// history rows still have luceneadded = 0, then runs RefreshDataWork. The knowledge base
        /// and ticket search indexes are optimized once a day, and the ticket index is loaded into
        /// memory while HdLuceneRamReady is 0.
        /// </summary>
        internal static void RefreshData(object data)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            HttpContext.Current = (HttpContext)(data);
            // Starting 25 hours back makes the first pass run the optimizers.
            DateTime lastRanOptimiserToday = DateTime.Now.AddHours(-25);

            System.Threading.Thread.Sleep(30000);

            while (true)
            {
                try
                {
                    HttpContext.Current.Application["BuildingIndex"] = Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT COUNT(histid) FROM htblhistory WHERE luceneadded = 0 AND ticketid IS NOT NULL")) > 100;


                    RefreshDataWork();
                    if (lastRanOptimiserToday.AddDays(1) < DateTime.Now)
                    {
                        KBSearch.Optimize();
                        TicketSearch.Optimize();
                        lastRanOptimiserToday = DateTime.Now;
                    }

                    // A successful load sets the flag to 1 and a failed load sets it to -1, so in
                    // both cases the load is not tried again.
                    if ((int)HttpContext.Current.Application["HdLuceneRamReady"] == 0)
                    {
                        try
                        {
                            TicketSearch.BuildRAM();
                            HttpContext.Current.Application["HdLuceneRamReady"] = 1;
                        }
                        catch (System.Exception ex)
                        {
                            HttpContext.Current.Application["HdLuceneRamReady"] = -1;
                            ErrorLogging.LogToFile(ex, "Adding lucene to RAM.");
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // ResetAbort cancels the pending abort, so the loop survives a thread abort
                    // and keeps running.
                    Thread.ResetAbort();
                }
                catch (System.Exception ex)
                {
                    ErrorLogging.WriteToLog(ex.Message + "    " + ex.StackTrace);
                }
                finally
                {
                    // The sleep in finally keeps the 30 second pace even after a failed pass.
                    System.Threading.Thread.Sleep(30000);
                }
            }
        }
        #endregion
    }

}
