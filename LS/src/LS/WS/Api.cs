/*
 * Serves a helpdesk HTTP API. Load checks the cached license and then picks a handler from the
 * "action" request value. Every handler reads its input from HttpContext.Current, checks the "key"
 * value against tsysApiKeys, and writes its result as a JSON object built from one of the *Return
 * models. Handlers that change data first collect validation problems into a message and a success
 * flag, run most of their writes only while that flag holds, and record each change through
 * HistoryController. The helpers SearchUser, SearchAgent and SearchSubscribers resolve people from
 * DOMAIN\name values, emails or numeric ids, and pass results back through ref and out parameters
 * instead of return values. ParseCustomFields and ReadDataFromUrl turn URL-encoded JSON into
 * custom field values, CheckFollowUpDate extends EditTicket's UPDATE for follow-up dates, and
 * SaveFilesToServer stores uploads against a note once that note exists.
 */
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using LS.Extensions;
using LS.Models;
using LS.Models.API;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Vereyon.Web;

namespace LS.WS
{
    /// <summary>
    /// All members are static. Handlers keep their working values in locals and fetch
    /// HttpContext.Current themselves, so they only work while an ASP.NET request is being served.
    /// </summary>
    public class Api
    {
        /// <summary>
        /// Load has the EventHandler signature, so it can be attached to a request event, and it
        /// never reads sender or e. A request whose license fails the checks below gets the fixed
        /// JSON failure. An allowed request gets whatever its handler writes, or plain text for an
        /// unknown action.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            // Nothing is passed from Load to the handlers except the request itself. Each handler
            // reads HttpContext.Current again on its own.
            HttpContext context = HttpContext.Current;
            // Without "action" nothing is written, so the request passes on to normal page
            // handling.
            if (context.Request["action"] == null) { return; }

            // The cached entry is cast straight to LS.License, so the cache must hold that type
            // under CacheItem.License whenever an action arrives. Its Edition and Status together
            // decide whether any handler runs.
            LS.License l = (LS.License)CacheController.GetFromCache(LS.Enums.CacheItem.License);
            // Only these editions can use the API. Any other edition gets the license error below.
            if (l.Edition == LS.Enums.LicenseType.Trial
                || l.Edition == LS.Enums.LicenseType.Standard
                || l.Edition == LS.Enums.LicenseType.Premium
                || l.Edition == LS.Enums.LicenseType.Enterprise
                || l.Edition == LS.Enums.LicenseType.Corporate
                || l.Edition == LS.Enums.LicenseType.Ultimate
                || l.Edition == LS.Enums.LicenseType.Professional
                || l.Edition == LS.Enums.LicenseType.NetworkSupport
                || l.Edition == LS.Enums.LicenseType.AssetsLimited)
            {
                // Expired and unauthorised keys still keep API access. Other statuses fall through
                // to the license error.
                if (l.Status == LicenseStatus.ValidKey || l.Status == LicenseStatus.ExpiredKey || l.Status == LicenseStatus.Unauthorised)
                {
                    // Action names are matched without case.
                    switch (context.Request["action"].ToLower())
                    {
                        // Each listed case calls one handler that builds and writes its own
                        // response body. Load adds nothing to that body afterwards.
                        case "addticket":
                            AddTicket();
                            break;

                        case "editticket":
                            EditTicket();
                            break;

                        case "getticket":
                            GetTicket();
                            break;

                        // The external action names do not all match the handler names. addasset
                        // calls AssignAsset, removeasset calls UnassignAsset, and getassets calls
                        // GetAssignedAssets.
                        case "addasset":
                            AssignAsset();
                            break;

                        case "removeasset":
                            UnassignAsset();
                            break;

                        case "getassets":
                            GetAssignedAssets();
                            break;

                        case "addnote":
                            AddNote();
                            break;

                        case "editnote":
                            EditNote();
                            break;

                        case "getnotes":
                            GetNotes();
                            break;

                        case "searchtickets":
                            SearchTickets();
                            break;

                        case "searchusers":
                            SearchUsers();
                            break;

                        case "edituser":
                            EditUser();
                            break;

                        // editticketcustomfield sets a single field value on an existing ticket.
                        // addticket instead takes several fields at once through its customfields
                        // parameter.
                        case "editticketcustomfield":
                            EditTicketCustomField();
                            break;

                        case "deleteticketcustomfield":
                            DeleteTicketCustomField();
                            break;

                        // An unknown action gets a plain text body rather than JSON, so a client
                        // that always parses the reply as JSON must handle this case separately.
                        default:
                            context.Response.Write("Invalid action.");
                            break;
                    }
                    // This return skips the license error for every action, including unknown
                    // ones.
                    return;
                }
            }
            // The license failure is the only response built as a literal JSON string. The others
            // go through JsonConvert.
            context.Response.Write("{\"Success\": false, \"Message\": \"Invalid license key. Please renew your license to use the Helpdesk API.\"}");
        }

        /// <summary>
        /// Creates a ticket. Every request value is validated first: each problem is appended to
        /// Message and success is set to false. Only when success still holds does the method
        /// create a prepared user, then insert the ticket row, the mail account, the team link, the
        /// description note, the custom field values, the history entry and the last-note user, and
        /// finally save uploaded files. Each path assigns res, and res is written once at the end.
        /// </summary>
        private static void AddTicket()
        {
            HttpContext context = HttpContext.Current;
            // Message holds both errors, each ending in " | ", and informational notes such as a
            // created user. Failure paths trim the trailing separator before returning it, while
            // the success path appends it after the success text.
            StringBuilder Message = new StringBuilder();
            bool success = true;
            string desc = "";
            string ErrorList = "";
            string type, priority, subject = "";
            // typeID mirrors typeid as a nullable for the TicketController calls. It stays null
            // when a given type name is not found, and the custom field checks below still receive
            // that null even though nothing is inserted afterwards.
            int? typeID = null;
            int typeid;
            // agentID is an object so it can carry either an int agent id or DBNull.Value. It is
            // bound unchanged to @agent, which writes a NULL agentid when no agent applies.
            object agentID = null;
            // date starts as DBNull.Value. The insert later tests its type, not its value, to
            // decide whether the date column is written at all.
            object date = DBNull.Value;
            Dictionary<HistoryItem, object> DictHistory = new Dictionary<HistoryItem, object>();
            AddTicketReturn res;
            string teamname = "";
            int teamid = 0;
            int priorityid = 0;
            // agentassigned becomes true only when SearchAgent resolves exactly one agent, either
            // from the request fields or as the type's default agent. The agentInitiated check and
            // the created history type both depend on it.
            bool agentassigned = false;
            string agent = "";
            bool agentInitiated;
            bool personal;
            int DBUser;
            // agentUserID is the agent's htblusers id, not the htblagents id held in agentID. It
            // becomes the author of the description note for agent-initiated tickets and is
            // returned as AgentID.
            int agentUserID = 0;
            DataTable result;
            int ticketid;
            int noteID;
            int stateid;
            string state = "";
            // customfields is replaced by the parsed list when the parameter is present. It is
            // used twice: first for validation, then, after the ticket exists, for the inserts.
            List<ApiCustomField> customfields = new List<ApiCustomField>();
            // files stays empty unless the request carries uploads. It is filled with the uploaded
            // file names after the note is saved.
            List<string> files = new List<string>();
            List<IDbDataParameter> parameters;
            List<string> columns;
            List<string> values;

            // Without a key nothing is read or written, and the request gets the "No key given"
            // response built at the bottom of the method.
            if (context.Request["key"] != null)
            {
                // The key must match a stored row exactly. A missing key and an unknown key get
                // different messages.
                DataTable keyResult = DB.ExecuteDataset("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) });

                if (keyResult.Rows.Count != 0)
                {
                    // The try covers both validation and writes. Any exception, including a
                    // Rows[0] on an empty default lookup or an error from ParseCustomFields, ends
                    // in the logging catch, and e.Message goes into the response.
                    try
                    {
                        success = true;

                        // Only presence is checked, so an empty subject parameter passes
                        // validation and is stored as an empty string.
                        if (context.Request["subject"] != null)
                        {
                            subject = context.Request["subject"];
                        }
                        else
                        {
                            Message.Append("No subject given. | ");
                            success = false;
                        }

                        desc = "";
                        if (context.Request["description"] != null)
                        {
                            desc = context.Request["description"];
                            // Word-specific empty paragraphs and class attributes are removed
                            // before sanitizing, so pasted Outlook or Word HTML does not leave
                            // blank lines.
                            desc = desc.Replace("<p class=\"MsoNormal\"><o:p>&nbsp;</o:p></p>", "");
                            desc = desc.Replace("<p class=\"MsoNormal\">&nbsp;</p>", "");
                            desc = desc.Replace(" class=\"MsoNormal\"", "");
                            desc = desc.Replace(" class=\"MsoListParagraph\"", "");
                            // A description that sanitizes to empty is still accepted here.
                            // EditTicket rejects that case.
                            desc = HtmlSanitizer.SanitizeHtml(desc);
                        }
                        else
                        {
                            Message.Append("No description given. | ");
                            success = false;
                        }

                        // typeid stays 0 when a given type name is unknown. Lookups that use it
                        // later, such as the team inference and SearchAgent's default-agent query,
                        // then find nothing.
                        typeid = 0;
                        if (context.Request["type"] != null)
                        {
                            type = context.Request["type"];
                            // The type must equal a stored typename under the database's string
                            // comparison. A match gives its tickettypeid, and the response later
                            // echoes the request's own type text rather than the stored name.
                            object id = DB.ExecuteScalar("SELECT tickettypeid FROM htbltickettypes WHERE typename = @type", new IDbDataParameter[] { DB.NewDBParameter("@type", type) });
                            if (id != null)
                            {
                                typeid = (int)id;
                                // typeid and typeID hold the same id from here on: the int goes
                                // into SQL parameters, and the nullable goes to the
                                // TicketController custom field calls.
                                typeID = typeid;
                            }
                            else
                            {
                                Message.Append("Given type does not exist. | ");
                                success = false;
                            }
                        }
                        else
                        {
                            // With no type given, the setup's default type is used. Rows[0] throws
                            // if none is configured, and the catch reports it.
                            DataRow drType = DB.ExecuteDataset("SELECT tickettypeid, typename FROM htbltickettypes JOIN htblsetup ON defaulttickettype = tickettypeid").Rows[0];
                            // When the default type is used, the response reports the name stored
                            // for that type.
                            type = drType["typename"].ToString();
                            typeid = (int)drType["tickettypeid"];
                            typeID = typeid;
                        }

                        priorityid = 0;
                        if (context.Request["priority"] != null)
                        {
                            priority = context.Request["priority"];
                            // In htblpriorities the priority column holds the numeric id. So name
                            // is the lookup key, and priority is the value written into the
                            // ticket's priority column.
                            object id = DB.ExecuteScalar("SELECT priority FROM htblpriorities WHERE name = @priorityname", new IDbDataParameter[] { DB.NewDBParameter("@priorityname", priority) });
                            if (id != null)
                            {
                                priorityid = (int)id;
                            }
                            else
                            {
                                Message.Append("Given priority does not exist. | ");
                                success = false;
                            }
                        }
                        else
                        {
                            // As with the default type, Rows[0] throws when the setup names no
                            // default priority, and the outer catch turns that into a failed
                            // response with the exception text.
                            DataRow drType = DB.ExecuteDataset("SELECT priority, name FROM htblpriorities JOIN htblsetup ON defaultpriority = priority").Rows[0];
                            priority = drType["name"].ToString();
                            priorityid = (int)drType["priority"];
                        }

                        teamname = "";
                        teamid = 0;
                        if (context.Request["team"] != null)
                        {
                            // Teams are matched by exact name. A found team's id is linked to the
                            // ticket after the insert, and the response echoes the request's team
                            // text.
                            object id = DB.ExecuteScalar("SELECT teamid FROM htblteams WHERE teamname = @teamname", new IDbDataParameter[] { DB.NewDBParameter("@teamname", context.Request["team"]) });
                            if (id != null)
                            {
                                teamid = (int)id;
                                // teamname is only filled once the team is found, so a failed
                                // lookup leaves it empty for the response.
                                teamname = context.Request["team"];
                            }
                            else
                            {
                                Message.Append("Given team does not exist. | ");
                                success = false;
                            }
                        }
                        else
                        {
                            // The team is inferred from the type only when exactly one team is
                            // linked to it. Zero or several linked teams fail the request rather
                            // than picking one.
                            DataTable dtType = DB.ExecuteDataset(@"SELECT t.teamname, t.teamid FROM htblteams t 
                                                JOIN htbltickettypeteams tt ON tt.teamid = t.teamid 
                                                JOIN htbltickettypes ty ON ty.tickettypeid = tt.tickettypeid
                                                WHERE ty.tickettypeid = @typeid", new IDbDataParameter[] { DB.NewDBParameter("@typeid", typeid) });
                            // Rows are counted instead of using ExecuteScalar so that an ambiguous
                            // setup is reported rather than the first team being used.
                            if (dtType.Rows.Count == 1)
                            {
                                teamname = dtType.Rows[0]["teamname"].ToString();
                                teamid = (int)dtType.Rows[0]["teamid"];
                            }
                            else
                            {
                                success = false;
                                // An unknown type leaves typeid at 0, so this branch also runs in
                                // that case. The response then carries a team message after the
                                // type message.
                                if (dtType.Rows.Count == 0)
                                {
                                    Message.Append("No team found for this type. | ");
                                }
                                if (dtType.Rows.Count > 1)
                                {
                                    Message.Append("More than one team found for this type. | ");
                                }
                            }
                        }

                        date = DBNull.Value;
                        if (context.Request["date"] != null)
                        {
                            // RoundtripKind keeps the offset or Z of an ISO 8601 value such as
                            // "2020-05-01T10:00:00Z".
                            try { date = DateTime.Parse(context.Request["date"], null, DateTimeStyles.RoundtripKind); }
                            catch (FormatException)
                            {
                                // A bad date fails the request, but validation goes on. The
                                // response therefore also lists later problems, such as an unknown
                                // user, in the same message.
                                Message.Append("Given date is not in a correct format: '" + context.Request["date"] + "' | ");
                                success = false;
                            }
                        }

                        // DBUser stays 0 until SearchUser finds one matching user or the insert
                        // below creates one. That id becomes fromuserid and, for tickets not
                        // started by an agent, the author of the description note.
                        DBUser = 0;
                        // query receives an INSERT statement from SearchUser when the user must be
                        // created. In that case user, userEmail and name hold the values to bind.
                        // An empty query means no user will be created.
                        string query = "";
                        string user = "";
                        string userEmail = "";
                        string name = "";
                        string domain = "";
                        bool userAssigned = true;
                        // userAssigned starts true and SearchUser only sets it to false on failure
                        // or when no user parameters are given.
                        SearchUser(context.Request["username"], context.Request["email"], context.Request["displayname"], ref DBUser, ref user, ref userEmail, ref name, ref query, ref Message, ref userAssigned);
                        // SearchUser appends its own reason for most failures, so a rejected user
                        // usually produces two messages. With no user fields at all, only this
                        // message appears.
                        if (!userAssigned) { success = false; Message.Append("No user given. | "); }

                        // agentID keeps this 0 whenever a search through the agent fields does not
                        // resolve exactly one agent. agentassigned also stays false in that case.
                        agentID = 0;
                        agentUserID = 0;
                        agentassigned = false;

                        // When none of the three agent fields is sent, SearchAgent looks up the
                        // default agent of typeid. So a type with a default agent yields an
                        // assigned agent even though the request named none.
                        SearchAgent(context.Request["agentusername"], context.Request["agentemail"], context.Request["agentdisplayname"], typeid, ref agentUserID, ref agentID, ref agentassigned, ref agent, ref Message, ref success);

                        agentInitiated = false;
                        // agentInitiated may only be set when an agent was given or came from the
                        // type default. Otherwise the request fails.
                        if (context.Request["agentInitiated"] != null)
                        {
                            // Example: agentInitiated=true with an agentemail that matches one
                            // agent sets the flag. The same value with no agent fields, on a type
                            // without a default agent, fails with the message below.
                            if (agentassigned)
                            {
                                string input = context.Request["agentInitiated"];
                                // The input is lower-cased before the comparison, so "True" and
                                // "TRUE" are accepted, while "yes" or "1" fail the request.
                                if (input.ToLower() == "true" || input.ToLower() == "false")
                                {
                                    agentInitiated = input.ToLower() == "true";
                                }
                                else
                                {
                                    Message.Append("Agent initiated must be 'true' or 'false' | ");
                                    success = false;
                                }
                            }
                            else
                            {
                                Message.Append("Ticket can't be set to agent initiated because no agent was given or found. | ");
                                success = false;
                            }
                        }

                        personal = false;
                        // personal accepts the same true/false forms as agentInitiated but needs
                        // no agent, and it is stored in the ispersonal column.
                        if (context.Request["personal"] != null)
                        {
                            string input = context.Request["personal"];
                            if (input.ToLower() == "true" || input.ToLower() == "false")
                            {
                                personal = input.ToLower() == "true";
                            }
                            else
                            {
                                Message.Append("Personal must be 'true' or 'false' | ");
                                success = false;
                            }
                        }

                        // A ticket not started by an agent uses id 2 together with the Open
                        // description. An agent-initiated ticket takes the state marked as
                        // default.
                        state = DefaultState.Open.GetDescription();
                        if (!agentInitiated)
                        {
                            state = DefaultState.Open.GetDescription();
                            stateid = 2;
                        }
                        else
                        {
                            // Rows[0] throws when no state is marked default, and the outer catch
                            // turns that into a failed response.
                            DataRow drState = DB.ExecuteDataset("SELECT TOP 1 * FROM htblticketstates WHERE [default] = 1").Rows[0];
                            // The default state row supplies both the id written to the ticket and
                            // the state name returned in the response.
                            state = (string)drState["statename"];
                            stateid = (int)drState["ticketstateid"];
                        }

                        customfields = new List<ApiCustomField>();
                        if (context.Request["customfields"] != null)
                        {
                            // ParseCustomFields throws for malformed JSON, for a value shape that
                            // does not fit the field, and for duplicate names. So a bad
                            // customfields value ends in the catch rather than being added to
                            // Message.
                            customfields = ParseCustomFields(context.Request["customfields"]);
                        }
                        // Each field is resolved and validated before any write. An unknown name
                        // breaks out of the loop, so fields after it are neither checked nor
                        // reported.
                        foreach (ApiCustomField cf in customfields)
                        {
                            string selectcf = "SELECT fieldid from htblcustomfields where name LIKE @name";
                            int cfID;

                            try
                            {
                                // On SQL Server, '[' starts a character class in LIKE. It is
                                // wrapped as "[[]" so a name such as "Disk [C]" matches literally.
                                // Other LIKE wildcards such as % and _ are passed through.
                                string tmpName = App.IsSQLServer() ? cf.Name.Replace("[", "[[]") : cf.Name;
                                // ExecuteScalar returns null for an unknown name, so the cast to
                                // int throws. The catch turns that into the "not found" message
                                // and stops checking further fields.
                                cfID = (int)DB.ExecuteScalar(selectcf, new IDbDataParameter[] { DB.NewDBParameter("@name", tmpName) });
                            }
                            catch (Exception)
                            {
                                Message.Append("No custom field with name " + cf.Name + " found.");
                                success = false;
                                break;
                            }

                            // The value is copied into a local because a property cannot be passed
                            // by ref.
                            string value = cf.Value;
                            // The ticket type is passed so the check can apply type-specific
                            // rules. ValidateCustomField can rewrite value through ref, and that
                            // normalised value is stored back into the field.
                            ErrorList = TicketController.ValidateCustomField(typeID, cfID, cf.Name, ref value);
                            cf.Value = value;

                            // Messages from every failing field end up in Message, not only the
                            // last one, because each is appended here as soon as it is found.
                            if (!ErrorList.Equals(""))
                            {
                                success = false;
                                Message.Append(ErrorList);
                            }
                        }
                        // Every statement this class issues up to this point is a SELECT. So a
                        // request that fails validation creates no user, ticket or note.
                        if (success)
                        {
                            // proceed can only become false through ErrorList further down. On
                            // this path, success has already ruled out every earlier failure.
                            bool proceed = true;

                            // A user found missing is only inserted once all validation has
                            // passed, so a rejected request never leaves a new user behind.
                            if (query != "")
                            {
                                int userID;
                                // @domain is always "" here, because domain is never filled in
                                // this method.
                                DB.ExecuteInsert(query, out userID, DB.NewDBParameter("@email", userEmail), DB.NewDBParameter("@username", user), DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@name", name));
                                // The created user's id replaces DBUser, so the ticket row, the
                                // note author and the response all point to the new user.
                                DBUser = userID;
                                Message.Append("Given user didn't exist but is created.");
                            }

                            // The names in the parameters, columns and values lists must line up
                            // by position. A column added without its matching value shifts every
                            // later pair.
                            parameters = new List<IDbDataParameter>() { DB.NewDBParameter("@subject", subject), DB.NewDBParameter("@type", typeid), DB.NewDBParameter("@state", stateid), DB.NewDBParameter("@priority", priorityid), DB.NewDBParameter("@user", DBUser), DB.NewDBParameter("@agent", agentID), DB.NewDBParameter("@flagged", false), DB.NewDBParameter("@agentInitiated", agentInitiated), DB.NewDBParameter("@personal", personal) };
                            // @flagged is bound as false for every new ticket, so a ticket created
                            // here never starts with follow-up set.
                            columns = new List<string>() { "subject", "tickettypeid", "ticketstateid", "priority", "fromuserid", "agentid", "flagged", "sourceid", "agentinitiated", "ispersonal", "lastuserreply" };
                            // sourceid is fixed at 3 for tickets created through this API, and
                            // lastuserreply takes the database clock.
                            values = new List<string>() { "@subject", "@type", "@state", "@priority", "@user", "@agent", "@flagged", "3", "@agentInitiated", "@personal", "GETDATE()" };
                            // The date column is only written when a date was supplied, so
                            // otherwise the database default applies.
                            if (!(date is DBNull))
                            {
                                parameters.Add(DB.NewDBParameter("@date", date));
                                columns.Add("date");
                                values.Add("@date");
                            }

                            // ExecuteInsert returns the new ticket id through ticketid. Without a
                            // date the statement reads INSERT INTO htblticket (subject,
                            // tickettypeid, ticketstateid, priority, fromuserid, agentid, flagged,
                            // sourceid, agentinitiated, ispersonal, lastuserreply) VALUES
                            // (@subject, @type, @state, @priority, @user, @agent, @flagged, 3,
                            // @agentInitiated, @personal, GETDATE()). A supplied date adds one
                            // more column and value pair at the end.
                            DB.ExecuteInsert("INSERT INTO htblticket (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", values) + ")", out ticketid, parameters.ToArray());

                            // The mail account marked default is attached when one exists.
                            // Otherwise accountid keeps its database default.
                            DataTable accountResult = DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts WHERE [default] = 1");
                            if (accountResult.Rows.Count > 0)
                            {
                                // Only the first column of the first row is used, so when several
                                // accounts are marked default, the one the database returns first
                                // wins.
                                DB.ExecuteNonQuery("UPDATE htblticket SET accountid = @accountid WHERE ticketid = @ticketid", DB.NewDBParameter("@accountid", accountResult.Rows[0][0]), DB.NewDBParameter("@ticketid", ticketid));
                            }

                            if (teamid != 0)
                            {
                                // The team link lives in its own table keyed by ticket id. That is
                                // why it can only be written after the ticket insert has returned
                                // the id.
                                DB.ExecuteNonQuery("INSERT INTO htblticketteam (ticketid,teamid) VALUES (@ticketid,@teamid)", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@teamid", teamid) });
                            }

                            // The description is stored as the first note with type 3. GetTicket
                            // reads it back by that type, and GetNotes leaves it out. The author
                            // is the agent for agent-initiated tickets and the user otherwise.
                            DB.ExecuteInsert("INSERT INTO htblnotes (ticketid,userid,date,note,notetype,emailmessageid) VALUES (@ticketid,@userid,getDate(),@note,3,@emailmessageid)", out noteID, new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@userid", agentInitiated ? agentUserID : DBUser), DB.NewDBParameter("@note", desc), DB.NewDBParameter("@emailmessageid", HelpdeskActions.GetNewEmailMessageID()) });

                            // The stored date and owner are read back so the response reflects
                            // what the database set, including a default date.
                            result = DB.ExecuteDataset("SELECT TOP 1 htblticket.fromuserid, htblticket.date FROM htblticket WHERE htblticket.ticketid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", ticketid) });

                            foreach (ApiCustomField cf in customfields)
                            {
                                // This second lookup runs after the ticket exists. It fetches the
                                // field type so checkbox values (type 3) can be converted before
                                // insert.
                                DataTable cfresult = DB.ExecuteDataset("SELECT fieldid, type from htblcustomfields where name LIKE @name", new IDbDataParameter[] { DB.NewDBParameter("@name", cf.Name) });
                                if (cfresult.Rows.Count > 0)
                                {
                                    // The field is looked up by name a second time, and its id and
                                    // type come from the first row when the LIKE pattern matches
                                    // several fields.
                                    int fieldID = (int)cfresult.Rows[0]["fieldid"];
                                    string value;
                                    if ((int)cfresult.Rows[0]["type"] == 3)
                                    {
                                        // Checkbox values are converted before storage. All other
                                        // field types keep the text that validation may already
                                        // have normalised.
                                        value = TicketController.ConvertCheckboxValue(cf.Value);
                                    }
                                    else
                                    {
                                        value = cf.Value;
                                    }

                                    // Each field is inserted on its own with the nullable type id,
                                    // now that the ticket row exists.
                                    TicketController.InsertTicketCustomField(ticketid, typeID, fieldID, value);
                                }
                            }

                            // The history entry starts with the id of the description note that
                            // was just inserted.
                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.NoteID, noteID } };
                            // Only the agent from the request or from the type default is
                            // recorded, and the history type follows.
                            if (agentassigned)
                            {
                                DictHistory.Add(HistoryItem.AgentID2, agentID);
                            }
                            // The history type shows whether an agent was set at creation.
                            // AgentID2 carries that agent's htblagents id, not the user id.
                            HistoryController.InsertHistory(agentassigned ? HistoryType.TicketCreatedAndAgentAssigned : HistoryType.TicketCreated, ticketid, DictHistory);

                            // userid_lastnote is set to the ticket owner, read back from the row
                            // just inserted.
                            DB.ExecuteNonQuery("UPDATE htblticket SET userid_lastnote = @p2 WHERE ticketid = @tid",
                                DB.NewDBParameter("@tid", ticketid),
                                DB.NewDBParameter("@p2", result.Rows[0]["fromuserid"]));

                            // ErrorList only holds the result of the last custom field checked,
                            // but an earlier failure has already set success to false.
                            if (!ErrorList.Equals(""))
                            {
                                // proceed only affects the response. The ticket, note, custom
                                // fields and history have already been written when this check
                                // runs.
                                proceed = false;
                            }
                            // Files are attached to the description note, so their content ids are
                            // matched against "description".
                            if (context.Request.Files.Count > 0)
                            {
                                // SaveFilesToServer stores the uploads against the description
                                // note and returns their file names for the response.
                                files = SaveFilesToServer(context, noteID);
                            }

                            if (proceed)
                            {
                                // CreationDate comes from the row read back after the insert, so a
                                // date set by the database default is reported as stored. FollowUp
                                // is false because the insert always writes flagged as false.
                                res = new AddTicketReturn()
                                {
                                    Success = true,
                                    Message = "The creation was successful. " + Message,
                                    TicketID = ticketid,
                                    Subject = subject,
                                    Description = desc,
                                    CreationDate = (DateTime)result.Rows[0]["date"],
                                    Type = type,
                                    Priority = priority,
                                    State = state,
                                    Team = teamname,
                                    Agent = agent,
                                    AgentID = agentUserID,
                                    User = name,
                                    UserID = DBUser,
                                    FollowUp = false,
                                    AgentInitiated = agentInitiated,
                                    Personal = personal,
                                    Files = files,
                                    CustomFields = customfields
                                };

                            }
                            else
                            {
                                // The trailing " | " separators are stripped so the message does
                                // not end in a dangling pipe.
                                Message = new StringBuilder(Message.ToString().TrimEnd(new char[] { '|', ' ' }));
                                ErrorList = ErrorList.TrimEnd(new char[] { '|', ' ' });
                                // On this path the response text joins Message and ErrorList
                                // without a separator between them.
                                res = new AddTicketReturn()
                                {
                                    Success = false,
                                    Message = "The creation has failed. -> " + Message + ErrorList
                                };
                            }
                        }
                        else
                        {
                            Message = new StringBuilder(Message.ToString().TrimEnd(new char[] { '|', ' ' }));
                            res = new AddTicketReturn()
                            {
                                Success = false,
                                Message = "The creation has failed. -> " + Message
                            };
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception is logged to file before the response is built. The
                        // response puts e.Message first and any validation messages collected so
                        // far after it.
                        ErrorLogging.LogToFile(e);
                        Message = new StringBuilder(Message.ToString().TrimEnd(new char[] { '|', ' ' }));
                        res = new AddTicketReturn()
                        {
                            Success = false,
                            Message = "Something went wrong. The creation was unsuccessful -> " + e.Message + Message
                        };
                    }
                }
                else
                {
                    // An unknown key gets its own message, separate from the one for a missing
                    // key.
                    res = new AddTicketReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The creation was unsuccessful"
                    };
                }
            }
            else
            {
                res = new AddTicketReturn()
                {
                    Success = false,
                    Message = "No key given. The creation was unsuccessful"
                };
            }

            // This is the only place AddTicket writes its response, and every branch above reaches
            // it.
            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        private static void EditTicket()
        {
            HttpContext context = HttpContext.Current;
            int ticketid;
            Dictionary<HistoryItem, object> DictHistory = new Dictionary<HistoryItem, object>();
            bool success = true;
            // updateQuery collects SET fragments such as "priority = @priority,". Each is added
            // only when that value changes, and CheckFollowUpDate appends to it through ref.
            StringBuilder updateQuery = new StringBuilder();
            DataRow originalTicket;
            // Here ErrorList is a StringBuilder. It is passed by ref to SearchAgent and
            // SearchUser, which append their own messages to it.
            StringBuilder ErrorList = new StringBuilder();
            DataRow result;
            string desc;
            List<IDbDataParameter> parameters;
            int teamid;
            bool changedAgent;
            bool hasSubscribers;
            bool flaggedChanged;
            DateTime date;

            if (context.Request["key"] != null)
            {
                DataTable keyResult = DB.ExecuteDataset("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) });

                if (keyResult.Rows.Count != 0)
                {
                    if (context.Request["ticketID"] != null)
                    {
                        // int.Parse throws on a non-numeric id outside the try below. That
                        // exception is not turned into a JSON response here.
                        ticketid = int.Parse(context.Request["ticketID"]);
                        // The joins can return several rows, one per note. originalTicket takes
                        // the first, so noteid, note and teamid come from whichever row comes
                        // first.
                        DataTable ticket = DB.ExecuteDataset(@"SELECT htblticket.*, htblnotes.noteid, htblnotes.note, htblticketteam.teamid FROM htblticket
                                LEFT JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid 
                                LEFT JOIN htblnotes on htblnotes.ticketid = htblticket.ticketid 
                                WHERE htblticket.ticketid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", ticketid) });
                        // LEFT JOINs keep the ticket row even when it has no notes or team, so
                        // zero rows still means that no ticket has this id.
                        if (ticket.Rows.Count > 0)
                        {
                            try
                            {
                                originalTicket = ticket.Rows[0];
                                success = true;

                                string type = "";
                                bool typeChanged = false;
                                int typeid = 0;

                                type = "";
                                if (context.Request["type"] != null)
                                {
                                    type = context.Request["type"];
                                    object id = DB.ExecuteScalar("SELECT tickettypeid FROM htbltickettypes WHERE typename = @type", new IDbDataParameter[] { DB.NewDBParameter("@type", type) });
                                    if (id != null)
                                    {
                                        // typeid is set whenever the type name is found, even when
                                        // unchanged. The @type binding and the type history
                                        // therefore always have the resolved id.
                                        typeid = (int)id;
                                        // The type id is always set when a valid type is given,
                                        // even when unchanged. It is passed to SearchAgent; with
                                        // no type given it stays 0.
                                        int oldType = (int)originalTicket["tickettypeid"];
                                        if (oldType != typeid)
                                        {
                                            // The type column is added to the UPDATE only when it
                                            // differs from the stored one, so sending the current
                                            // type records no history.
                                            updateQuery.Append("tickettypeid = @type,");
                                            typeChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        ErrorList.Append("Given type does not exist. | ");
                                        success = false;
                                    }
                                }

                                string state = "";
                                bool stateChanged = false;
                                int stateid = 0;

                                state = "";
                                if (context.Request["state"] != null)
                                {
                                    state = context.Request["state"];
                                    object id = DB.ExecuteScalar("SELECT ticketstateid FROM htblticketstates WHERE statename = @statename", new IDbDataParameter[] { DB.NewDBParameter("@statename", state) });
                                    if (id != null)
                                    {
                                        stateid = (int)id;
                                        // State id 1 is treated as closed. It is refused while
                                        // HasOpenRequiredFields reports open required fields.
                                        if (stateid == 1 && HelpdeskActions.HasOpenRequiredFields(0, false))
                                        {
                                            ErrorList.Append("Can't close this ticket, there are still required custom fields to be filled in. | ");
                                            success = false;
                                        }
                                        else if ((int)originalTicket["ticketstateid"] != stateid)
                                        {
                                            // A state equal to the stored one adds nothing to the
                                            // UPDATE and records no history.
                                            updateQuery.Append("ticketstateid = @state,");
                                            stateChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        ErrorList.Append("Given state does not exist. | ");
                                        success = false;
                                    }
                                }

                                string priority = "";
                                bool prioChanged = false;
                                int priorityid = 0;

                                priority = "";
                                if (context.Request["priority"] != null)
                                {
                                    priority = context.Request["priority"];
                                    object id = DB.ExecuteScalar("SELECT priority FROM htblpriorities WHERE name = @priorityname", new IDbDataParameter[] { DB.NewDBParameter("@priorityname", priority) });
                                    if (id != null)
                                    {
                                        priorityid = (int)id;
                                        // Priority follows the same rule: only a different id is
                                        // written and logged.
                                        if ((int)originalTicket["priority"] != priorityid)
                                        {
                                            updateQuery.Append("priority = @priority,");
                                            prioChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        ErrorList.Append("Given priority does not exist. | ");
                                        success = false;
                                    }
                                }

                                // teamQuery holds a complete statement, chosen below between
                                // UPDATE and INSERT, because the team lives in htblticketteam
                                // rather than in htblticket.
                                string teamQuery = ""; 
                                bool teamChanged = false;
                                teamid = 0;

                                if (context.Request["team"] != null)
                                {
                                    object id = DB.ExecuteScalar("SELECT teamid FROM htblteams WHERE teamname = @teamname", new IDbDataParameter[] { DB.NewDBParameter("@teamname", context.Request["team"]) });
                                    if (id != null)
                                    {
                                        teamid = (int)id;
                                        // teamExists asks htblticketteam directly, so the choice
                                        // between UPDATE and INSERT does not depend on the joined
                                        // row.
                                        bool teamExists = DB.ExecuteScalar("SELECT teamid FROM htblticketteam WHERE ticketid = @ticketID", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", ticketid) }) != null;
                                        // A null teamid means the ticket has no team yet. The
                                        // existence check below then picks INSERT over UPDATE.
                                        if (originalTicket["teamid"] == DBNull.Value || (int)originalTicket["teamid"] != teamid)
                                        {
                                            if (teamExists)
                                            {
                                                teamQuery = "UPDATE htblticketteam SET teamid = @teamid WHERE ticketid = @ticketid";
                                            }
                                            else
                                            {
                                                teamQuery = "INSERT INTO htblticketteam (ticketid,teamid) VALUES (@ticketid,@teamid)";
                                            }
                                            // teamChanged drives the TeamChanged history entry,
                                            // which is written after the team statement runs.
                                            teamChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        ErrorList.Append("Given team does not exist. | ");
                                        success = false;
                                    }
                                }

                                // agentSearch receives the display name SearchAgent finds for the
                                // agent.
                                string agentSearch = "";
                                changedAgent = false;
                                bool agentExists = false;
                                // agentID stays 0 when no agent fields are sent. It is still bound
                                // as @agent later, but it only takes effect when agentid is in the
                                // SET list.
                                object agentID = 0;
                                int agentUserID = 0;
                                // A search only runs when one of the agent fields has content, so
                                // blank values keep the current agent. An unknown agent still
                                // fails the request.
                                if (!String.IsNullOrWhiteSpace(context.Request["agentusername"]) || !String.IsNullOrWhiteSpace(context.Request["agentemail"]) || !String.IsNullOrWhiteSpace(context.Request["agentdisplayname"]))
                                {
                                    // Because at least one field has content, SearchAgent takes
                                    // its search branch here and never falls back to the type's
                                    // default agent.
                                    SearchAgent(context.Request["agentusername"], context.Request["agentemail"], context.Request["agentdisplayname"], typeid, ref agentUserID, ref agentID, ref agentExists, ref agentSearch, ref ErrorList, ref success);
                                }

                                // The current agent is read by its own query rather than from
                                // originalTicket.
                                object oldagentID = DB.ExecuteScalar("SELECT agentid FROM htblticket WHERE ticketid = @ticketid", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid) });
                                int oldagent = 0;
                                // ExecuteScalar gives DBNull for an unassigned ticket. oldagent
                                // then stays 0, so any found agent counts as a change.
                                if (oldagentID != DBNull.Value)
                                {
                                    oldagent = (int)oldagentID;
                                }

                                string unassign = context.Request["unassign"];
                                bool changedToUnassign = false;
                                int formerAgentId = 0;
                                if (!String.IsNullOrWhiteSpace(unassign))
                                {
                                    bool unassignBool;
                                    // Boolean.TryParse accepts "true" or "false" in any case and
                                    // ignores surrounding white space. Anything else is reported
                                    // below.
                                    if (Boolean.TryParse(unassign, out unassignBool))
                                    {
                                        // "unassign=false" is accepted and changes nothing. Only
                                        // true clears the agent, and it only writes a change when
                                        // an agent was set.
                                        if (unassignBool)
                                        {
                                            // Clearing agentExists means an agent found by the
                                            // search above is ignored when unassign is true. So
                                            // unassign wins over a new agent in the same request.
                                            agentID = DBNull.Value;
                                            agentExists = false;
                                            if (oldagentID != DBNull.Value)
                                            {
                                                // The former agent id is kept for the Unassigned
                                                // history entry written later.
                                                formerAgentId = (int)originalTicket["agentid"];
                                                changedToUnassign = true;

                                                updateQuery.Append("agentid = @agent,");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ErrorList.Append("Unassign value should be true or false | ");
                                        success = false;
                                    }
                                }
                                // agentID is an int whenever agentExists is true, because unassign
                                // sets agentExists to false before this cast.
                                if (agentExists && oldagent != (int)agentID)
                                {
                                    // Example: with stored agent 4, a search that resolves agent 7
                                    // sets changedAgent and adds agentid to the UPDATE. A search
                                    // that resolves agent 4 again changes nothing.
                                    changedAgent = true;
                                    updateQuery.Append("agentid = @agent,");
                                }

                                desc = context.Request["description"];
                                string query2 = string.Empty;
                                bool descChanged = false;
                                // A blank description means "leave as is" rather than "clear".
                                if (!String.IsNullOrWhiteSpace(desc))
                                {
                                    desc = desc.Replace("<p class=\"MsoNormal\"><o:p>&nbsp;</o:p></p>", "");
                                    desc = desc.Replace("<p class=\"MsoNormal\">&nbsp;</p>", "");
                                    desc = desc.Replace(" class=\"MsoNormal\"", "");
                                    desc = desc.Replace(" class=\"MsoListParagraph\"", "");
                                    desc = HtmlSanitizer.SanitizeHtml(desc);

                                    // This rejects HTML that contains only markup the sanitizer
                                    // removes, e.g. "<script>…</script>".
                                    if (!String.IsNullOrWhiteSpace(desc))
                                    {
                                        // This compares against the note from the first joined
                                        // row.
                                        if (desc != originalTicket["note"].ToString())
                                        {
                                            // Besides the text, the statement writes the note's
                                            // notetype as 3 again.
                                            query2 = "UPDATE htblnotes SET note=@note, notetype=@notetype WHERE noteid = @noteid";
                                            descChanged = true;
                                        }
                                    }
                                    else
                                    {
                                        ErrorList.Append("After sanitizing the HTML of the given description, the description is empty. | ");
                                        success = false;
                                    }
                                }

                                string subject = context.Request["subject"];
                                bool subjectChanged = false;
                                string oldSubject = originalTicket["subject"].ToString();
                                // A blank subject is ignored, and an unchanged one adds nothing,
                                // so the old subject is archived only when it actually changes.
                                if (!String.IsNullOrWhiteSpace(subject) && oldSubject != subject)
                                {
                                    updateQuery.Append("subject = @subject,");
                                    // -1 is stored as the editor in htbloldticketdata when no
                                    // agent was identified in this request.
                                    if (agentUserID == 0)
                                    {
                                        agentUserID = -1;
                                    }
                                    subjectChanged = true;
                                }

                                string ispersonal = context.Request["personal"];
                                bool personalChanged = false;
                                if (!String.IsNullOrWhiteSpace(ispersonal))
                                {
                                    bool ispersonalBool;
                                    if (Boolean.TryParse(ispersonal, out ispersonalBool))
                                    {
                                        // A NULL ispersonal counts as false, so sending false for
                                        // such a ticket is no change.
                                        if (ispersonalBool != Utils.FixDbNull<bool>(originalTicket["ispersonal"]))
                                        {
                                            // Example: a stored NULL with personal=true sets
                                            // personalChanged. personal=false on that ticket does
                                            // not.
                                            personalChanged = true;
                                            updateQuery.Append("isPersonal = @isPersonal,");
                                        }
                                    }
                                    else
                                    {
                                        ErrorList.Append("IsPersonal value should be true or false | ");
                                        success = false;
                                    }
                                }


                                string userquery = "";
                                int userID = 0;
                                string user = "";
                                string email = "";
                                string userdomain = "";
                                string usrname = "";
                                bool userAssigned = false;

                                // The user is only changed when the given user resolves to an
                                // existing row or a row is created below. Blank user fields keep
                                // the current owner.
                                SearchUser(context.Request["username"], context.Request["email"], context.Request["displayname"], ref userID, ref user, ref email, ref usrname, ref userquery, ref ErrorList, ref userAssigned);
                                if (userAssigned)
                                {
                                    updateQuery.Append("fromuserid = @user,");
                                }
                                else if (!String.IsNullOrWhiteSpace(userquery))
                                {
                                    int outuserid;
                                    // The prepared INSERT runs as soon as SearchUser returns it,
                                    // and the new id is then bound as @user in the UPDATE.
                                    DB.ExecuteInsert(userquery, out outuserid, new IDbDataParameter[] { DB.NewDBParameter("@email", email), DB.NewDBParameter("@username", user), DB.NewDBParameter("@domain", userdomain), DB.NewDBParameter("@name", usrname) });
                                    userID = outuserid;
                                    updateQuery.Append("fromuserid = @user,");
                                    // The note about the created user goes into ErrorList, so it
                                    // follows the main message even when the update succeeds.
                                    ErrorList.Append("Given user didn't exist but is created.");

                                }

                                bool flagged = false;
                                // flagged must be non-NULL in the stored row, because it is cast
                                // straight to bool.
                                bool oldflagged = (bool)originalTicket["flagged"];
                                flaggedChanged = false;
                                // The 1900-01-01 value stays as @flaggeddate when no date or
                                // duration is given.
                                date = DateTime.Parse("1900-01-01 00:00:00.000");
                                string followUpDuration = "";
                                // -3 is the history type when no date or duration applies. -1
                                // marks a flag switched on without a date. CheckFollowUpDate
                                // replaces it with a day offset when a date or duration is given.
                                int followupHistory = -3;
                                // dateChanged and validDate are set through ref by
                                // CheckFollowUpDate. dateChanged decides whether flaggeddate is
                                // written and whether the Flagged history entry is recorded.
                                bool dateChanged = false;
                                bool validDate = false;

                                if (context.Request["followup"] != null)
                                {
                                    try
                                    {
                                        // Boolean.Parse accepts only "true" or "false", without
                                        // case. Anything else raises the FormatException caught
                                        // below.
                                        flagged = Boolean.Parse(context.Request["followup"]);
                                        // Example: a stored flag of false with followup=true gives
                                        // flaggedChanged true. followup=true on a ticket that is
                                        // already flagged leaves it false, but CheckFollowUpDate
                                        // still runs because flagged is true.
                                        flaggedChanged = flagged != oldflagged;

                                        if (flaggedChanged)
                                        {
                                            updateQuery.Append("flagged = @flagged,");
                                            // This only runs when the request turns the flag on.
                                            // The follow-up date logic below then decides the date
                                            // and the history type.
                                            if (!oldflagged)
                                            {
                                                flagged = true;
                                                followupHistory = -1;
                                            }
                                        }

                                        if (flagged)
                                        {
                                            // With follow-up on, CheckFollowUpDate may add
                                            // flaggeddate to the UPDATE and sets followupHistory
                                            // to a day offset or to -1.
                                            CheckFollowUpDate(originalTicket, ref context, ref updateQuery, ref date, ref flagged, ref followupHistory, ref dateChanged, ref validDate, ref followUpDuration);
                                        }
                                        else if (flaggedChanged) // followup = false, controleer dat de flaggeddate dan ook reset wordt!
                                        {
                                            // Switching follow-up off also writes flaggeddate,
                                            // using the default date still held in date.
                                            updateQuery.Append("flaggeddate = @flaggeddate,");
                                        }
                                    }
                                    catch (FormatException)
                                    {
                                        // A followup value that is neither true nor false fails
                                        // the request. Plain Exceptions thrown by
                                        // CheckFollowUpDate for dates are not caught here and pass
                                        // on to the outer catch.
                                        ErrorList.Append("Followup has an invalid value. The value must be 'True' or 'False'. | ");
                                        success = false;
                                    }
                                }
                                else if (!String.IsNullOrEmpty(context.Request["followupdate"]) || !String.IsNullOrEmpty(context.Request["followupduration"])) //Followup-value is not passed, but there is an update for this ticket. Followup must then remain the same, both in query and history.
                                {
                                    // In this path flagged starts false. CheckFollowUpDate sets it
                                    // true and adds the flag to the UPDATE only when the date
                                    // actually changes, so an unchanged date writes nothing.
                                    CheckFollowUpDate(originalTicket, ref context, ref updateQuery, ref date, ref flagged, ref followupHistory, ref dateChanged, ref validDate, ref followUpDuration);
                                }

                                List<int> agentsToSubscribe = new List<int>();
                                string subscriberquery = "";
                                hasSubscribers = false;


                                if (context.Request["subscribers"] != null)
                                {
                                    // Entries are split on commas and trimmed. Empty entries from
                                    // ",," or a trailing comma are skipped in SearchSubscribers.
                                    GetAgentsToSubscribe(context.Request["subscribers"].Split(',').Select(p => p.Trim()).ToArray(), ticketid, out agentsToSubscribe, out Dictionary<string, string> invalidAgentSubscribers);
                                    if (invalidAgentSubscribers.Count > 0)
                                    {
                                        foreach (KeyValuePair<string, string> keyValue in invalidAgentSubscribers)
                                        {
                                            // Each invalid entry is reported by its own text
                                            // together with the reason SearchSubscribers gave. The
                                            // separator has no space, but the final TrimEnd still
                                            // strips a trailing '|'.
                                            ErrorList.Append("Agent to subscribe " + keyValue.Key + " " + keyValue.Value + "|");
                                        }
                                        // An invalid subscriber sets success to false, and in that
                                        // case no subscriber insert is prepared for the valid
                                        // agents listed beside it.
                                        success = false;
                                    } else if (agentsToSubscribe.Count > 0)
                                    {
                                        // Reassigning success here lets a valid subscriber list
                                        // set success to true after earlier checks have run.
                                        success = true;
                                        hasSubscribers = true;
                                        // This statement runs once for each agent in
                                        // agentsToSubscribe.
                                        subscriberquery = "INSERT INTO [htblticketsubscribers] (ticketid,agentid,type) VALUES (@ticketid,@agentid,1)";
                                    }
                                }

                                List<int> agentsToUnsubscribe = new List<int>();
                                string unsubscriberquery = "";
                                bool hasUnsubscribers = false;

                                // "unsubscribe" takes precedence, and "unsubscribers" is only read
                                // when it is absent.
                                string tmpUnsubscribe = context.Request["unsubscribe"] ?? context.Request["unsubscribers"];
                                if (!String.IsNullOrWhiteSpace(tmpUnsubscribe))
                                {
                                    // Unsubscribe entries are split and trimmed the same way, and
                                    // SearchSubscribers keeps only the agents currently subscribed
                                    // to this ticket.
                                    GetAgentsToUnsubscribe(tmpUnsubscribe.Split(',').Select(p => p.Trim()).ToArray(), ticketid, out agentsToUnsubscribe, out Dictionary<string, string> invalidAgentUnsubscribes);
                                    if (invalidAgentUnsubscribes.Count > 0)
                                    {
                                        foreach (KeyValuePair<string, string> keyValue in invalidAgentUnsubscribes)
                                        {
                                            ErrorList.Append("Agent to unsubscribe " + keyValue.Key + " " + keyValue.Value + "|");
                                        }
                                        success = false;
                                    } else if (agentsToUnsubscribe.Count > 0)
                                    {
                                        // Like the subscriber branch, this sets success to true
                                        // when at least one valid agent is found.
                                        success = true;
                                        hasUnsubscribers = true;
                                        // The DELETE runs once for each agent in
                                        // agentsToUnsubscribe.
                                        unsubscriberquery = "DELETE FROM [htblticketsubscribers] WHERE ticketid = @ticketid AND agentid=(@agentid)";
                                    }
                                    if (agentsToSubscribe.Count > 0)
                                    {
                                        // An agent named in both subscribers and unsubscribe is
                                        // not subscribed. If the agent is already subscribed, the
                                        // unsubscribe still runs. For example, subscribers=5,7
                                        // with unsubscribe=7 subscribes only 5.
                                        List<int> agentsMinusAgentsNeedUnsubscribing = agentsToSubscribe.Intersect(agentsToUnsubscribe).ToList();
                                        // agentsMinusAgentsNeedUnsubscribing holds the agents
                                        // named in both lists. They are removed from the subscribe
                                        // list only.
                                        if (agentsMinusAgentsNeedUnsubscribing.Any())
                                        {
                                            foreach (int agent in agentsMinusAgentsNeedUnsubscribing)
                                            {
                                                agentsToSubscribe.Remove(agent);
                                            }
                                        }

                                        // If every requested subscriber cancelled out, the insert
                                        // and its history are skipped entirely.
                                        if (!agentsToSubscribe.Any())
                                        {
                                            subscriberquery = "";
                                            hasSubscribers = false;
                                        }
                                    }
                                }

                                // updated stays null unless the htblticket UPDATE runs.
                                DateTime? updated = null;
                                // Message holds only the outcome text. Validation details come
                                // from ErrorList and are appended to it in the response.
                                string Message;
                                if (success)
                                {
                                    parameters = new List<IDbDataParameter>();
                                    // flaggedChanged is listed separately, so turning the flag on
                                    // or off counts as an update even with no other change.
                                    if ((updateQuery.ToString() != "" || teamQuery != "" || subscriberquery != "" || unsubscriberquery != "" || !String.IsNullOrEmpty(query2)) || flaggedChanged)
                                    {
                                        if (updateQuery.ToString() != "")
                                        {
                                            // A duration is turned into a date only here, when the
                                            // UPDATE is actually built. For example, duration "7"
                                            // gives today's database date at midnight plus 7 days.
                                            if (flagged && followUpDuration != "")
                                            {
                                                // Only the date part of the database clock is kept,
                                                // so the follow-up falls at midnight.
                                                date = DB.GetDBDate().Date;
                                                // followUpDuration was already parsed as an integer
                                                // in CheckFollowUpDate, so this parse gets a numeric
                                                // text.
                                                date = date.AddDays(double.Parse(followUpDuration));
                                            }

                                            // Every parameter is bound even when its column is not
                                            // in the SET list. Unused ones do not affect the
                                            // statement.
                                            parameters.Add(DB.NewDBParameter("@type", typeid));
                                            parameters.Add(DB.NewDBParameter("@state", stateid));
                                            parameters.Add(DB.NewDBParameter("@priority", priorityid));
                                            // @agent is an int, 0, or DBNull.Value after unassign,
                                            // and the last case writes a NULL agentid.
                                            parameters.Add(DB.NewDBParameter("@agent", agentID));
                                            parameters.Add(DB.NewDBParameter("@flagged", flagged));
                                            parameters.Add(DB.NewDBParameter("@flaggeddate", date));

                                            parameters.Add(DB.NewDBParameter("@ticketid", ticketid));
                                            parameters.Add(DB.NewDBParameter("@subject", subject));
                                            // isPersonal is bound as the raw request string, as
                                            // sent.
                                            parameters.Add(DB.NewDBParameter("@isPersonal", ispersonal));
                                            // @user is 0 unless a user was created above, and it
                                            // only takes effect when fromuserid is in the SET
                                            // list.
                                            parameters.Add(DB.NewDBParameter("@user", userID));

                                            // The trailing comma from the last "x = @x," fragment
                                            // is removed before updated=getDate() is appended.
                                            updateQuery = new StringBuilder(updateQuery.ToString().TrimEnd(new char[] { ',' }));
                                            // Example: a changed priority and subject give UPDATE
                                            // htblticket SET priority = @priority,subject =
                                            // @subject , updated=getDate() WHERE ticketid =
                                            // @ticketid.
                                            DB.ExecuteNonQuery(String.Format("UPDATE htblticket SET {0} , updated=getDate() WHERE ticketid = @ticketid", updateQuery), parameters.ToArray());
                                            // The updated timestamp is only read back when the
                                            // ticket row itself changed. For team, subscriber or
                                            // description-only edits it is null.
                                            updated = (DateTime?)DB.ExecuteScalar("SELECT updated from htblticket WHERE ticketid = @ticketid", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid) });
                                        }

                                        if (teamQuery != "")
                                        {
                                            // Both team statements use the same two parameter
                                            // names, so one call serves either the UPDATE or the
                                            // INSERT.
                                            DB.ExecuteNonQuery(teamQuery, new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@teamid", teamid) });
                                        }

                                        if (subscriberquery != "")
                                        {
                                            foreach (int agentId in agentsToSubscribe)
                                            {
                                                // Each subscriber gets its own INSERT.
                                                // SearchSubscribers has already dropped agents that
                                                // were subscribed.
                                                DB.ExecuteNonQuery(subscriberquery, new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@agentid", agentId) });
                                            }
                                        }

                                        if (unsubscriberquery != "")
                                        {
                                            foreach (int agentId in agentsToUnsubscribe)
                                            {
                                                DB.ExecuteNonQuery(unsubscriberquery, new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@agentid", agentId) });
                                            }
                                        }

                                        if (!String.IsNullOrEmpty(query2))
                                        {
                                            // agentUserID becomes -1 here too, so a
                                            // description-only change without an identified agent
                                            // stores -1 as the editor in htbloldticketdata.
                                            if (agentUserID == 0)
                                            {
                                                agentUserID = -1;
                                            }
                                            // Only the note id taken from the first joined row is
                                            // updated.
                                            DB.ExecuteNonQuery(query2, new IDbDataParameter[] { DB.NewDBParameter("@note", desc), DB.NewDBParameter("@notetype", 3), DB.NewDBParameter("@noteid", originalTicket["noteid"].ToString()) });
                                        }

                                        if (typeChanged)
                                        {
                                            // History entries are written after all data
                                            // statements, one per change flag, in the fixed order
                                            // below.
                                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.TicketTypeID, typeid }, { HistoryItem.Status, 1 } };
                                            HistoryController.InsertHistory(HistoryType.TypeChanged, ticketid, DictHistory);
                                        }

                                        if (stateChanged)
                                        {
                                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.TicketStateID, stateid }, { HistoryItem.Status, 0 } };
                                            HistoryController.InsertHistory(HistoryType.StatusChanged, ticketid, DictHistory);
                                        }

                                        if (prioChanged)
                                        {
                                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.Priority, priorityid }, { HistoryItem.Status, 1 } };
                                            HistoryController.InsertHistory(HistoryType.PriorityChanged, ticketid, DictHistory);
                                        }

                                        if (teamChanged)
                                        {
                                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.TeamID, teamid }, { HistoryItem.Status, 1 } };
                                            HistoryController.InsertHistory(HistoryType.TeamChanged, ticketid, DictHistory);
                                        }

                                        if (changedAgent)
                                        {
                                            // The newly assigned agent goes into both history
                                            // fields.
                                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.AgentID, agentID }, { HistoryItem.AgentID2, agentID } };

                                            HistoryController.InsertHistory(HistoryType.AgentAssigned, ticketid, DictHistory);
                                        }

                                        if (changedToUnassign)
                                        {
                                            // The agent id saved before the update is recorded, so
                                            // the history shows who was unassigned.
                                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.AgentID2, formerAgentId } };

                                            HistoryController.InsertHistory(HistoryType.Unassigned, ticketid, DictHistory);
                                        }

                                        // A changed date without a change of the flag also writes
                                        // the Flagged history entry, with the new offset in Type.
                                        if (flaggedChanged || dateChanged)
                                        {
                                            // The history entry records the new flag value, the
                                            // follow-up day offset or marker, and agent id 1.
                                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.Action, flagged }, { HistoryItem.Type, followupHistory }, { HistoryItem.Status, 1 }, { HistoryItem.AgentID, 1 } };
                                            HistoryController.InsertHistory(HistoryType.Flagged, ticketid, DictHistory);
                                        }

                                        if (hasSubscribers)
                                        {
                                            foreach (int agentId in agentsToSubscribe)
                                            {
                                                // Each added subscriber gets its own history entry.
                                                DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.Type, 1 }, { HistoryItem.AgentID2, agentId } };
                                                HistoryController.InsertHistory(HistoryType.SubscriberAdded, ticketid, DictHistory);
                                            }
                                        }

                                        if (hasUnsubscribers)
                                        {
                                            foreach (int agentId in agentsToUnsubscribe)
                                            {
                                                // Each removed subscriber gets its own entry, with
                                                // -1 as AgentID.
                                                DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.AgentID, -1 }, { HistoryItem.AgentID2, agentId } };
                                                HistoryController.InsertHistory(HistoryType.Subscriberremoved, ticketid, DictHistory);
                                            }
                                        }

                                        if (descChanged || subjectChanged)
                                        {
                                            // The TicketEdited entry points at the note id taken
                                            // from the first joined row.
                                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.NoteID, originalTicket["noteid"].ToString() }, { HistoryItem.Status, 1 } };
                                            HistoryController.InsertHistory(HistoryType.TicketEdited, ticketid, DictHistory);
                                            // The values saved here come from before the update,
                                            // so htbloldticketdata keeps the previous subject and
                                            // description.
                                            DB.ExecuteNonQuery("INSERT htbloldticketdata (ticketid, subject, userid, description) VALUES (@p1, @p2, @p3, @p4)", DB.NewDBParameter("@p1", ticketid), DB.NewDBParameter("@p2", originalTicket["subject"]), DB.NewDBParameter("@p3", agentUserID), DB.NewDBParameter("@p4", originalTicket["note"].ToString()));

                                        }

                                        if (personalChanged)
                                        {
                                            DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.Status, 1 } };
                                            // ispersonal is known to parse here, because
                                            // personalChanged is only set after TryParse
                                            // succeeded.
                                            HistoryController.InsertHistory(Boolean.Parse(ispersonal) ? HistoryType.SetPersonal : HistoryType.UnsetPersonal, ticketid, DictHistory);
                                        }

                                        Message = "The update was successful.";
                                    }
                                    else
                                    {
                                        Message = "Nothing has been updated.";
                                        // A request with nothing to change reports Success false,
                                        // though no error occurred.
                                        success = false;
                                    }
                                }
                                else
                                {
                                    // On validation failure none of the statements gathered in
                                    // updateQuery, teamQuery, the subscriber queries or query2
                                    // runs, but the response still carries the re-read ticket.
                                    Message = "The update has failed. -> ";
                                    success = false;
                                }
                                // Trailing separators are stripped before ErrorList is appended to
                                // Message.
                                ErrorList = new StringBuilder(ErrorList.ToString().TrimEnd(new char[] { '|', ' ' }));
                                // The response is built from a fresh read, so it shows stored
                                // values including ones this request did not touch.
                                DataTable subscribers = DB.ExecuteDataset("SELECT agentid FROM [htblticketsubscribers] WHERE ticketid=@ticketid", true, DB.NewDBParameter("@ticketid", ticketid));
                                // First throws if the ticket row no longer exists, and the catch
                                // below then sends the failure response instead.
                                result = DB.ExecuteDataset(@"SELECT *, u.name as userdisplayName, a.name as agentname, a.userid as agentuserid, p.name as priorityname FROM htblticket
                                                        LEFT JOIN htblagents ON htblagents.agentid = htblticket.agentid
                                                        LEFT JOIN htblusers a ON a.userid = htblagents.userid
                                                        LEFT JOIN htblusers u ON u.userid = htblticket.fromuserid
                                                        LEFT JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
                                                        LEFT JOIN htblteams ON htblteams.teamid = htblticketteam.teamid
                                                        LEFT JOIN htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid
                                                        LEFT JOIN htblpriorities p ON p.priority = htblticket.priority
                                                        LEFT JOIN htblticketstates ON htblticketstates.ticketstateid = htblticket.ticketstateid
                                                        LEFT JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid AND htblnotes.notetype = 3
                                                        WHERE htblticket.ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketid)).AsEnumerable().First();

                                // Success is false on validation failure, but a user created
                                // during this call still exists.
                                EditTicketReturn res = new EditTicketReturn()
                                {
                                    Success = success,
                                    Message = Message + ErrorList,
                                    TicketID = ticketid,
                                    Subject = Utils.FixDbNull<string>(result["subject"]),
                                    Description = Utils.FixDbNull<string>(result["note"]),
                                    CreationDate = (DateTime)result["date"],
                                    Type = Utils.FixDbNull<string>(result["typename"]),
                                    Priority = Utils.FixDbNull<string>(result["priorityname"]),
                                    State = Utils.FixDbNull<string>(result["statename"]),
                                    Team = Utils.FixDbNull<string>(result["teamname"]),
                                    Agent = Utils.FixDbNull<string>(result["agentname"]),
                                    AgentID = result["agentuserid"] == DBNull.Value ? null : (int?)result["agentuserid"],
                                    User = Utils.FixDbNull<string>(result["userdisplayName"]),
                                    UserID = Utils.FixDbNull<int>(result["fromuserid"]),
                                    FollowUpDate = Utils.FixDbNull<DateTime>(result["flaggeddate"]),
                                    FollowUp = Utils.FixDbNull<bool>(result["flagged"]),
                                    Subscribers = subscribers.AsEnumerable().Select(row => (int)row["agentid"]).ToList(),
                                    IsPersonal = Utils.FixDbNull<bool>(result["ispersonal"]),
                                    Updated = updated
                                };

                                context.Response.Write(JsonConvert.SerializeObject(res));

                            }
                            catch (Exception e)
                            {
                                // Unlike AddTicket, the exception is not logged to file here; only
                                // its message is returned.
                                EditTicketReturn res = new EditTicketReturn()
                                {
                                    Success = false,
                                    Message = "Something went wrong. The update was unsuccessful -> " + e.Message
                                };
                                context.Response.Write(JsonConvert.SerializeObject(res));
                            }
                        }
                        else
                        {
                            // Each failure before the try writes its own response, so EditTicket
                            // has no single write at the end.
                            EditTicketReturn res = new EditTicketReturn()
                            {
                                Success = false,
                                Message = "No ticket found. The update was unsuccessful"
                            };
                            context.Response.Write(JsonConvert.SerializeObject(res));
                        }
                    }
                    else
                    {
                        EditTicketReturn res = new EditTicketReturn()
                        {
                            Success = false,
                            Message = "No ticket ID given. The update was unsuccessful"
                        };
                        context.Response.Write(JsonConvert.SerializeObject(res));
                    }
                }
                else
                {
                    EditTicketReturn res = new EditTicketReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The update was unsuccessful"
                    };
                    context.Response.Write(JsonConvert.SerializeObject(res));
                }
            }
            else
            {
                EditTicketReturn res = new EditTicketReturn()
                {
                    Success = false,
                    Message = "No key given. The update was unsuccessful"
                };
                context.Response.Write(JsonConvert.SerializeObject(res));
            }
        }


        /// <summary>
        /// The method writes into the caller's update query and flags through ref. It throws on
        /// invalid input, and EditTicket's catch turns that into a failed response.
        /// </summary>
        private static void CheckFollowUpDate(DataRow ticket, ref HttpContext c, ref StringBuilder query, ref DateTime followUpDate, ref bool flagged, ref int typeHistory, ref bool dateChanged, ref bool validDate, ref string followUpDuration)
        {
            // Both values are read straight from the request rather than passed in by EditTicket.
            string dateString = c.Request["followupdate"];
            string durationString = c.Request["followupduration"];
            // suppliedDateSix and durationSix only record whether each parameter is non-empty, so
            // a value made only of white space still counts as given.
            bool suppliedDateSix = !String.IsNullOrEmpty(dateString);
            bool durationSix = !String.IsNullOrEmpty(durationString);


            DateTime originalFollowUpDate;
            int? originalFollowUpDuration = null;
            // MinValue marks a ticket without a stored follow-up date in the comparisons below.
            originalFollowUpDate = DateTime.MinValue;
            // flaggeddate prints as "" when NULL, so only a ticket with a date gets an original
            // offset.
            if (!String.IsNullOrEmpty(ticket["flaggeddate"].ToString()))
            {
                originalFollowUpDate = (DateTime)ticket["flaggeddate"];
                // This is the stored follow-up date as a whole-day offset from today's database
                // date. A flaggeddate five days ahead gives 5, and one two days past gives -2. It
                // is null when the ticket has no follow-up date.
                originalFollowUpDuration = (originalFollowUpDate.Date.Subtract(DB.GetDBDate().Date)).Days;
            }

            // This branch is reached only from EditTicket's followup path, when neither a date nor
            // a duration is sent.
            if (!suppliedDateSix && !durationSix)
            {
                if (flagged)
                {
                    // -1 marks a flag set without a date, and it replaces any marker set earlier.
                    typeHistory = -1;
                }

                // Without a date or duration, the comparison is against the 1900-01-01 default.
                // Any ticket with a stored date counts as changed.
                if (originalFollowUpDate != followUpDate)
                {
                    // A ticket without a stored date also differs here, because MinValue is not
                    // the default held in followUpDate. So this branch always sets dateChanged,
                    // and flaggeddate is then written with that default.
                    dateChanged = true;
                }

            }
            else if (suppliedDateSix)
            {
                // Date and duration exclude each other. The throw reaches EditTicket's catch and
                // becomes a failed response, so nothing is written.
                if (durationSix) { throw new Exception("Please fill in only one of the fields FollowUpDate or FollowUpDuration. "); }
                // A date-only year-month-day value parses to midnight of that day, and a trailing
                // Z or offset keeps its kind.
                validDate = DateTime.TryParse(c.Request["followupdate"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out followUpDate);

                if (!validDate)
                {
                    throw new Exception("Date should be formatted following the ISO 8601 standard. e.g. 2017-10-06.");
                }

                // The history type becomes the day offset of the requested date. Sending the date
                // the ticket already has gives the same offset, so dateChanged stays false and
                // nothing is written.
                typeHistory = (followUpDate.Date.Subtract(DB.GetDBDate().Date)).Days;
                // Example: a stored date five days ahead and a requested date five days ahead give
                // 5 and 5, so nothing changes. A date six days ahead gives 6 and sets dateChanged.
                if (!(originalFollowUpDuration.HasValue && typeHistory == originalFollowUpDuration))
                {
                    dateChanged = true;
                    // The past-date check only runs when the offset differs from the stored one.
                    // Re-sending an existing date that has since passed is accepted.
                    if (followUpDate != DateTime.MinValue.Date && followUpDate < DB.GetDBDate().Date)
                    {
                        // A past date throws, and EditTicket's outer catch turns that into a
                        // failed response before anything is written.
                        throw new Exception("The chosen follow-up date is earlier than the current date. ");
                    }
                }
            }
            else if (durationSix)
            {
                // The duration text is handed back so that EditTicket can turn it into a date when
                // it builds the UPDATE.
                followUpDuration = durationString;
                // Int32.Parse runs before the TryParse check below, so a non-numeric duration
                // throws a FormatException first. The outer catch reports that exception's
                // message.
                typeHistory = Int32.Parse(durationString);
                // When the duration equals the current offset, it counts as no change. Sending "3"
                // for a date already three days ahead does nothing.
                if (!(originalFollowUpDuration.HasValue && typeHistory == originalFollowUpDuration))
                {
                    dateChanged = true;
                    int durationInt;
                    // A negative duration is rejected only when it differs from the stored offset.
                    if (!Int32.TryParse(durationString, out durationInt) || Int32.Parse(durationString) < 0)
                    {
                        // A negative duration that differs from the stored offset throws, while
                        // zero is accepted.
                        throw new Exception("Follow-up duration must be a postive integer value. ");
                    }
                }
            }

            // This path is for a follow-up date or duration sent without "followup". Changing the
            // date turns the flag on, so a ticket always has the flag set whenever it has a new
            // follow-up date.
            if (c.Request["followup"] == null & dateChanged)
            {
                // No followup value was set, but the followup time was changed.
                query.Append("flagged = @flagged,");
                // flagged is set through ref, so EditTicket binds true as @flagged.
                flagged = true;
            }

            if (dateChanged)
            {
                // flaggeddate is added only for a real change. It takes the parsed date or, for a
                // duration, the date EditTicket computes.
                query.Append("flaggeddate = @flaggeddate,");
            }
        }

        /// <summary>
        /// Updated is static, so any value set on it would be shared by every request in the
        /// process.
        /// </summary>
        public static object Updated { get; set; }


        /// <summary>
        /// Returns one ticket's main fields. The ticket row is read first, and each related name is
        /// fetched by its own query from the stored id. NULL ids leave empty strings, and a failing
        /// lookup, such as a missing type row, ends in the catch with the exception message.
        /// </summary>
        private static void GetTicket()
        {
            HttpContext context = HttpContext.Current;

            if (context.Request["key"] != null)
            {
                // A null scalar means no key row matched.
                if (DB.ExecuteScalar("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) }) != null)
                {
                    if (context.Request["ticketID"] != null)
                    {
                        // int.Parse runs outside the try, so a non-numeric ticketID throws out of
                        // the handler without a JSON response.
                        int ticketid = int.Parse(context.Request["ticketID"]);
                        DataTable result = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid=@ticketID", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", ticketid) });

                        if (result.Rows.Count > 0)
                        {
                            try
                            {
                                DataRow ticket = result.Rows[0];

                                string subject = "";
                                if (ticket["subject"] != DBNull.Value)
                                {
                                    subject = ticket["subject"].ToString();
                                }

                                DateTime date;
                                if (ticket["date"] != DBNull.Value)
                                {
                                    date = (DateTime)ticket["date"];
                                }
                                else
                                {
                                    // A NULL creation date is reported as DateTime.MinValue.
                                    date = DateTime.MinValue;
                                }

                                // ToString on a null scalar throws when the ticket has no type-3
                                // note. The catch reports it.
                                string desc = DB.ExecuteScalar("SELECT note FROM htblnotes WHERE ticketid = @ticketid AND notetype = 3", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid) }).ToString();

                                string type = "";
                                if (ticket["tickettypeid"] != DBNull.Value)
                                {
                                    int typeid = (int)ticket["tickettypeid"];
                                    // ToString on the scalar throws when the stored id has no type
                                    // row, and the catch reports that.
                                    type = DB.ExecuteScalar("SELECT typename FROM htbltickettypes WHERE tickettypeid = @typeID", new IDbDataParameter[] { DB.NewDBParameter("@typeID", typeid) }).ToString();
                                }

                                string state = "";
                                if (ticket["ticketstateid"] != DBNull.Value)
                                {
                                    int stateid = (int)ticket["ticketstateid"];
                                    state = DB.ExecuteScalar("SELECT statename FROM htblticketstates WHERE ticketstateid = @stateID", new IDbDataParameter[] { DB.NewDBParameter("@stateID", stateid) }).ToString();
                                }

                                string priority = "";
                                if (ticket["priority"] != DBNull.Value)
                                {
                                    int priorityid = (int)ticket["priority"];
                                    priority = DB.ExecuteScalar("SELECT name FROM htblpriorities WHERE priority = @priorityID", new IDbDataParameter[] { DB.NewDBParameter("@priorityID", priorityid) }).ToString();
                                }


                                // When a ticket has several team links, only the first team the
                                // query returns is reported.
                                object tmpTeam = DB.ExecuteScalar("SELECT teamname FROM htblteams t JOIN htblticketteam tt ON tt.teamid = t.teamid WHERE tt.ticketid = @ticketID", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", ticketid) });
                                // Tickets without a team report this text instead of an empty
                                // string.
                                string team = "No team assigned";
                                if (tmpTeam != null)
                                {
                                    team = tmpTeam.ToString();
                                }

                                string userdisplayName = "";
                                int userID = 0;
                                if (ticket["fromuserid"] != DBNull.Value)
                                {
                                    userID = (int)ticket["fromuserid"];
                                    DataTable dtuser = DB.ExecuteDataset(@"SELECT u.userid, ad.username, u.name FROM htblusers u 
                                                            LEFT OUTER JOIN tblADusers ad ON ad.Userdomain = u.userdomain AND ad.Username = u.username 
                                                            WHERE userid = @userID", new IDbDataParameter[] { DB.NewDBParameter("@userID", userID) });
                                    // This placeholder remains when fromuserid has no matching
                                    // user row.
                                    userdisplayName = "No user assigned";
                                    if (dtuser.Rows.Count != 0)
                                    {
                                        // The display name falls back to the AD username when name
                                        // is empty. It is "" when there is no AD row either.
                                        if (dtuser.Rows[0]["name"] != DBNull.Value && !string.IsNullOrEmpty(dtuser.Rows[0]["name"].ToString()))
                                        {
                                            userdisplayName = dtuser.Rows[0]["name"].ToString();
                                        }
                                        else
                                        {
                                            userdisplayName = dtuser.Rows[0]["username"].ToString();
                                        }
                                    }
                                }

                                string agent = "";
                                int agentUserID = 0;
                                if (ticket["agentid"] != DBNull.Value)
                                {
                                    int agentid = (int)ticket["agentid"];
                                    // AgentID in the response is filled from fromuserid.
                                    agentUserID = (int)ticket["fromuserid"];

                                    // This placeholder remains when the agent id has no agent or
                                    // user row.
                                    agent = "No agent assigned";
                                    // ExecuteScalar returns the first column, u.name, so a NULL
                                    // name yields "" rather than the username.
                                    object agentname = DB.ExecuteScalar(@"SELECT u.name, ad.username FROM htblusers u 
                                                                        JOIN htblagents a ON a.userid = u.userid 
                                                                        LEFT OUTER JOIN tblADusers ad ON ad.Userdomain = u.userdomain AND ad.Username = u.username 
                                                                        WHERE a.agentid = @agentID", new IDbDataParameter[] { DB.NewDBParameter("@agentID", agentid) });
                                    if (agentname != null)
                                    {
                                        agent = agentname.ToString();
                                    }
                                }

                                bool followup = false;
                                if (ticket["flagged"] != DBNull.Value)
                                {
                                    // The stored flag is parsed from its text form, such as
                                    // "True", so the column must print as a boolean.
                                    followup = Boolean.Parse(ticket["flagged"].ToString());
                                }


                                // The response carries only the follow-up flag, with no follow-up
                                // date, subscribers or files.
                                GetTicketReturn res = new GetTicketReturn()
                                {
                                    Success = true,
                                    Message = "Ticket has been found",
                                    TicketID = ticketid,
                                    Subject = subject,
                                    Description = desc,
                                    CreationDate = date,
                                    Type = type,
                                    Priority = priority,
                                    State = state,
                                    Team = team,
                                    Agent = agent,
                                    AgentID = agentUserID,
                                    User = userdisplayName,
                                    UserID = userID,
                                    FollowUp = followup
                                };

                                context.Response.Write(JsonConvert.SerializeObject(res));
                            }
                            catch (Exception e)
                            {
                                GetTicketReturn res = new GetTicketReturn()
                                {
                                    Success = false,
                                    Message = "Something went wrong. -> " + e.Message
                                };
                                context.Response.Write(JsonConvert.SerializeObject(res));
                            }
                        }
                        else
                        {
                            GetTicketReturn res = new GetTicketReturn()
                            {
                                Success = false,
                                Message = "No ticket found"
                            };
                            context.Response.Write(JsonConvert.SerializeObject(res));
                        }
                    }
                    else
                    {
                        GetTicketReturn res = new GetTicketReturn()
                        {
                            Success = false,
                            Message = "No ticket ID given."
                        };
                        context.Response.Write(JsonConvert.SerializeObject(res));
                    }
                }
                else
                {
                    GetTicketReturn res = new GetTicketReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The update was unsuccessful"
                    };
                    context.Response.Write(JsonConvert.SerializeObject(res));
                }
            }
            else
            {
                GetTicketReturn res = new GetTicketReturn()
                {
                    Success = false,
                    Message = "No key given. The update was unsuccessful"
                };
                context.Response.Write(JsonConvert.SerializeObject(res));
            }
        }

        /// <summary>
        /// Links one asset to a ticket. The asset is found by name, by IP address or by both.
        /// Ambiguous matches and existing links are refused, and a new link records AssetAdded
        /// history.
        /// </summary>
        private static void AssignAsset()
        {
            HttpContext context = HttpContext.Current;
            AddAssetReturn res;

            if (context.Request["key"] != null)
            {
                DataTable keyResult = DB.ExecuteDataset("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) });

                if (keyResult.Rows.Count != 0)
                {
                    if (context.Request["ticketID"] != null)
                    {
                        int ticketid = int.Parse(context.Request["ticketID"]);
                        DataTable result = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid=@ticketID", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", ticketid) });

                        if (result.Rows.Count > 0)
                        {
                            // The ticket row is only used for its subject in the response.
                            DataRow ticket = result.Rows[0];

                            try
                            {
                                // At least one of assetname and ipaddress is required. Given both,
                                // the asset must match both.
                                if (context.Request["assetname"] != null || context.Request["ipaddress"] != null)
                                {

                                    // dtAsset is always replaced by one of the three queries,
                                    // because the enclosing condition guarantees that at least one
                                    // parameter is present.
                                    DataTable dtAsset = null;

                                    if (context.Request["assetname"] != null && context.Request["ipaddress"] != null)
                                    {
                                        // With both values given, both must match the same asset
                                        // row.
                                        dtAsset = DB.ExecuteDataset("SELECT assetid, assetname, ipaddress FROM tblassets WHERE assetname = @assetname AND ipaddress = @ip", new IDbDataParameter[] { DB.NewDBParameter("@assetname", context.Request["assetname"]), DB.NewDBParameter("@ip", context.Request["ipaddress"]) });
                                    }
                                    else if (context.Request["assetname"] != null)
                                    {
                                        dtAsset = DB.ExecuteDataset("SELECT assetid, assetname, ipaddress FROM tblassets WHERE assetname = @assetname", new IDbDataParameter[] { DB.NewDBParameter("@assetname", context.Request["assetname"]) });
                                    }
                                    else if (context.Request["ipaddress"] != null)
                                    {
                                        dtAsset = DB.ExecuteDataset("SELECT assetid, assetname, ipaddress FROM tblassets WHERE ipaddress = @ip", new IDbDataParameter[] { DB.NewDBParameter("@ip", context.Request["ipaddress"]) });
                                    }
                                    // Only a unique match is assigned. Several matches ask for
                                    // both identifiers.
                                    if (dtAsset.Rows.Count == 1)
                                    {
                                        // The response repeats the request's own values where
                                        // given, and stored values otherwise.
                                        string assetname = context.Request["assetname"] ?? dtAsset.Rows[0]["assetname"].ToString();
                                        string ipaddress = context.Request["ipaddress"] ?? dtAsset.Rows[0]["ipaddress"].ToString();
                                        // assetid is the key for the link and the history entry;
                                        // the name and IP address only serve to find the asset.
                                        int assetid = (int)dtAsset.Rows[0]["assetid"];
                                        // The existing link is checked first, so the same asset is
                                        // never linked twice to a ticket.
                                        if (DB.ExecuteDataset("SELECT assetid FROM htblticketasset WHERE ticketid = @ticketid AND assetid = @assetid", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@assetid", assetid) }).Rows.Count <= 0)
                                        {
                                            // Only the link row is written, and tblassets itself
                                            // is not changed.
                                            DB.ExecuteNonQuery("INSERT INTO htblticketasset (ticketid,assetid) VALUES (@ticketID, @assetID)", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", ticketid), DB.NewDBParameter("@assetID", assetid) });
                                            Dictionary<HistoryItem, object> DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.AssetID, assetid }, { HistoryItem.Status, 1 } };
                                            HistoryController.InsertHistory(HistoryType.AssetAdded, ticketid, DictHistory);

                                            res = new AddAssetReturn()
                                            {
                                                Success = true,
                                                Message = "The asset has been successfully assigned.",
                                                TicketID = ticketid,
                                                Subject = ticket["subject"].ToString(),
                                                Assetname = assetname,
                                                IPAdress = ipaddress
                                            };
                                            // GetTicketAssets is called with the ticket id and
                                            // true once the link is stored, and its return value
                                            // is not used here.
                                            HelpdeskActions.GetTicketAssets(ticketid, true);
                                        }
                                        else
                                        {
                                            // A repeated assignment fails without writing history.
                                            res = new AddAssetReturn()
                                            {
                                                Success = false,
                                                Message = "The asset has already been assigned."
                                            };
                                        }
                                    }
                                    else if (dtAsset.Rows.Count > 1)
                                    {
                                        res = new AddAssetReturn()
                                        {
                                            Success = false,
                                            Message = "Multiple assets were found with given parameters. Try submitting both assetname and ip-address"
                                        };
                                    }
                                    else
                                    {
                                        res = new AddAssetReturn()
                                        {
                                            Success = false,
                                            Message = "Such asset does not exist."
                                        };
                                    }
                                }
                                else
                                {
                                    res = new AddAssetReturn()
                                    {
                                        Success = false,
                                        Message = "No asset parameters are given. No asset could be assigned"
                                    };
                                }
                            }
                            catch (Exception e)
                            {
                                // Unlike most handlers, the exception message passes through
                                // JSONHelper.EscapeValue before JsonConvert serializes the
                                // response.
                                res = new AddAssetReturn()
                                {
                                    Success = false,
                                    Message = "Something went wrong. The asset could not be assigned -> " + JSONHelper.EscapeValue(e.Message)
                                };
                            }
                        }
                        else
                        {
                            res = new AddAssetReturn()
                            {
                                Success = false,
                                Message = "No ticket found. The asset could not be assigned"
                            };
                        }
                    }
                    else
                    {
                        res = new AddAssetReturn()
                        {
                            Success = false,
                            Message = "No ticket ID given. The asset could not be assigned"
                        };
                    }
                }
                else
                {
                    res = new AddAssetReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The asset could not be assigned"
                    };
                }
            }
            else
            {
                res = new AddAssetReturn()
                {
                    Success = false,
                    Message = "No key given. The asset could not be assigned"
                };
            }

            // Every branch sets res, and this single write sends it.
            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Removes one asset link from a ticket, using the same lookup rules as AssignAsset, and
        /// records AssetRemoved history.
        /// </summary>
        private static void UnassignAsset()
        {
            HttpContext context = HttpContext.Current;
            RemoveAssetReturn res;

            if (context.Request["key"] != null)
            {
                DataTable keyResult = DB.ExecuteDataset("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) });

                if (keyResult.Rows.Count != 0)
                {
                    if (context.Request["ticketID"] != null)
                    {
                        int ticketid = int.Parse(context.Request["ticketID"]);
                        DataTable result = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid=@ticketID", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", ticketid) });

                        if (result.Rows.Count > 0)
                        {
                            DataRow ticket = result.Rows[0];

                            try
                            {
                                // dtAsset is set by one of the branches below whenever an asset
                                // parameter is present.
                                DataTable dtAsset = null;
                                if (context.Request["assetname"] != null || context.Request["ipaddress"] != null)
                                {

                                    if (context.Request["assetname"] != null && context.Request["ipaddress"] != null)
                                    {
                                        dtAsset = DB.ExecuteDataset("SELECT assetid, assetname, ipaddress FROM tblassets WHERE assetname = @assetname AND ipaddress = @ip", new IDbDataParameter[] { DB.NewDBParameter("@assetname", context.Request["assetname"]), DB.NewDBParameter("@ip", context.Request["ipaddress"]) });
                                    }
                                    else if (context.Request["assetname"] != null)
                                    {
                                        dtAsset = DB.ExecuteDataset("SELECT assetid, assetname, ipaddress FROM tblassets WHERE assetname = @assetname", new IDbDataParameter[] { DB.NewDBParameter("@assetname", context.Request["assetname"]) });
                                    }
                                    else if (context.Request["ipaddress"] != null)
                                    {
                                        dtAsset = DB.ExecuteDataset("SELECT assetid, assetname, ipaddress FROM tblassets WHERE ipaddress = @ip", new IDbDataParameter[] { DB.NewDBParameter("@ip", context.Request["ipaddress"]) });
                                    }
                                    if (dtAsset.Rows.Count == 1)
                                    {
                                        string assetname = context.Request["assetname"] ?? dtAsset.Rows[0]["assetname"].ToString();
                                        string ipaddress = context.Request["ipaddress"] ?? dtAsset.Rows[0]["ipaddress"].ToString();
                                        int assetid = (int)dtAsset.Rows[0]["assetid"];

                                        // Only an asset already linked to the ticket can be
                                        // removed, so no history entry is written for a missing
                                        // link.
                                        if (DB.ExecuteDataset("SELECT assetid FROM htblticketasset WHERE ticketid = @ticketid AND assetid = @assetid", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@assetid", assetid) }).Rows.Count > 0)
                                        {
                                            // The DELETE targets only the link for this ticket and
                                            // asset, so the asset stays linked to other tickets.
                                            DB.ExecuteNonQuery("DELETE htblticketasset WHERE assetid = @assetid AND ticketid = @ticketid", new IDbDataParameter[] { DB.NewDBParameter("@assetid", assetid), DB.NewDBParameter("@ticketid", ticketid) });
                                            Dictionary<HistoryItem, object> DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.AssetID, assetid }, { HistoryItem.Status, 1 } };
                                            HistoryController.InsertHistory(HistoryType.AssetRemoved, ticketid, DictHistory);

                                            // As in AssignAsset, the response repeats the
                                            // request's own values where they were given.
                                            res = new RemoveAssetReturn()
                                            {
                                                Success = true,
                                                Message = "The asset has been unassigned.",
                                                TicketID = ticketid,
                                                Subject = ticket["subject"].ToString(),
                                                Assetname = assetname,
                                                IPAdress = ipaddress
                                            };
                                        }
                                        else
                                        {
                                            res = new RemoveAssetReturn()
                                            {
                                                Success = false,
                                                Message = "This asset is not assigned and can not be unassigned"
                                            };
                                        }
                                    }
                                    else if (dtAsset.Rows.Count > 1)
                                    {
                                        res = new RemoveAssetReturn()
                                        {
                                            Success = false,
                                            Message = "Multiple assets were found with given parameters. Try submitting both assetname and ip-address"
                                        };
                                    }
                                    else
                                    {
                                        res = new RemoveAssetReturn()
                                        {
                                            Success = false,
                                            Message = "Such asset does not exist."
                                        };
                                    }
                                }
                                else
                                {
                                    res = new RemoveAssetReturn()
                                    {
                                        Success = false,
                                        Message = "No asset parameters are given. No asset could be unassigned"
                                    };
                                }
                            }
                            catch (Exception e)
                            {
                                res = new RemoveAssetReturn()
                                {
                                    Success = false,
                                    Message = "Something went wrong. The asset could not be unassigned -> " + JSONHelper.EscapeValue(e.Message)
                                };
                            }
                        }
                        else
                        {
                            res = new RemoveAssetReturn()
                            {
                                Success = false,
                                Message = "No ticket found. The asset could not be unassigned"
                            };
                        }
                    }
                    else
                    {
                        res = new RemoveAssetReturn()
                        {
                            Success = false,
                            Message = "No ticket ID given. The asset could not be unassigned"
                        };
                    }
                }
                else
                {
                    res = new RemoveAssetReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The asset could not be unassigned"
                    };
                }
            }
            else
            {
                res = new RemoveAssetReturn()
                {
                    Success = false,
                    Message = "No key given. The asset could not be unassigned"
                };
            }

            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Lists the name and IP address of every asset linked to a ticket, and an empty list is
        /// still a success.
        /// </summary>
        private static void GetAssignedAssets()
        {
            GetAssetsReturn res;
            HttpContext context = HttpContext.Current;

            if (context.Request["key"] != null)
            {
                if (DB.ExecuteScalar("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) }) != null)
                {
                    if (context.Request["ticketID"] != null)
                    {
                        int ticketid = int.Parse(context.Request["ticketID"]);
                        DataTable result = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid=@ticketID", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", ticketid) });

                        if (result.Rows.Count > 0)
                        {
                            DataRow ticket = result.Rows[0];

                            try
                            {

                                // An asset linked to the ticket but missing from tblassets drops
                                // out through the inner join.
                                DataTable assets = DB.ExecuteDataset(@"SELECT assetname, ipaddress FROM tblassets a
                                                                     JOIN htblticketasset ta ON ta.assetid = a.assetid
                                                                     WHERE ta.ticketid = @ticketid", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid) });

                                List<ApiAsset> assetlist = new List<ApiAsset>();
                                // Each joined row becomes one ApiAsset, and DBNull values turn
                                // into empty strings through ToString.
                                foreach (DataRow assetRow in assets.Rows)
                                {
                                    ApiAsset asset = new ApiAsset()
                                    {
                                        Assetname = assetRow["assetname"].ToString(),
                                        IPAdress = assetRow["ipaddress"].ToString()
                                    };
                                    assetlist.Add(asset);
                                }

                                // Assets carries only names and IP addresses, not asset ids.
                                res = new GetAssetsReturn()
                                {
                                    Success = true,
                                    Message = "The assigned assets are successfully returned.",
                                    TicketID = ticketid,
                                    Subject = ticket["subject"].ToString(),
                                    Assets = assetlist,
                                };
                            }
                            catch (Exception e)
                            {
                                res = new GetAssetsReturn()
                                {
                                    Success = false,
                                    Message = "Something went wrong. No assets could be returned -> " + JSONHelper.EscapeValue(e.Message)
                                };
                            }
                        }
                        else
                        {
                            res = new GetAssetsReturn()
                            {
                                Success = false,
                                Message = "No ticket found. No assets could be returned"
                            };
                        }
                    }
                    else
                    {
                        res = new GetAssetsReturn()
                        {
                            Success = false,
                            Message = "No ticket ID given. No assets could be returned"
                        };
                    }
                }
                else
                {
                    res = new GetAssetsReturn()
                    {
                        Success = false,
                        Message = "Invalid key. No assets could be returned"
                    };
                }
            }
            else
            {
                res = new GetAssetsReturn()
                {
                    Success = false,
                    Message = "No key given. No assets could be returned"
                };
            }

            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Adds a public or internal note to a ticket. Text, date and author are validated first.
        /// On success the method creates the author if needed, links the author to the ticket,
        /// inserts the note reusing the ticket's latest email message id, writes history, updates
        /// the last-note fields for public notes, saves files and refreshes the notes count.
        /// </summary>
        private static void AddNote()
        {
            HttpContext context = HttpContext.Current;
            string text = "";
            int userid;
            int typeid;
            StringBuilder Message = new StringBuilder();
            AddNoteReturn res;
            int noteID;
            string type;
            bool success = true;
            DateTime date;
            List<string> files = new List<string>();

            if (context.Request["key"] != null)
            {
                DataTable keyResult = DB.ExecuteDataset("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) });
                if (keyResult.Rows.Count != 0)
                {
                    if (context.Request["ticketID"] != null)
                    {
                        int ticketid = int.Parse(context.Request["ticketID"]);
                        DataTable ticket = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid=@ticketID", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", ticketid) });

                        if (ticket.Rows.Count > 0)
                        {
                            try
                            {
                                // ticketParam supplies the owner id for the relation check and the
                                // subject for the response.
                                DataRow ticketParam = ticket.Rows[0];

                                text = "";
                                // Only a missing parameter fails. An empty text, or one the
                                // sanitizer strips completely, is stored as an empty note.
                                if (context.Request["text"] != null)
                                {
                                    text = context.Request["text"];
                                    text = text.Replace("<p class=\"MsoNormal\"><o:p>&nbsp;</o:p></p>", "");
                                    text = text.Replace("<p class=\"MsoNormal\">&nbsp;</p>", "");
                                    text = text.Replace(" class=\"MsoNormal\"", "");
                                    text = text.Replace(" class=\"MsoListParagraph\"", "");
                                    text = HtmlSanitizer.SanitizeHtml(text);
                                }
                                else
                                {
                                    success = false;
                                    Message.Append("No text for the note is given. | ");
                                }

                                // The type is matched without case. "public" and "1" mean public;
                                // "internal", "private" and "2" mean internal. Anything else falls
                                // back to public.
                                if (!String.IsNullOrWhiteSpace(context.Request["type"]))
                                {
                                    typeid = 1;
                                    switch (context.Request["type"].ToLowerInvariant()) //Case insensitive equality checks
                                    {
                                        case "public":
                                        case "1":
                                            typeid = 1;
                                            type = "Public";
                                            break;
                                        case "internal":
                                        case "private":
                                        case "2":
                                            typeid = 2;
                                            type = "Internal";
                                            break;
                                        default:
                                            typeid = 1; //Default to Public if no or a wrong Type value has been set
                                            type = "Public";
                                            break;
                                    }
                                }
                                else
                                {
                                    typeid = 1;
                                    type = "Public";
                                }

                                // Without a "date", the database clock is used. A given date is
                                // parsed with the server's culture.
                                date = DB.GetDBDate();
                                if (context.Request["date"] != null)
                                {
                                    try
                                    {
                                        // DateTime.Parse uses the server's current culture, so the
                                        // day and month order of the input is read according to
                                        // that culture.
                                        date = DateTime.Parse(context.Request["date"]);
                                    }
                                    catch (FormatException)
                                    {
                                        Message.Append("Given date is not in a correct format: '" + context.Request["date"] + "' | ");
                                        success = false;
                                    }
                                }

                                string user = "";
                                string email = "";
                                string name = "";
                                string domain = "";
                                userid = 0;
                                string query = "";
                                Dictionary<HistoryItem, object> DictHistory = new Dictionary<HistoryItem, object>();
                                DataTable msgid;
                                string userEmail = "";


                                // userAssigned starts true, so only a failure reported by
                                // SearchUser turns it false.
                                bool userAssigned = true;
                                // The AD username goes into userEmail and the email into email, so
                                // the INSERT below binds @username to an empty user string.
                                SearchUser(context.Request["username"], context.Request["email"], context.Request["displayname"], ref userid, ref userEmail, ref email, ref name, ref query, ref Message, ref userAssigned);
                                if (!userAssigned) { success = false; Message.Append("No user given. | "); }

                                if (success)
                                {
                                    // A non-empty query means SearchUser found no user but
                                    // prepared an INSERT for one.
                                    if (query != "")
                                    {
                                        DB.ExecuteInsert(query, out userid, DB.NewDBParameter("@email", email), DB.NewDBParameter("@username", user), DB.NewDBParameter("@domain", domain), DB.NewDBParameter("@name", name));
                                        // A newly created author is linked to the ticket, so later
                                        // notes from them count as user replies.
                                        DB.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid, type, date) VALUES (@ticketid, @userid, 1, GETDATE())", DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@userid", userid));
                                        // This note follows the success text in the response.
                                        Message.Append("Given user didn't exist but is created.");
                                    }
                                    else
                                    {
                                        // An existing author is linked unless they are the ticket
                                        // owner, an agent, or already linked.
                                        if (!(DB.ExecuteDataset("SELECT * FROM htblusers WHERE (userid IN (SELECT userid FROM htblusers u JOIN htblticket t ON t.fromuserid = u.userid WHERE t.fromuserid = @ticketowner) OR userid IN (SELECT userid FROM htblagents)) AND userid = @userid", DB.NewDBParameter("@ticketowner", ticketParam["fromuserid"]), DB.NewDBParameter("@userid", userid)).Rows.Count == 1) && !((int)DB.ExecuteScalar("SELECT COUNT(userid) FROM htblticketuserrelation WHERE userid = @userid AND ticketid = @ticketid", DB.NewDBParameter("@userid", userid), DB.NewDBParameter("@ticketid", ticketid)) > 0))
                                        {
                                            // Example: a user who is neither the owner nor an
                                            // agent, and has no relation row yet, gets one. The
                                            // owner, any agent and an already linked user get
                                            // none.
                                            DB.ExecuteNonQuery("INSERT INTO htblticketuserrelation (ticketid, userid, type, date) VALUES (@ticketid, @userid, 1, GETDATE())", DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@userid", userid));
                                        }
                                    }

                                    // The note reuses the most recent email message id of the
                                    // ticket, so replies stay in the same mail thread. It is NULL
                                    // when none exists.
                                    msgid = DB.ExecuteDataset("SELECT TOP 1 emailmessageid FROM htblnotes WHERE ticketid = @p1 AND emailmessageid IS NOT NULL ORDER BY date DESC", DB.NewDBParameter("@p1", ticketid));

                                    // DB.GetDBDate is used above, so only an explicit value equal
                                    // to MinValue makes the database set the date.
                                    if (date == DateTime.MinValue)
                                    {
                                        // With the date at MinValue, the database clock sets the
                                        // note date instead of a bound value.
                                        DB.ExecuteInsert("INSERT INTO htblnotes (ticketid,userid,date,note,notetype,emailmessageid) VALUES (@ticketid,@userid,getDate(),@note,@type,@emailmessageid)", out noteID, DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@userid", userid), DB.NewDBParameter("@note", text), DB.NewDBParameter("@type", typeid), DB.NewDBParameter("@emailmessageid", (msgid.Rows.Count > 0 ? msgid.Rows[0]["emailmessageid"] : DBNull.Value)));
                                    }
                                    else
                                    {
                                        DB.ExecuteInsert("INSERT INTO htblnotes (ticketid,userid,date,note,notetype,emailmessageid) VALUES (@ticketid,@userid,@date,@note,@type,@emailmessageid)", out noteID, DB.NewDBParameter("@ticketid", ticketid), DB.NewDBParameter("@userid", userid), DB.NewDBParameter("@note", text), DB.NewDBParameter("@type", typeid), DB.NewDBParameter("@date", date), DB.NewDBParameter("@emailmessageid", (msgid.Rows.Count > 0 ? msgid.Rows[0]["emailmessageid"] : DBNull.Value)));
                                    }
                                    // The owner id is read again for the lastuserreply decision
                                    // below.
                                    int ticketowner = (int)DB.ExecuteScalar("SELECT TOP 1 htblticket.fromuserid FROM htblticket WHERE htblticket.ticketid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", ticketid) });

                                    DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.NoteID, noteID } };
                                    // typeid 1 records a public-note history entry and 2 an
                                    // internal one.
                                    HistoryController.InsertHistory((typeid == 1 ? HistoryType.AddedPublicNote : HistoryType.AddedInternalNote), ticketid, DictHistory);

                                    // Only public notes update userid_lastnote. lastuserreply is
                                    // only bumped when the author is the owner or a linked user,
                                    // not an agent.
                                    if (typeid == 1)
                                    {
                                        // Example: a public note by the owner or a linked user
                                        // sets userid_lastnote and lastuserreply. A note by an
                                        // unlinked author, such as an agent, sets only
                                        // userid_lastnote.
                                        DB.ExecuteNonQuery("UPDATE htblticket SET userid_lastnote = @p2" +
                                        ((DB.ExecuteDataset("SELECT userid FROM htblticketuserrelation WHERE ticketid = @p1 AND userid = @p2", DB.NewDBParameter("@p1", ticketid), DB.NewDBParameter("@p2", userid)).Rows.Count > 0 || ticketowner == userid) ? ", lastuserreply = GETDATE()" : "") +
                                        " WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketid),
                                        DB.NewDBParameter("@p2", userid));
                                    }

                                    // Files are tied to the new note, and content ids are matched
                                    // against "text".
                                    if (context.Request.Files.Count > 0)
                                    {
                                        files = SaveFilesToServer(context, noteID);
                                    }

                                    // CreationDate is the date bound for the insert, not a value
                                    // read back from the database.
                                    res = new AddNoteReturn()
                                    {
                                        Success = true,
                                        Message = "The creation was successful. " + Message,
                                        TicketID = ticketid,
                                        Subject = ticketParam["subject"].ToString(),
                                        NoteID = noteID,
                                        Text = text,
                                        User = user,
                                        UserID = userid,
                                        CreationDate = date,
                                        Type = type,
                                        Files = files
                                    };

                                    // The notes count is refreshed after a note is added.
                                    HelpdeskActions.GetTicketNotesCount(ticketid, true);
                                }
                                else
                                {
                                    Message = new StringBuilder(Message.ToString().TrimEnd(new char[] { '|', ' ' }));
                                    res = new AddNoteReturn()
                                    {
                                        Success = false,
                                        Message = "The creation was unsuccessful. -> " + Message
                                    };
                                }
                            }
                            catch (Exception e)
                            {
                                // The exception is neither logged nor escaped here; only its
                                // message is returned.
                                res = new AddNoteReturn()
                                {
                                    Success = false,
                                    Message = "Something went wrong. The creation was unsuccessful. -> " + e.Message
                                };
                            }
                        }
                        else
                        {
                            res = new AddNoteReturn()
                            {
                                Success = false,
                                Message = "No ticket found. The creation was unsuccessful"
                            };
                        }
                    }
                    else
                    {
                        res = new AddNoteReturn()
                        {
                            Success = false,
                            Message = "No ticket ID given. The creation was unsuccessful"
                        };
                    }
                }
                else
                {
                    res = new AddNoteReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The creation was unsuccessful"
                    };
                }
            }
            else
            {
                res = new AddNoteReturn()
                {
                    Success = false,
                    Message = "No key given. The creation was unsuccessful"
                };
            }
            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Replaces the text of one note found by id and records EditedNote history. The response
        /// combines the note with its ticket's subject and creation date.
        /// </summary>
        private static void EditNote()
        {
            EditNoteReturn res;
            HttpContext context = HttpContext.Current;
            // query2 stays empty when no text is sent, which leads to the "No update parameters"
            // response.
            string query2 = "";

            if (context.Request["key"] != null)
            {
                DataTable keyResult = DB.ExecuteDataset("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) });

                if (keyResult.Rows.Count != 0)
                {
                    if (context.Request["noteid"] != null)
                    {
                        int noteID = int.Parse(context.Request["noteid"]);
                        DataTable note = DB.ExecuteDataset("SELECT * FROM htblnotes WHERE noteid=@noteid", new IDbDataParameter[] { DB.NewDBParameter("@noteid", noteID) });

                        if (note.Rows.Count > 0)
                        {
                            try
                            {
                                DataRow noteParam = note.Rows[0];
                                // Rows[0] throws for a note whose ticket no longer exists. The
                                // catch reports it.
                                DataRow ticketParam = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid=@ticketID", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", noteParam["ticketid"].ToString()) }).Rows[0];

                                string name = "";
                                int userid = 0;
                                // A note without an author keeps userid 0 and an empty name in the
                                // response.
                                if (noteParam["userid"] != DBNull.Value)
                                {
                                    userid = (int)noteParam["userid"];
                                    // ToString on a null scalar throws when the note's user no
                                    // longer exists.
                                    name = DB.ExecuteScalar("SELECT name FROM htblusers WHERE userid = @userID", new IDbDataParameter[] { DB.NewDBParameter("@userID", userid) }).ToString();
                                }


                                string text = "";
                                if (context.Request["text"] != null)
                                {
                                    text = context.Request["text"];
                                    // Unlike the other entry points, Word markup is not stripped
                                    // here before sanitizing.
                                    text = HtmlSanitizer.SanitizeHtml(text);
                                    // The SET fragment is fixed, because the text is the only
                                    // value this handler changes.
                                    query2 = "note = @note";
                                }

                                if (query2 != "")
                                {
                                    // Only the note column is set, so the note keeps its notetype,
                                    // and an edited description note stays type 3.
                                    DB.ExecuteNonQuery("UPDATE htblnotes SET " + query2 + " WHERE noteid=@noteid", new IDbDataParameter[] { DB.NewDBParameter("@noteid", noteID), DB.NewDBParameter("@note", text) });
                                    // The ticket id is read back from the note rather than from
                                    // the request, so the history is filed on the note's own
                                    // ticket.
                                    int ticketid = (int)DB.ExecuteScalar("SELECT ticketid FROM htblnotes WHERE noteid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", noteID) });
                                    // CreationDate in this response is the ticket's creation date,
                                    // not the note's.
                                    DateTime date = (DateTime)DB.ExecuteScalar("SELECT TOP 1 htblticket.date FROM htblticket WHERE htblticket.ticketid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", ticketid) });
                                    // AgentID is -1 in this entry, the same value EditTicket uses
                                    // in its unsubscribe history.
                                    Dictionary<HistoryItem, object> DictHistory = new Dictionary<HistoryItem, object>() { { HistoryItem.AgentID, -1 }, { HistoryItem.NoteID, noteID }, { HistoryItem.Status, 1 } };
                                    HistoryController.InsertHistory(HistoryType.EditedNote, ticketid, DictHistory);

                                    res = new EditNoteReturn()
                                    {
                                        Success = true,
                                        Message = "The update was successful.",
                                        NoteID = noteID,
                                        Text = text,
                                        User = name,
                                        UserID = userid,
                                        CreationDate = date,
                                        TicketID = ticketid,
                                        Subject = ticketParam["subject"].ToString()
                                    };
                                }
                                else
                                {
                                    res = new EditNoteReturn()
                                    {
                                        Success = false,
                                        Message = "No update parameters given. The update was unsuccessful."
                                    };
                                }
                            }
                            catch (Exception e)
                            {
                                res = new EditNoteReturn()
                                {
                                    Success = false,
                                    Message = "Something went wrong. The update was unsuccessful. -> " + e.Message
                                };
                            }
                        }
                        else
                        {
                            res = new EditNoteReturn()
                            {
                                Success = false,
                                Message = "No note found. The update was unsuccessful"
                            };
                        }
                    }
                    else
                    {
                        res = new EditNoteReturn()
                        {
                            Success = false,
                            Message = "No note ID given. The update was unsuccessful"
                        };
                    }
                }
                else
                {
                    res = new EditNoteReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The update was unsuccessful"
                    };
                }
            }
            else
            {
                res = new EditNoteReturn()
                {
                    Success = false,
                    Message = "No key given. The update was unsuccessful"
                };
            }

            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Lists a ticket's notes other than its description, and looks up each author's name per
        /// note. An empty list is still a success.
        /// </summary>
        private static void GetNotes()
        {
            GetNotesReturn res;
            HttpContext context = HttpContext.Current;
            int userid;

            if (context.Request["key"] != null)
            {
                if (DB.ExecuteScalar("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) }) != null)
                {
                    if (context.Request["ticketID"] != null)
                    {
                        int ticketid = int.Parse(context.Request["ticketID"]);
                        DataTable result = DB.ExecuteDataset("SELECT * FROM htblticket WHERE ticketid=@ticketID", new IDbDataParameter[] { DB.NewDBParameter("@ticketID", ticketid) });

                        if (result.Rows.Count > 0)
                        {
                            try
                            {
                                DataRow ticket = result.Rows[0];

                                // The type-3 note is the ticket description and is returned by
                                // GetTicket, so it is left out here.
                                DataTable notes = DB.ExecuteDataset("SELECT * FROM htblnotes WHERE noteType != 3 AND ticketid = @ticketid", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid) });


                                List<ApiNote> notelist = new List<ApiNote>();
                                // One user query runs for each note, so the number of queries
                                // grows with the number of notes.
                                foreach (DataRow noteRow in notes.Rows)
                                {
                                    string username = "No user assigned";
                                    userid = 0;
                                    if (noteRow["userid"] != DBNull.Value)
                                    {
                                        userid = (int)noteRow["userid"];
                                        // An author id with no user row keeps "No user assigned".
                                        object dbusername = DB.ExecuteScalar("SELECT name FROM htblusers WHERE userid = @userid", new IDbDataParameter[] { DB.NewDBParameter("@userid", userid) });
                                        if (dbusername != null)
                                        {
                                            username = dbusername.ToString();
                                        }
                                    }
                                    // DataRow finds "noteID" without regard to case when no other
                                    // column differs only by case, so it reads the noteid column.
                                    // No note type is returned, so public and internal notes look
                                    // alike.
                                    ApiNote note = new ApiNote()
                                    {
                                        NoteID = (int)noteRow["noteID"],
                                        Text = noteRow["note"].ToString(),
                                        User = username,
                                        UserID = userid,
                                        CreationDate = (DateTime)noteRow["date"]
                                    };

                                    notelist.Add(note);
                                }

                                // Notes come back in whatever order the database returns them,
                                // because the query sets no ORDER BY.
                                res = new GetNotesReturn()
                                {
                                    Success = true,
                                    Message = "The notes are successfully returned.",
                                    TicketID = ticketid,
                                    Subject = ticket["subject"].ToString(),
                                    Notes = notelist
                                };
                            }
                            catch (Exception e)
                            {
                                res = new GetNotesReturn()
                                {
                                    Success = false,
                                    Message = "Something went wrong. The update was unsuccessful. -> " + e.Message
                                };
                            }

                        }
                        else
                        {
                            res = new GetNotesReturn()
                            {
                                Success = false,
                                Message = "No ticket found. The update was unsuccessful"
                            };
                        }
                    }
                    else
                    {
                        res = new GetNotesReturn()
                        {
                            Success = false,
                            Message = "No ticket ID given. The update was unsuccessful"
                        };
                    }
                }
                else
                {
                    res = new GetNotesReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The update was unsuccessful"
                    };
                }

            }
            else
            {
                res = new GetNotesReturn()
                {
                    Success = false,
                    Message = "No key given. The update was unsuccessful"
                };
            }

            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Finds ticket ids that match every given filter, combined with AND. Each filter adds a
        /// WHERE condition and a parameter, plus a join where a name must be resolved. maxresults
        /// decides whether ids, only a count, or an over-limit failure is returned.
        /// </summary>
        private static void SearchTickets()
        {
            HttpContext context = HttpContext.Current;
            List<string> searchQuery;
            List<IDbDataParameter> SQLParams;
            SearchTicketsReturn res;

            // Unlike the ticket handlers, the try also wraps the key check, so a database error
            // there still returns JSON.
            try
            {
                if (context.Request["key"] != null)
                {
                    if (DB.ExecuteScalar("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) }) != null)
                    {

                        // The notes join and DISTINCT give one row per ticket, even when several
                        // notes match "description".
                        StringBuilder searchParam = new StringBuilder("SELECT DISTINCT t.TicketID FROM htblticket t JOIN htblnotes n ON t.ticketid = n.ticketid");
                        searchQuery = new List<string>();
                        SQLParams = new List<IDbDataParameter>();
                        DataTable dt;

                        // Without maxresults, up to 100 ids are returned.
                        int maxResults = 100;
                        if (context.Request["maxresults"] != null)
                        {
                            // A non-numeric maxresults makes TryParse set 0, which returns only
                            // the count.
                            int.TryParse(context.Request["maxresults"], out maxResults);
                        }
                        if (context.Request["state"] != null)
                        {
                            // The state filter joins htblticketstates only when it is used, and it
                            // matches the state name exactly.
                            searchParam.Append(" JOIN htblticketstates s ON t.ticketstateid = s.ticketstateid");
                            searchQuery.Add("s.statename=@state");
                            SQLParams.Add(DB.NewDBParameter("@state", context.Request["state"]));
                        }

                        if (context.Request["priority"] != null)
                        {
                            searchParam.Append(" JOIN htblpriorities p ON t.priority = p.priority");
                            searchQuery.Add("p.name=@priority");
                            SQLParams.Add(DB.NewDBParameter("@priority", context.Request["priority"]));
                        }

                        if (context.Request["fromuserid"] != null)
                        {
                            // fromuserid and agentid are bound as the text sent and compared with
                            // the id columns.
                            searchQuery.Add("fromuserid=@fromuserid");
                            SQLParams.Add(DB.NewDBParameter("@fromuserid", context.Request["fromuserid"]));
                        }

                        if (context.Request["agentid"] != null)
                        {
                            searchQuery.Add("agentid=@agentid");
                            SQLParams.Add(DB.NewDBParameter("@agentid", context.Request["agentid"]));
                        }

                        if (context.Request["flagged"] != null)
                        {
                            searchQuery.Add("flagged=@flagged");
                            // Any flagged value other than "true", after trimming and
                            // lower-casing, searches for unflagged tickets.
                            SQLParams.Add(DB.NewDBParameter("@flagged", context.Request["flagged"].Trim().ToLowerInvariant() == "true"));
                        }

                        if (context.Request["mindate"] != null)
                        {
                            searchQuery.Add("t.date>=@mindate");
                            // Dates go to the database as strings, so their format must be one the
                            // database can convert.
                            SQLParams.Add(DB.NewDBParameter("@mindate", context.Request["mindate"]));
                        }

                        if (context.Request["maxdate"] != null)
                        {
                            searchQuery.Add("t.date<=@maxdate");
                            SQLParams.Add(DB.NewDBParameter("@maxdate", context.Request["maxdate"]));
                        }

                        if (context.Request["description"] != null)
                        {
                            // The value goes into LIKE as sent, so callers supply their own %
                            // wildcards. Without them, only an exact match is found.
                            searchQuery.Add("note like @note");
                            SQLParams.Add(DB.NewDBParameter("@note", context.Request["description"]));
                        }

                        if (context.Request["subject"] != null)
                        {
                            // subject uses LIKE in the same way as description.
                            searchQuery.Add("subject like @subject");
                            SQLParams.Add(DB.NewDBParameter("@subject", context.Request["subject"]));
                        }

                        if (context.Request["type"] != null)
                        {
                            searchParam.Append(" JOIN htbltickettypes y on y.tickettypeid = t.tickettypeid");
                            searchQuery.Add("typename=@type");
                            SQLParams.Add(DB.NewDBParameter("@type", context.Request["type"]));
                        }

                        // At least one filter is required, so the whole table can never be listed.
                        if (searchQuery.Count > 0)
                        {
                            // Because the notes join is an inner join, tickets without any note
                            // row never match. Example: state and priority give SELECT DISTINCT
                            // t.TicketID FROM htblticket t JOIN htblnotes n ON t.ticketid =
                            // n.ticketid JOIN htblticketstates s ON t.ticketstateid =
                            // s.ticketstateid JOIN htblpriorities p ON t.priority = p.priority
                            // WHERE s.statename=@state AND p.name=@priority.
                            searchParam.Append(" WHERE " + string.Join(" AND ", searchQuery));
                            dt = DB.ExecuteDataset(searchParam.ToString(), SQLParams.ToArray());
                            // maxresults of 0 or less returns the count only.
                            if (maxResults <= 0)
                            {
                                // All matching rows are still fetched, and only their count is
                                // returned.
                                res = new SearchTicketsReturn()
                                {
                                    Success = true,
                                    Message = "The search was successful but only count was requested",
                                    Count = dt.Rows.Count
                                };
                            }
                            else if (dt.Rows.Count <= maxResults)
                            {
                                // Example: maxresults=50 with 30 hits returns all 30 ids, while 60
                                // hits return only the count with Success false.
                                List<int> ticketids = new List<int>();
                                foreach (DataRow dr in dt.Rows)
                                {
                                    ticketids.Add((int)dr["TicketID"]);
                                }
                                res = new SearchTicketsReturn()
                                {
                                    Success = true,
                                    Message = "The search was successful",
                                    Count = dt.Rows.Count,
                                    Results = ticketids
                                };
                            }
                            else
                            {
                                // More hits than maxresults returns Success false with the count
                                // and no ids, so the caller can narrow the search.
                                res = new SearchTicketsReturn()
                                {
                                    Success = false,
                                    Message = "The search was successful",
                                    Count = dt.Rows.Count
                                };
                            }
                        }
                        else
                        {
                            res = new SearchTicketsReturn()
                            {
                                Success = false,
                                Message = "No search parameters given. The search was unsuccessful"
                            };
                        }
                    }
                    else
                    {
                        res = new SearchTicketsReturn()
                        {
                            Success = false,
                            Message = "Invalid key. The search was unsuccessful"
                        };
                    }
                }
                else
                {
                    res = new SearchTicketsReturn()
                    {
                        Success = false,
                        Message = "No key given. The search was unsuccessful"
                    };
                }
            }
            catch (Exception e)
            {
                res = new SearchTicketsReturn()
                {
                    Success = false,
                    Message = "Something went wrong. Search failed. -> " + e.Message
                };
            }
            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Finds user ids by any combination of user fields, each matched with LIKE and combined
        /// with AND. The maxresults rules match SearchTickets, except that too many hits return no
        /// count.
        /// </summary>
        private static void SearchUsers()
        {
            HttpContext context = HttpContext.Current;
            List<string> searchQuery;
            List<IDbDataParameter> SQLParams;
            // res gets a default value here, but every path below replaces it.
            SearchUsersReturn res = new SearchUsersReturn();
            try
            {
                if (context.Request["key"] != null)
                {
                    if (DB.ExecuteScalar("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) }) != null)
                    {
                        // The WHERE clause is completed below. The count check later keeps it from
                        // running empty.
                        StringBuilder searchParam = new StringBuilder("SELECT userid FROM htblusers WHERE ");
                        searchQuery = new List<string>();
                        SQLParams = new List<IDbDataParameter>();
                        int maxResults = 100;
                        if (context.Request["maxresults"] != null)
                        {
                            // A non-numeric value sets 0, which means count only, as in
                            // SearchTickets.
                            int.TryParse(context.Request["maxresults"], out maxResults);
                        }
                        // Each value goes to LIKE as sent, so callers add % themselves. Without it
                        // the match is exact except for LIKE's own _ wildcard.
                        if (context.Request["email"] != null)
                        {
                            searchQuery.Add("email LIKE @email");
                            SQLParams.Add(DB.NewDBParameter("@email", context.Request["email"]));
                        }
                        if (context.Request["name"] != null)
                        {
                            searchQuery.Add("name LIKE @name");
                            SQLParams.Add(DB.NewDBParameter("@name", context.Request["name"]));
                        }
                        if (context.Request["upn"] != null)
                        {
                            searchQuery.Add("upn LIKE @upn");
                            SQLParams.Add(DB.NewDBParameter("@upn", context.Request["upn"]));
                        }
                        if (context.Request["username"] != null)
                        {
                            searchQuery.Add("username LIKE @username");
                            SQLParams.Add(DB.NewDBParameter("@username", context.Request["username"]));
                        }
                        if (context.Request["userdomain"] != null)
                        {
                            searchQuery.Add("userdomain LIKE @userdomain");
                            SQLParams.Add(DB.NewDBParameter("@userdomain", context.Request["userdomain"]));
                        }
                        if (context.Request["description"] != null)
                        {
                            searchQuery.Add("description LIKE @description");
                            SQLParams.Add(DB.NewDBParameter("@description", context.Request["description"]));
                        }
                        if (context.Request["address"] != null)
                        {
                            searchQuery.Add("address LIKE @address");
                            SQLParams.Add(DB.NewDBParameter("@address", context.Request["address"]));
                        }
                        if (context.Request["telephone"] != null)
                        {
                            searchQuery.Add("telephone LIKE @telephone");
                            SQLParams.Add(DB.NewDBParameter("@telephone", context.Request["telephone"]));
                        }
                        if (context.Request["mobile"] != null)
                        {
                            searchQuery.Add("mobile LIKE @mobile");
                            SQLParams.Add(DB.NewDBParameter("@mobile", context.Request["mobile"]));
                        }
                        if (context.Request["fax"] != null)
                        {
                            searchQuery.Add("fax LIKE @fax");
                            SQLParams.Add(DB.NewDBParameter("@fax", context.Request["fax"]));
                        }
                        if (context.Request["company"] != null)
                        {
                            searchQuery.Add("company LIKE @company");
                            SQLParams.Add(DB.NewDBParameter("@company", context.Request["company"]));
                        }
                        if (context.Request["department"] != null)
                        {
                            searchQuery.Add("department LIKE @department");
                            SQLParams.Add(DB.NewDBParameter("@department", context.Request["department"]));
                        }

                        if (searchQuery.Count > 0)
                        {
                            // Example: email and name give SELECT userid FROM htblusers WHERE
                            // email LIKE @email AND name LIKE @name.
                            searchParam.Append(string.Join(" AND ", searchQuery));
                            var dt = DB.ExecuteDataset(searchParam.ToString(), SQLParams.ToArray());
                            if (maxResults <= 0)
                            {
                                res = new SearchUsersReturn()
                                {
                                    Success = true,
                                    Message = "The search was successful but only count was requested",
                                    Count = dt.Rows.Count
                                };
                            }
                            else if (dt.Rows.Count <= maxResults)
                            {
                                List<int> userids = new List<int>();
                                foreach (DataRow dr in dt.Rows)
                                {
                                    userids.Add((int)dr["userid"]);
                                }
                                res = new SearchUsersReturn()
                                {
                                    Success = true,
                                    Message = "The search was successful",
                                    Count = dt.Rows.Count,
                                    Results = userids
                                };
                            }
                            else
                            {
                                // Unlike SearchTickets, an over-limit search returns no count.
                                res = new SearchUsersReturn()
                                {
                                    Success = false,
                                    Message = "Too many results. The search was unsuccessful"
                                };
                            }
                        }
                        else
                        {
                            res = new SearchUsersReturn()
                            {
                                Success = false,
                                Message = "No search parameters given. The search was unsuccessful"
                            };
                        }
                    }
                    else
                    {
                        res = new SearchUsersReturn()
                        {
                            Success = false,
                            Message = "Invalid key. The search was unsuccessful"
                        };
                    }
                }
                else
                {
                    res = new SearchUsersReturn()
                    {
                        Success = false,
                        Message = "No key given. The search was unsuccessful"
                    };
                }
            }
            catch (Exception e)
            {
                res = new SearchUsersReturn()
                {
                    Success = false,
                    Message = "Something went wrong. -> " + e.Message
                };
            }
            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Updates a user by id or, without a positive id, inserts one. Each field sent adds a SET
        /// fragment, a column and a parameter to parallel lists. The update uses the SET list, and
        /// the insert uses the column and value lists.
        /// </summary>
        private static void EditUser()
        {
            HttpContext context = HttpContext.Current;
            List<string> values;
            List<string> columns;
            List<string> valuesUpdate;
            List<IDbDataParameter> SQLParams;
            EditUserReturn res;
            try
            {
                if (context.Request["key"] != null)
                {
                    if (DB.ExecuteScalar("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) }) != null)
                    {
                        valuesUpdate = new List<string>();
                        columns = new List<string>();
                        values = new List<string>();
                        SQLParams = new List<IDbDataParameter>();
                        int id = 0;
                        // Example: userid=abc leaves id at 0, so the request is treated as a new
                        // user and needs an email.
                        if (context.Request["userid"] != null)
                        {
                            // A missing or non-numeric userid leaves 0, which takes the insert
                            // path below.
                            int.TryParse(context.Request["userid"], out id);
                        }
                        // A duplicate email is refused for both update and insert, including the
                        // user's own current email. The CustomException goes to the catch below.
                        if (!String.IsNullOrWhiteSpace(context.Request["email"]))
                        {
                            // The trimmed email is both checked for use and stored, so surrounding
                            // spaces are never written.
                            string email = context.Request["email"].Trim();
                            if (DB.ExecuteDataset("SELECT * FROM htblusers where email = @email", new IDbDataParameter[] { DB.NewDBParameter("@email", email) }).Rows.Count > 0)
                            {
                                throw new CustomException("The given email is already in use.");
                            }
                            valuesUpdate.Add("email=@email");
                            columns.Add("email");
                            values.Add("@email");
                            SQLParams.Add(DB.NewDBParameter("@email", email));
                        }
                        // A blank name is skipped, while upn and the fields after it are taken
                        // whenever present, so an empty value for them clears that column on
                        // update.
                        if (!String.IsNullOrWhiteSpace(context.Request["name"]))
                        {
                            valuesUpdate.Add("name=@name");
                            columns.Add("name");
                            values.Add("@name");
                            SQLParams.Add(DB.NewDBParameter("@name", context.Request["name"]));
                        }
                        if (context.Request["upn"] != null)
                        {
                            valuesUpdate.Add("upn=@upn");
                            columns.Add("upn");
                            values.Add("@upn");
                            SQLParams.Add(DB.NewDBParameter("@upn", context.Request["upn"]));
                        }
                        if (context.Request["username"] != null)
                        {
                            valuesUpdate.Add("username=@username");
                            columns.Add("username");
                            values.Add("@username");
                            SQLParams.Add(DB.NewDBParameter("@username", context.Request["username"]));
                        }
                        if (context.Request["userdomain"] != null)
                        {
                            valuesUpdate.Add("userdomain=@userdomain");
                            columns.Add("userdomain");
                            values.Add("@userdomain");
                            SQLParams.Add(DB.NewDBParameter("@userdomain", context.Request["userdomain"]));
                        }
                        if (context.Request["description"] != null)
                        {
                            valuesUpdate.Add("description=@description");
                            columns.Add("description");
                            values.Add("@description");
                            SQLParams.Add(DB.NewDBParameter("@description", context.Request["description"]));
                        }
                        if (context.Request["address"] != null)
                        {
                            valuesUpdate.Add("address=@address");
                            columns.Add("address");
                            values.Add("@address");
                            SQLParams.Add(DB.NewDBParameter("@address", context.Request["address"]));
                        }
                        if (context.Request["telephone"] != null)
                        {
                            valuesUpdate.Add("telephone=@telephone");
                            columns.Add("telephone");
                            values.Add("@telephone");
                            SQLParams.Add(DB.NewDBParameter("@telephone", context.Request["telephone"]));
                        }
                        if (context.Request["mobile"] != null)
                        {
                            valuesUpdate.Add("mobile=@mobile");
                            columns.Add("mobile");
                            values.Add("@mobile");
                            SQLParams.Add(DB.NewDBParameter("@mobile", context.Request["mobile"]));
                        }
                        if (context.Request["fax"] != null)
                        {
                            valuesUpdate.Add("fax=@fax");
                            columns.Add("fax");
                            values.Add("@fax");
                            SQLParams.Add(DB.NewDBParameter("@fax", context.Request["fax"]));
                        }
                        if (context.Request["company"] != null)
                        {
                            valuesUpdate.Add("company=@company");
                            columns.Add("company");
                            values.Add("@company");
                            SQLParams.Add(DB.NewDBParameter("@company", context.Request["company"]));
                        }
                        if (context.Request["department"] != null)
                        {
                            valuesUpdate.Add("department=@department");
                            columns.Add("department");
                            values.Add("@department");
                            SQLParams.Add(DB.NewDBParameter("@department", context.Request["department"]));
                        }

                        // A positive id updates that user. Otherwise a new user is inserted, and
                        // that needs an email.
                        if (id > 0)
                        {
                            if (valuesUpdate.Count > 0)
                            {
                                // An id that matches no row still reports success, because the
                                // UPDATE simply affects no rows.
                                string query = "UPDATE htblUsers SET " + string.Join(", ", valuesUpdate) + " WHERE userid=@id";
                                // @id is added last, after all field parameters.
                                SQLParams.Add(DB.NewDBParameter("@id", id));
                                DB.ExecuteNonQuery(query, SQLParams.ToArray());
                                res = new EditUserReturn()
                                {
                                    Success = true,
                                    Message = "The update was successful",
                                    Id = id
                                };
                                // The client is updated only after the database write succeeds.
                                ClientController.UpdateClient(id);
                            }
                            else
                            {
                                res = new EditUserReturn()
                                {
                                    Success = false,
                                    Message = "No fields specified. The update was unsuccessful"
                                };
                            }
                        }
                        else if (columns.Count > 0 && values.Count > 0)
                        {
                            // An insert without an email is refused, even when other fields were
                            // given.
                            if (columns.Contains("email"))
                            {
                                // A new user without a name gets the email as name, so the name is
                                // never empty.
                                if (!columns.Contains("name"))
                                {
                                    valuesUpdate.Add("name=@name");
                                    columns.Add("name");
                                    values.Add("@name");
                                    // The name parameter reuses the trimmed email text.
                                    SQLParams.Add(DB.NewDBParameter("@name", context.Request["email"].Trim()));
                                }
                                // The columns and values lists are filled in the same order, so
                                // each column lines up with its parameter.
                                DB.ExecuteInsert("INSERT INTO htblUsers (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", values) + ")", out id, SQLParams.ToArray());
                                // A non-positive id from the insert is reported as a failure, and
                                // no client call is made.
                                if (id > 0)
                                {
                                    res = new EditUserReturn()
                                    {
                                        Success = true,
                                        Message = "The insert was successful",
                                        Id = id
                                    };
                                    // AddClient runs only for a created user, with the new id.
                                    ClientController.AddClient(id);
                                }
                                else
                                {
                                    res = new EditUserReturn()
                                    {
                                        Success = false,
                                        Message = "The insert was unsuccessful"
                                    };
                                }
                            }
                            else
                            {
                                res = new EditUserReturn()
                                {
                                    Success = false,
                                    Message = "The user does not exist and can not be created because no email is given."
                                };
                            }
                        }
                        else
                        {
                            res = new EditUserReturn()
                            {
                                Success = false,
                                Message = "No values given"
                            };
                        }
                    }
                    else
                    {
                        res = new EditUserReturn()
                        {
                            Success = false,
                            Message = "Invalid key. The edit was unsuccessful"
                        };
                    }
                }
                else
                {
                    res = new EditUserReturn()
                    {
                        Success = false,
                        Message = "No key given. The edit was unsuccessful"
                    };
                }
            }
            catch (Exception e)
            {
                res = new EditUserReturn()
                {
                    Success = false,
                    Message = "Something went wrong. -> " + e.Message
                };
            }
            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Sets one custom field on a ticket. The input is either customfieldname with
        /// customfieldvalue or customfieldvalues, or a customfieldjson object. The name and value
        /// are validated against the ticket's type and then written through TicketController, and
        /// the response splits comma-separated values into a list.
        /// </summary>
        private static void EditTicketCustomField()
        {
            string cf_Name, cf_Value;
            StringBuilder Message = new StringBuilder();

            HttpContext context = HttpContext.Current;
            int ticketid = 0;
            EditTicketCustomFieldReturn res;
            string errorMessage;
            int i;
            // o holds the parsed customfieldjson object when that parameter is used.
            Dictionary<string, dynamic> o = new Dictionary<string, dynamic>();
            bool success;
            // value collects the JSON array items, joined with commas.
            StringBuilder value = new StringBuilder();

            cf_Value = "";
            if (context.Request["key"] != null)
            {
                DataTable keyResult = DB.ExecuteDataset("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) });

                if (keyResult.Rows.Count != 0)
                {
                    try
                    {
                        success = true;
                        cf_Value = "";
                        cf_Name = "";
                        if (context.Request["ticketid"] != null)
                        {
                            // Here int.Parse sits inside the try, so a non-numeric ticketid ends
                            // in the logging catch.
                            ticketid = int.Parse(context.Request["ticketid"]);
                        }
                        else
                        {
                            Message.Append("No ticket id given. | ");
                            success = false;
                        }

                        if (context.Request["customfieldname"] != null)
                        {
                            cf_Name = context.Request["customfieldname"];
                        }
                        if (context.Request["customfieldvalue"] != null)
                        {
                            cf_Value = context.Request["customfieldvalue"];
                        }
                        // When both are sent, customfieldvalues overrides customfieldvalue.
                        if (context.Request["customfieldvalues"] != null)
                        {
                            cf_Value = context.Request["customfieldvalues"];
                        }

                        if (context.Request["customfieldjson"] != null)
                        {
                            // The JSON form cannot be combined with customfieldvalue or
                            // customfieldvalues. The exception ends in the catch below.
                            if (context.Request["customfieldvalue"] != null || context.Request["customfieldvalues"] != null) { throw new Exception("You can not fill in both the customfieldjson field and the customfieldvalue(s) field."); }

                            cf_Value = context.Request["customfieldjson"];
                            // ReadDataFromUrl URL-decodes the text once more and parses it into a
                            // dictionary.
                            o = ReadDataFromUrl(cf_Value);

                            // JSON array values are joined with commas, the same way as in
                            // ParseCustomFields. For example, {"name":"X","values":["a","b"]}
                            // gives "a,b".
                            if (o.ContainsKey("values"))
                            {
                                // The "values" entry must parse as a JSON array or object. A plain
                                // string or number cannot be cast to JContainer, and the cast
                                // throws into the catch.
                                JContainer values = (JContainer)o["values"];
                                for (i = 0; i < values.ToArray().Length; i++)
                                {
                                    value.Append(values.ToArray().GetValue(i));
                                    if (i != values.ToArray().Length - 1)
                                    {
                                        value.Append(',');
                                    }
                                }
                            }

                            // The JSON must have a "name" key. Without it, the indexer throws and
                            // the request fails in the catch.
                            cf_Name = o["name"].ToString();
                            // Only the "values" key is read, so JSON without it leaves cf_Value as
                            // the empty string.
                            cf_Value = value.ToString();
                        }

                        // These checks look at the raw parameters, so customfieldjson counts as
                        // both name and value even when its content lacks them.
                        if (context.Request["customfieldname"] == null && context.Request["customfieldjson"] == null)
                        {
                            Message.Append("No custom field name given. | ");
                            success = false;
                        }
                        if (context.Request["customfieldvalue"] == null && context.Request["customfieldvalues"] == null && context.Request["customfieldjson"] == null)
                        {
                            Message.Append("No custom field value given. | ");
                            success = false;
                        }

                        if (success)
                        {
                            // A missing ticket makes this cast of a null scalar throw. The catch
                            // reports the error.
                            int ticketTypeId = (int)DB.ExecuteScalar("SELECT tickettypeid from htblticket where ticketid = @ticketid", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketid) });
                            int fieldId;
                            errorMessage = "";

                            string selectX = "SELECT fieldid from htblcustomfields where name LIKE @name";
                            try
                            {
                                // This escapes '[' for LIKE on SQL Server, the same way as in
                                // AddTicket.
                                string tmpName = App.IsSQLServer() ? cf_Name.Replace("[", "[[]") : cf_Name;
                                // Unboxing a null scalar to int throws NullReferenceException,
                                // which is why that is the exception caught here.
                                fieldId = (int)DB.ExecuteScalar(selectX, new IDbDataParameter[] { DB.NewDBParameter("@name", tmpName) });
                            }
                            catch (NullReferenceException)
                            {
                                throw new Exception("Custom field " + cf_Name + " does not exist.");
                            }

                            // cf_Value is passed by ref and may be normalised, and the stored and
                            // returned value is the normalised one.
                            errorMessage = TicketController.ValidateCustomField(ticketTypeId, fieldId, cf_Name, ref cf_Value);

                            if (errorMessage.Equals(""))
                            {
                                // InsertOrUpdateTicketCustomField writes the validated value,
                                // which validation may have normalised.
                                TicketController.InsertOrUpdateTicketCustomField(ticketid, cf_Value, ticketTypeId, fieldId);

                                List<string> valueCollection = null;
                                // A value containing a comma goes back as a list in
                                // CustomFieldValues, and CustomFieldValue is set to null. So "A,B"
                                // returns ["A","B"].
                                if (cf_Value.Contains(","))
                                {
                                    valueCollection = cf_Value.Split(',').ToList();
                                    cf_Value = null;
                                }

                                res = new EditTicketCustomFieldReturn()
                                {
                                    Success = true,
                                    Message = "The post was handled successfully. " + Message,
                                    TicketID = ticketid,
                                    CustomFieldName = cf_Name,
                                    CustomFieldValue = cf_Value,
                                    CustomFieldValues = valueCollection
                                };
                                context.Response.Write(JsonConvert.SerializeObject(res));
                            }
                            else
                            {
                                errorMessage = errorMessage.TrimEnd(new char[] { '|', ' ' });
                                res = new EditTicketCustomFieldReturn()
                                {
                                    Success = false,
                                    Message = "The post was handled unsuccessfully. -> " + errorMessage
                                };
                                context.Response.Write(JsonConvert.SerializeObject(res));
                            }
                        }
                        else
                        {
                            Message = new StringBuilder(Message.ToString().TrimEnd(new char[] { '|', ' ' }));
                            res = new EditTicketCustomFieldReturn()
                            {
                                Success = false,
                                Message = "The post was handled unsuccessfully. -> " + Message
                            };
                            context.Response.Write(JsonConvert.SerializeObject(res));
                        }

                    }
                    catch (Exception e)
                    {
                        // The exception is logged to file, and its message is returned followed by
                        // any messages collected so far.
                        ErrorLogging.LogToFile(e);
                        Message = new StringBuilder(Message.ToString().TrimEnd(new char[] { '|', ' ' }));
                        res = new EditTicketCustomFieldReturn()
                        {
                            Success = false,
                            Message = "Something went wrong. The creation was unsuccessful -> " + e.Message + Message
                        };
                        context.Response.Write(JsonConvert.SerializeObject(res));
                    }
                }
                else
                {
                    res = new EditTicketCustomFieldReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The creation was unsuccessful"
                    };
                    context.Response.Write(JsonConvert.SerializeObject(res));
                }
            }
            else
            {
                res = new EditTicketCustomFieldReturn()
                {
                    Success = false,
                    Message = "No key given. The creation was unsuccessful"
                };
                context.Response.Write(JsonConvert.SerializeObject(res));
            }
        }

        /// <summary>
        /// Removes one custom field value from a ticket by field name through TicketController. It
        /// needs both a ticket id and a name, and this method does not check either against the
        /// database itself.
        /// </summary>
        private static void DeleteTicketCustomField()
        {
            StringBuilder Message = new StringBuilder();

            HttpContext context = HttpContext.Current;
            string cf_Name = "";
            int ticketid = 0;
            DeleteTicketCustomFieldReturn res;
            if (context.Request["key"] != null)
            {
                DataTable keyResult = DB.ExecuteDataset("SELECT keyid FROM tsysApiKeys WHERE [key] = @key", new IDbDataParameter[] { DB.NewDBParameter("@key", context.Request["key"]) });

                if (keyResult.Rows.Count != 0)
                {
                    try
                    {
                        if (context.Request["ticketid"] != null)
                        {
                            // A non-numeric ticketid throws inside the try and ends in the logging
                            // catch.
                            ticketid = int.Parse(context.Request["ticketid"]);
                        }
                        else
                        {
                            Message.Append("No ticket id given. | ");
                        }

                        if (context.Request["customfieldname"] != null)
                        {
                            cf_Name = context.Request["customfieldname"];
                        }
                        else
                        {
                            Message.Append("No custom field name given. | ");
                        }

                        // A ticket id of 0 counts as not given. The message then lists what was
                        // missing.
                        if (ticketid != 0 && !cf_Name.Equals(""))
                        {
                            // The name is passed on as given, without the LIKE escaping that
                            // AddTicket applies.
                            TicketController.DeleteTicketCustomField(ticketid, cf_Name);
                            res = new DeleteTicketCustomFieldReturn()
                            {
                                Success = true,
                                Message = "The deletion was successful. " + Message,
                                TicketID = ticketid,
                                CustomFieldName = cf_Name
                            };
                        }
                        else
                        {
                            // Example: ticketid=0 with a name gives "Something went wrong. -> "
                            // followed by nothing, because no message was collected.
                            Message = new StringBuilder(Message.ToString().TrimEnd(new char[] { '|', ' ' }));
                            res = new DeleteTicketCustomFieldReturn()
                            {
                                Success = false,
                                Message = "Something went wrong. -> " + Message
                            };
                        }
                    }
                    catch (Exception e)
                    {
                        ErrorLogging.LogToFile(e);
                        Message = new StringBuilder(Message.ToString().TrimEnd(new char[] { '|', ' ' }));
                        res = new DeleteTicketCustomFieldReturn()
                        {
                            Success = false,
                            Message = "Something went wrong. -> " + e.Message + Message
                        };
                    }
                }
                else
                {
                    res = new DeleteTicketCustomFieldReturn()
                    {
                        Success = false,
                        Message = "Invalid key. The deletion was unsuccessful"
                    };
                }
            }
            else
            {
                res = new DeleteTicketCustomFieldReturn()
                {
                    Success = false,
                    Message = "No key given. The deletion was unsuccessful"
                };
            }

            context.Response.Write(JsonConvert.SerializeObject(res));
        }

        /// <summary>
        /// Reports whether val parses as a double under the given number styles and the current
        /// culture. The parsed value is discarded.
        /// </summary>
        internal static bool IsNumeric(string val, NumberStyles NumberStyle)
        {
            double result;
            // The current culture decides the decimal separator, so "1,5" and "1.5" may parse
            // differently per server.
            return Double.TryParse(val, NumberStyle, CultureInfo.CurrentCulture, out result);
        }

        /// <summary>
        /// Resolves an agent for AddTicket and EditTicket. With any agent field given, it searches
        /// by email and then by DOMAIN\name, and sets the agent only on a single match. With none
        /// given, it takes the default agent of typeID. agentDisplayname only decides which branch
        /// runs and is never used in a query.
        /// </summary>
        private static void SearchAgent(string agentUsername, string agentEmail, string agentDisplayname, int typeID, ref int agentUserID, ref object agentID, ref bool agentassigned, ref string agent, ref StringBuilder message, ref bool success)
        {
            if (agentUsername != null || agentEmail != null || agentDisplayname != null)
            {
                // dt starts empty, so the username lookup below still runs when no email was
                // given.
                DataTable dt = new DataTable();
                if (agentEmail != null)
                {
                    // The inner join with htblagents limits matches to users who are agents. The
                    // email can match either the helpdesk user or the AD record.
                    dt = DB.ExecuteDataset(@"SELECT u.userid, a.agentid, u.name, ad.username, ad.userdomain FROM htblusers u JOIN htblagents a ON a.userid = u.userid 
                        LEFT OUTER JOIN tblADusers ad ON ad.Userdomain = u.userdomain AND ad.Username = u.username 
                        WHERE (u.email = @email OR ad.email = @email)", new IDbDataParameter[] { DB.NewDBParameter("@email", agentEmail) });
                }

                // The username lookup runs only when the email search found nothing and the value
                // has exactly one backslash. Example: DOMAIN\name splits into the domain DOMAIN
                // and the username name.
                if (agentUsername != null && dt.Rows.Count == 0 && agentUsername.Split(new char[] { '\\' }).Count() == 2)
                {
                    string domain = agentUsername.Split(new char[] { '\\' })[0];
                    string username = agentUsername.Split(new char[] { '\\' })[1];

                    dt = DB.ExecuteDataset(@"SELECT u.userid, a.agentid, u.name, u.username, u.userdomain FROM htblusers u JOIN htblagents a ON a.userid = u.userid 
                        LEFT OUTER JOIN tblADusers ad ON ad.Userdomain = u.userdomain AND ad.Username = u.username 
                        WHERE u.username = @username AND u.userdomain = @domain ", new IDbDataParameter[] { DB.NewDBParameter("@username", username), DB.NewDBParameter("@domain", domain) });
                }

                // An agent is only assigned on a unique match.
                if (dt.Rows.Count == 1)
                {
                    // agentUserID gets the htblusers id and agentID the htblagents id. The ticket
                    // row stores the agent id, while notes store user ids.
                    agentUserID = (int)dt.Rows[0]["userid"];
                    agentID = (int)dt.Rows[0]["agentid"];
                    agentassigned = true;
                    // The display name falls back to the username when name is empty.
                    if (dt.Rows[0]["name"] != null && !string.IsNullOrEmpty(dt.Rows[0]["name"].ToString()))
                    {
                        agent = dt.Rows[0]["name"].ToString();
                    }
                    else
                    {
                        // The fallback username comes from the AD join in the email query, or from
                        // htblusers in the username query.
                        agent = dt.Rows[0]["username"].ToString();
                    }
                }
                else if (dt.Rows.Count == 0)
                {
                    message.Append("Given agent doesn't exist | ");
                    success = false;
                }
                else if (dt.Rows.Count > 1)
                {
                    // Several matches add a message but leave success unchanged, and no agent is
                    // assigned.
                    message.Append("Multiple agents have been found using the given parameters. Try filling in both username and email. | ");
                }
            }
            else
            {
                // Example: a type whose agentid is NULL, or a typeID with no row such as 0, leaves
                // x at 0 and sets the agent to DBNull.
                object agentType = DB.ExecuteScalar("SELECT agentid FROM htbltickettypes WHERE tickettypeid=@typeid", new IDbDataParameter[] { DB.NewDBParameter("@typeid", typeID) });
                int x = 0;
                if (agentType != null && agentType != DBNull.Value)
                {
                    // The value is parsed from its text form, so a non-numeric value also leaves x
                    // at 0.
                    Int32.TryParse(agentType.ToString(), out x);
                }

                if (x == 0)
                {
                    agentID = DBNull.Value;
                }
                else
                {
                    agentassigned = true;
                    agentID = x;
                    // Rows[0] throws when the default agent id has no agent with a user row, and
                    // the caller's catch then sends the response.
                    DataRow result = DB.ExecuteDataset(@"SELECT u.userid, a.agentid, u.name, ad.username, ad.userdomain FROM htblusers u JOIN htblagents a ON a.userid = u.userid 
                        LEFT OUTER JOIN tblADusers ad ON ad.Userdomain = u.userdomain AND ad.Username = u.username 
                        WHERE agentid = @agentid ", new IDbDataParameter[] { DB.NewDBParameter("@agentid", (agentID)) }).Rows[0];
                    agentUserID = (int)result["userid"];
                    if (result["name"] != null && !string.IsNullOrEmpty(result["name"].ToString()))
                    {
                        agent = result["name"].ToString();
                    }
                    else
                    {
                        agent = result["username"].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// A wrapper that fixes the mode of SearchSubscribers to subscribing, so the out list holds
        /// the agents to add.
        /// </summary>
        private static void GetAgentsToSubscribe(string[] subscriberValues, int ticketId, out List<int> NotSubscribedAgentIds, out Dictionary<string, string> invalidAgents)
        {
            // Subscribing keeps only agents that are not yet subscribed.
            SearchSubscribers(subscriberValues, ticketId, out NotSubscribedAgentIds, out invalidAgents, false);
        }

        /// <summary>
        /// A wrapper that fixes the mode to unsubscribing, so the out list holds the agents to
        /// remove.
        /// </summary>
        private static void GetAgentsToUnsubscribe(string[] subscriberValues, int ticketId, out List<int> NotSubscribedAgentIds, out Dictionary<string, string> invalidAgents)
        {
            // Unsubscribing keeps only agents that are currently subscribed.
            SearchSubscribers(subscriberValues, ticketId, out NotSubscribedAgentIds, out invalidAgents, true);
        }

        //* subscribed = true -> unsubscribing, subscribed = false -> subscribing
        private static void SearchSubscribers(string[] subscriberValues, int ticketId, out List<int> AgentIds, out Dictionary<string, string> invalidAgents, bool subscribed = false)
        {
            // Entries are sorted into numeric agent ids and other text before any database work,
            // and each list is kept free of duplicates.
            List<string> notValidAgentIds = new List<string>();
            List<int> validAgentIds = new List<int>();
            AgentIds = new List<int>();
            invalidAgents = new Dictionary<string, string>();

            int tmp;
            foreach (var str in subscriberValues)
            {
                // Empty entries, such as those from a trailing comma, are skipped.
                if (!string.IsNullOrEmpty(str))
                {
                    if (int.TryParse(str, out tmp))
                    {
                        // Numeric ids are de-duplicated, and id 1 is never added, so it can
                        // neither be subscribed nor unsubscribed.
                        if (!validAgentIds.Contains(tmp) && tmp != 1)
                        {
                            validAgentIds.Add(tmp);
                        }
                    }
                    else
                    {
                        // Non-numeric text is kept for the DOMAIN\name lookup below.
                        if (!notValidAgentIds.Contains(str))
                        {
                            notValidAgentIds.Add(str);
                        }
                    }
                }
            }

            bool hasUnsubscribedYet;
            object agentId;
            foreach (var agentAD in notValidAgentIds)
            {
                // Text without exactly one backslash is dropped without an error, so a bare name
                // neither fails the request nor subscribes anyone.
                if (agentAD.Split(new char[] { '\\' }).Count() == 2)
                {
                    string domain = agentAD.Split(new char[] { '\\' })[0];
                    string username = agentAD.Split(new char[] { '\\' })[1];
                    agentId = DB.ExecuteScalar(@"SELECT a.agentid FROM htblusers u JOIN htblagents a ON a.userid = u.userid 
                        LEFT OUTER JOIN tblADusers ad ON ad.Userdomain = u.userdomain AND ad.Username = u.username 
                        WHERE u.username = @username AND u.userdomain = @domain ", new IDbDataParameter[] { DB.NewDBParameter("@username", username), DB.NewDBParameter("@domain", domain) });
                    // ExecuteScalar gives null when no row matches, so both null and DBNull mean
                    // the agent is not found.
                    if (agentId != DBNull.Value && agentId != null)
                    {
                        // hasUnsubscribedYet is true when the agent already has a subscriber row
                        // on this ticket.
                        hasUnsubscribedYet = DB.ExecuteDataset("SELECT subscriberid FROM [htblticketsubscribers] WHERE ticketid=@ticketid AND agentid=@agentid", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@agentid", (int)agentId) }).Rows.Count > 0;
                        // When subscribing, only agents not yet subscribed are kept. When
                        // unsubscribing, only agents currently subscribed are kept. Any other
                        // valid agent is dropped without an error, so the insert or delete never
                        // repeats or misses a row.
                        if ((!hasUnsubscribedYet && !subscribed) || (hasUnsubscribedYet && subscribed))
                        {
                            AgentIds.Add((int)agentId);
                        }
                    }
                    else
                    {
                        invalidAgents.Add(agentAD, "Not found");
                    }
                }
            }

            foreach (var agentAD in validAgentIds)
            {
                // A numeric id must exist in htblagents before its subscription is checked.
                agentId = DB.ExecuteScalar(@"SELECT agentid FROM htblagents where agentid=@agentid", new IDbDataParameter[] { DB.NewDBParameter("@agentid", agentAD) });
                if (agentId != null && agentId != DBNull.Value)
                {
                    // Numeric ids are checked against htblagents first, so an id with no agent row
                    // is reported as "Not found".
                    hasUnsubscribedYet = DB.ExecuteDataset("SELECT subscriberid FROM [htblticketsubscribers] WHERE ticketid=@ticketid AND agentid=@agentid", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@agentid", agentAD) }).Rows.Count > 0;
                    if ((!hasUnsubscribedYet && !subscribed) || (hasUnsubscribedYet && subscribed))
                    {
                        AgentIds.Add(agentAD);
                    }
                }
                else
                {
                    // The reason recorded is always "Not found". EditTicket turns it into a
                    // message naming the entry.
                    invalidAgents.Add(agentAD.ToString(), "Not found");
                }
            }
        }

        /// <summary>
        /// Resolves a ticket user for AddTicket, EditTicket and AddNote. It looks up by DOMAIN\name
        /// and then by email. On one match it fills userID and the display name; on none it
        /// prepares an INSERT for an AD user or an email address; otherwise it appends a message
        /// and sets success to false. Nothing is written here, because callers run userquery
        /// themselves.
        /// </summary>
        private static void SearchUser(string username, string email, string displayname, ref int userID, ref string user, ref string userEmail, ref string name, ref string userquery, ref StringBuilder message, ref bool success)
        {
            if (!string.IsNullOrEmpty(displayname) || !string.IsNullOrEmpty(email) || !string.IsNullOrEmpty(username))
            {
                DataTable result = new DataTable();

                // The username must contain exactly one backslash, and any other form skips this
                // lookup.
                if (!String.IsNullOrEmpty(username) && username.Split(new char[] { '\\' }).Count() == 2)
                {
                    string domain = username.Split(new char[] { '\\' })[0];
                    string adUsername = username.Split(new char[] { '\\' })[1];
                    // The LEFT JOIN keeps helpdesk users who have no AD record.
                    result = DB.ExecuteDataset("SELECT u.userid, u.name, u.username, u.userdomain FROM htblusers u LEFT JOIN tblADusers ad ON ad.Userdomain = u.userdomain AND ad.Username = u.username WHERE u.username = @username AND u.userdomain = @domain", new IDbDataParameter[] { DB.NewDBParameter("@username", adUsername), DB.NewDBParameter("@domain", domain) });
                }

                // The email lookup only runs when the username gave no row, so username takes
                // precedence. An invalid email is never looked up.
                if (!string.IsNullOrEmpty(email) && General.IsValidEmail(email) && result.Rows.Count == 0)
                {
                    result = DB.ExecuteDataset("SELECT u.userid, u.name, ad.username, ad.userdomain FROM htblusers u LEFT JOIN tblADusers ad ON ad.Userdomain = u.userdomain AND ad.Username = u.username WHERE (u.email = @email OR ad.email = @email)", new IDbDataParameter[] { DB.NewDBParameter("@email", email) });
                }

                if (result.Rows.Count == 1)
                {
                    // On one match, user and name both receive the display name, and userEmail
                    // keeps the value passed in.
                    userID = (int)result.Rows[0]["userid"];
                    if (result.Rows[0]["name"] != null && !string.IsNullOrEmpty(result.Rows[0]["name"].ToString()))
                    {
                        user = name = result.Rows[0]["name"].ToString();
                    }
                    else
                    {
                        user = name = result.Rows[0]["username"].ToString();
                    }
                }
                else if (result.Rows.Count == 0)
                {
                    // When no user exists, a new one can only be prepared from an AD user or a
                    // valid email. A displayname alone is never enough.
                    if ((!String.IsNullOrEmpty(username) && username.Split(new char[] { '\\' }).Count() == 2) || !String.IsNullOrEmpty(email))
                    {
                        StringBuilder queryResult = new StringBuilder();
                        // adDomain and adUserName are "" unless the username has a backslash. With
                        // more than one backslash they take the first two parts, but the WHERE
                        // clause below then leaves them out.
                        string adDomain = (!String.IsNullOrEmpty(username) && username.Split(new char[] { '\\' }).Count() > 1 ? username.Split(new char[] { '\\' })[0] : "");
                        string adUserName = (!String.IsNullOrEmpty(username) && username.Split(new char[] { '\\' }).Count() > 1 ? username.Split(new char[] { '\\' })[1] : "");

                        queryResult.Append("SELECT * FROM tblADusers WHERE");
                        // The email condition is added whenever an email is given, whether it is
                        // valid or not.
                        if (!string.IsNullOrEmpty(email)) { queryResult.Append(" email = @email AND"); }
                        if (!String.IsNullOrEmpty(username) && username.Split(new char[] { '\\' }).Count() == 2) { queryResult.Append(" username = @username AND userdomain = @userdomain"); }
                        // This removes the trailing "AND" left when only the email condition was
                        // added, e.g. "... WHERE email = @email".
                        string query = Tools.TrimEndString(queryResult.ToString(), "AND");

                        // All three parameters are always bound, including ones the WHERE clause
                        // does not use.
                        DataTable dtad = DB.ExecuteDataset(query, DB.NewDBParameter("@username", adUserName ?? (object)DBNull.Value), DB.NewDBParameter("@userdomain", adDomain ?? (object)DBNull.Value), DB.NewDBParameter("@email", email ?? (object)DBNull.Value));
                        // Only a single AD match is used, and several matches fall through to the
                        // email-only case.
                        if (dtad.Rows.Count == 1)
                        {
                            // userEmail keeps its passed-in value when the AD row has no email.
                            if (dtad.Rows[0]["email"] != DBNull.Value)
                            {
                                userEmail = dtad.Rows[0]["email"].ToString();
                            }
                            string domain = dtad.Rows[0]["Userdomain"].ToString();
                            user = dtad.Rows[0]["Username"].ToString();
                            // name becomes the AD domain and username joined by a backslash, for
                            // example DOMAIN\name.
                            name = domain + "\\" + user;
                            // The statement is only handed back, and the caller binds its four
                            // parameters and runs it.
                            userquery = "INSERT INTO htblusers (email,username,userdomain,name) VALUES (@email,@username,@domain,@name)";
                        }
                        else if (!String.IsNullOrWhiteSpace(email) && General.IsValidEmail(email))
                        {
                            // Without an AD match, an email-only user is prepared. The name is the
                            // displayname, or the email when none is given.
                            userEmail = email;
                            if (!String.IsNullOrWhiteSpace(displayname))
                            {
                                name = displayname;
                            }
                            else
                            {
                                name = email;
                            }
                            // This INSERT uses only @email and @name, while callers bind all four
                            // parameters anyway.
                            userquery = "INSERT INTO htblusers (email,name) VALUES (@email,@name)";
                        }
                        else
                        {
                            // This path is reached with an invalid email and no single AD match.
                            message.Append("Given user doesn't exist and can not be created because no Active Directory user is found and email is not given or invalid. | ");
                            success = false;
                        }
                    }
                    else
                    {
                        // Reached when only a displayname is given, or a username without exactly
                        // one backslash and no email. Example: username=name alone fails here.
                        message.Append("Given user doesn't exist and can not be created because no Active Directory user is found and email is not given. | ");
                        success = false;
                    }
                }
                else if (result.Rows.Count > 1)
                {
                    // Several matches fail the request rather than picking one.
                    message.Append("Multiple users have been found using the given parameters. Try filling in both displayname or username and email. | ");
                    success = false;
                }
            }
            else
            {
                // No username, email or displayname means no user. Callers treat this as "No user
                // given" or, in EditTicket, as "leave the user unchanged".
                success = false;
            }
        }

        /// <summary>
        /// Turns the customfields parameter into ApiCustomField objects. Each entry needs a name
        /// and either a single "value" or a "values" array, which is joined with commas. Any format
        /// problem throws, so one bad entry fails the whole request.
        /// </summary>
        private static List<ApiCustomField> ParseCustomFields(string customFieldsString)
        {
            // The input is URL-decoded once more before parsing, so JSON that was encoded twice by
            // the caller is also accepted.
            string customFieldsJson = HttpUtility.UrlDecode(customFieldsString);
            Dictionary<string, List<Dictionary<string, dynamic>>> bodyDictionary = new Dictionary<string, List<Dictionary<string, dynamic>>>();
            Dictionary<string, ApiCustomField> customFieldDictionary = new Dictionary<string, ApiCustomField>();
            try
            {
                // JSON that does not fit this nested dictionary shape, such as a top-level array,
                // fails here.
                bodyDictionary = JsonConvert.DeserializeObject<Dictionary<string, List<Dictionary<string, dynamic>>>>(customFieldsJson);
            }
            catch (Exception)
            {
                throw new CustomException("Please use the correct input format for custom fields.");
            }

            int i;
            string customFieldValue, customFieldName;
            StringBuilder formattedCustomFieldValue;
            ApiCustomField customField;
            // The body must be an object with a "customFields" array, e.g.
            // {"customFields":[{"name":"A","value":"x"},{"name":"B","values":["p","q"]}]}. A
            // missing key throws KeyNotFoundException.
            foreach (Dictionary<string, dynamic> customFieldDetails in bodyDictionary["customFields"])
            {
                if (customFieldDetails.ContainsKey("values"))
                {
                    //single value is a text field or a text area, values is a checkbox list or a select list
                    if (customFieldDetails["values"].GetType() != typeof(JArray))
                    {
                        // A "values" entry that is not an array, such as a string, is refused with
                        // a message naming the field.
                        throw new CustomException(customFieldDetails["name"] + ": You can not use values for a single value custom field. Please use value instead of values. ");
                    }

                    JContainer values = (JContainer)customFieldDetails["values"];
                    formattedCustomFieldValue = new StringBuilder();
                    for (i = 0; i < values.ToArray().Length; i++)
                    {
                        formattedCustomFieldValue.Append(values.ToArray().GetValue(i));
                        // Array items are joined with commas, so ["p","q"] becomes "p,q". An empty
                        // array gives "".
                        if (i != values.ToArray().Length - 1)
                        {
                            formattedCustomFieldValue.Append(',');
                        }
                    }

                    customFieldValue = formattedCustomFieldValue.ToString();

                }
                else if (customFieldDetails.ContainsKey("value"))
                {
                    //single value is a text field or a text area, values is a checkbox list or a select list
                    if (customFieldDetails["value"].GetType() == typeof(JArray))
                    {
                        throw new CustomException(customFieldDetails["name"] + ": You can not use value for a multiple values custom field. Please use values instead of value. ");
                    }

                    // A scalar value becomes text through ToString, so 5 becomes "5" and true
                    // becomes "True".
                    customFieldValue = customFieldDetails["value"].ToString();
                }
                else
                {
                    // An entry with neither key throws a plain Exception rather than
                    // CustomException.
                    throw new Exception(customFieldDetails["name"] + ": Invalid syntax: use value or values to specify the content(s) of a custom field. ");
                }

                // An entry without "name" throws here, after its value has already been read.
                customFieldName = customFieldDetails["name"].ToString();
                // Names are compared without case, so "Site" and "site" together count as a
                // duplicate and fail the whole request.
                if (!customFieldDictionary.ContainsKey(customFieldName.ToLowerInvariant()))
                {
                    customField = new ApiCustomField()
                    {
                        Name = customFieldName,
                        Value = customFieldValue
                    };
                    // The lower-cased name is the dictionary key, while the ApiCustomField keeps
                    // the name as sent.
                    customFieldDictionary.Add(customFieldName.ToLowerInvariant(), customField);
                }
                else
                {
                    throw new CustomException("Duplicate entry for custom field " + customFieldName + " found. | ");
                }
            }
            // Dictionary value order is not guaranteed to follow input order.
            return customFieldDictionary.Values.ToList();
        }

        /// <summary>
        /// Parses one URL-encoded JSON object into a dictionary for EditTicketCustomField. Nested
        /// arrays and objects stay as JSON.NET tokens.
        /// </summary>
        private static Dictionary<string, dynamic> ReadDataFromUrl(string customField)
        {
            // This does the same extra URL decoding as ParseCustomFields. Parse errors are
            // wrapped, with the original kept as the inner exception.
            string customFieldDecoded = HttpUtility.UrlDecode(customField);
            Dictionary<string, dynamic> customFieldDictionary = new Dictionary<string, dynamic>();
            try
            {
                // Scalar values come back as .NET primitives, and arrays come back as JArray.
                customFieldDictionary = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(customFieldDecoded);
            }
            catch (Exception e)
            {
                throw new Exception("Please use the correct input format for custom fields | ", e);
            }

            return customFieldDictionary;
        }
        /// <summary>
        /// Stores the request's uploaded files against a note and returns their names. An
        /// attachment gets a content id when the note's HTML refers to its file name in an inline
        /// reference.
        /// </summary>
        private static List<string> SaveFilesToServer(HttpContext c, int noteid)
        {
            // The attachments are saved before the content ids are matched, because the UPDATE
            // below only finds rows that already exist for this note and file name.
            GlobalActions.SaveTextAttachments(TextType.Note,
                new Dictionary<TextAttachments, dynamic>() { { TextAttachments.FileCollection, c.Request.Files } }, noteid);

            // description comes from AddTicket and text from AddNote, and description wins when a
            // request has both.
            string text = c.Request["description"] ?? c.Request["text"];
            List<string> attachedFiles = new List<string>();

            // Each uploaded file name is returned, without its path.
            for (int loopCounter = 0; loopCounter < c.Request.Files.Count; loopCounter++)
            {
                // Path.GetFileName drops any client-side folder from the upload name.
                string filename = Path.GetFileName(c.Request.Files[loopCounter].FileName);
                attachedFiles.Add(filename);
                if (!String.IsNullOrWhiteSpace(text) && text.ToLower().Contains(filename.ToLower()))
                {
                    int length = text.IndexOf("\"", text.IndexOf(filename, StringComparison.Ordinal), StringComparison.Ordinal) - text.IndexOf(filename, StringComparison.Ordinal);
                    string checkcid = text.Substring(text.IndexOf(filename, StringComparison.Ordinal), length);
                    // Only a reference in the form name@ + 8 word chars + any char + 8 word chars
                    // is stored as the attachment's content id. A file name that appears as plain
                    // text gets no content id.
                    if (Regex.IsMatch(checkcid, ".*@\\w{8}.\\w{8}"))
                    {
                        // Every attachment row of this note with the same file name gets this
                        // content id.
                        DB.ExecuteNonQuery("UPDATE htblattachements SET contentid = @contentid WHERE noteid = @noteid AND filename = @filename", new IDbDataParameter[] { DB.NewDBParameter("@contentid", checkcid), DB.NewDBParameter("@noteid", noteid), DB.NewDBParameter("@filename", filename) });
                    }
                }
            }
            // The list holds every uploaded name, whether or not a content id was stored for it.
            return attachedFiles;
        }

    }
}
