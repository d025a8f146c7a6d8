/*
 * Checks one import row for a helpdesk ticket or note before it is created. It resolves each named
 * value against the in-memory lookup tables in cacheobjects and returns a dictionary with a
 * success flag, the collected error messages and the resolved IDs. cacheobjects holds, by index: 0
 * clients, 1 agents, 2 ticket types, 3 teams, 4 states, 5 priorities. Most problems add a " |
 * "-separated message and validation carries on, but an exception skips every later step. Checking
 * is not read-only: a client or CC user that cannot be found is inserted into htblusers, and the
 * client cache entry is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Models;

namespace LS.WS
{
    public partial class HelpdeskActions
    {

        /// <summary>
        /// Resolves type, team, state, priority, client, agent, CC users, date and attachments in
        /// that order. It returns success, message, typeid, teamid, stateid, priorityid, clientid,
        /// agentid (a string), the reformatted date and ccusers. ccUsersAdded is shared with the
        /// caller: it records CC emails this method inserted, so a later call can take over such a
        /// row as its main client instead of rejecting the email.
        /// </summary>
        private static Dictionary<string, object> CreateTicketTest(string subject, string description, string date, string displayname, string userdomain, string username, string email, string agentDomain, string agentUsername, string priority, string state, string type, List<string> attachmentList, string agentEmail, string[] ccusers, ref object[] cacheobjects, ref List<string> ccUsersAdded)
        {

            // result gathers every error message, and success stays true only if no check fails;
            // the ID fields stay 0 (agentID "") for anything not resolved.
            string result = "";
            bool success = true;
            var resultObj = new Dictionary<string, object>();
            List<int> ccUserIDs = new List<int>();

            int typeID = 0;
            int teamID = 0;
            int stateID = 0;
            int priorityID = 0;
            int clientID = 0;
            string agentID = "";

            try
            {
                if (!string.IsNullOrWhiteSpace(type))
                {
                    // Type names match case-insensitively by lower-casing both sides; if several
                    // types share a name, the first in dictionary order wins.
                    var types = ((Dictionary<int, TicketType>)cacheobjects[2]).Where(x => x.Value.Name.ToLower() == type.ToLower()).ToDictionary(i => i.Key, i => i.Value);
                    if (types.Count > 0)
                        typeID = types.First().Value.TicketTypeID;
                    else
                    {
                        result += "Given type does not exist (" + type + "). | ";
                        success = false;
                    }
                }
                else
                {
                    // With no type given, the default ticket type is read from the first row of
                    // the "hdsetup" DataTable kept in application state and parsed as an int.
                    typeID = System.Int32.Parse(((System.Data.DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0]["defaulttickettype"].ToString());
                }

                // A team is chosen only once the type is known: the first team whose TicketTypes
                // contains typeID, or else the first team in the cache. An empty team cache makes
                // First throw, which ends up in the outer catch.
                if (success)
                {
                    var teams = ((Dictionary<int, Team>)cacheobjects[3]).Where(x => x.Value.TicketTypes.ContainsKey(typeID)).ToDictionary(i => i.Key, i => i.Value);
                    if (teams.Count > 0)
                        teamID = teams.First().Value.TeamID;
                    else
                        teamID = ((Dictionary<int, Team>)cacheobjects[3]).First().Value.TeamID;
                }

                if (!string.IsNullOrWhiteSpace(state))
                {
                    // States match by name the same way types do; a failed lookup does not stop
                    // the later checks.
                    var states = ((Dictionary<int, State>)cacheobjects[4]).Where(x => x.Value.Name.ToLower() == state.ToLower()).ToDictionary(i => i.Key, i => i.Value);
                    if (states.Count > 0)
                        stateID = states.First().Value.StateID;
                    else
                    {
                        result += "Given state does not exist (" + state + "). | ";
                        success = false;
                    }
                }
                else
                {
                    // With no state given, the fixed state ID 2 is used without a cache lookup.
                    stateID = 2;
                }

                if (!string.IsNullOrWhiteSpace(priority))
                {
                    // Priority resolves like type: a case-insensitive name match, or the
                    // "defaultpriority" column of hdsetup when the priority is blank.
                    var priorities = ((Dictionary<int, Priority>)cacheobjects[5]).Where(x => x.Value.Name.ToLower() == priority.ToLower()).ToDictionary(i => i.Key, i => i.Value);
                    if (priorities.Count > 0)
                        priorityID = priorities.First().Value.PriorityID;
                    else
                    {
                        result += "Given priority does not exist (" + priority + "). | ";
                        success = false;
                    }
                }
                else
                {
                    priorityID = System.Int32.Parse(((System.Data.DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0]["defaultpriority"].ToString());

                }

                string resultusername = "";
                string resultuserdomain = "";
                string resultdisplayname = "";
                var clients = new Dictionary<int, Client>();
                bool clientError = false;
                // A user is identified by email, by display name, or by userdomain and username
                // together; giving only one half of the domain/username pair is an error.
                // clientError blocks the creation path below, so a rejected row adds no second
                // "doesn't exist" message.
                if (!string.IsNullOrWhiteSpace(userdomain) && string.IsNullOrWhiteSpace(username))
                {
                    result += "Missing username for user. | ";
                    success = false;
                    clientError = true;
                }
                else if (string.IsNullOrWhiteSpace(userdomain) && !string.IsNullOrWhiteSpace(username))
                {
                    result += "Missing userdomain for user. | ";
                    success = false;
                    clientError = true;
                }
                else if (!string.IsNullOrWhiteSpace(email) || !string.IsNullOrWhiteSpace(displayname) || (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(userdomain)))
                {
                    // Each criterion equal to "" is ignored, and each non-empty one must match
                    // case-insensitively. Example: email given and displayname "" matches any
                    // client with that email, whatever its name.
                    clients = ((Dictionary<int, Client>)cacheobjects[0]).Where(x => (email == "" || (x.Value.Email != null && x.Value.Email.Equals(email, StringComparison.OrdinalIgnoreCase))) && (displayname == "" || (x.Value.Name != null && x.Value.Name.Equals(displayname, StringComparison.OrdinalIgnoreCase))) && ((username == "" && userdomain == "") || (x.Value.Username != null && x.Value.Username.Equals(username, StringComparison.OrdinalIgnoreCase) && x.Value.Userdomain != null && x.Value.Userdomain.Equals(userdomain, StringComparison.OrdinalIgnoreCase)))).ToDictionary(i => i.Key, i => i.Value);
                }
                else
                {
                    result += "No user given. | ";
                    success = false;
                    clientError = true;
                }
                
                // When several cached clients match, the first one is used.
                if (clients.Count > 0)
                    clientID = clients.First().Value.ClientID;
                else if (!clientError)
                {
                    // If no cached client matches, the directory table tblADusers is searched
                    // next; this is the only route for a user that is not yet in htblusers to get
                    // a username and domain.
                    System.Data.DataTable clientTemp = null;
                    if (!string.IsNullOrWhiteSpace(email) || !string.IsNullOrWhiteSpace(displayname) || (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(userdomain)))
                    {
                        // The WHERE clause joins the given fields with AND, for example "Email =
                        // @email AND Displayname = @displayname"; all four parameters are always
                        // passed, even those the clause does not use.
                        String clientSearchWhereClause = "";
                        if (!String.IsNullOrEmpty(email))
                        {
                            clientSearchWhereClause += "Email = @email";
                        }
                        if (!String.IsNullOrEmpty(displayname))
                        {
                            clientSearchWhereClause += (clientSearchWhereClause != "" ? " AND " : "") + "Displayname = @displayname";
                        }
                        if (!String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(userdomain))
                        {
                            clientSearchWhereClause += (clientSearchWhereClause != "" ? " AND " : "") + "Username = @username AND Userdomain = @userdomain";
                        }
                        clientTemp = DB.ExecuteDataset("SELECT * FROM tblADusers WHERE " + clientSearchWhereClause, DB.NewDBParameter("@displayname", displayname), DB.NewDBParameter("@email", email), DB.NewDBParameter("@username", username), DB.NewDBParameter("@userdomain", userdomain));
                    }

                    string query = "";
                    // The directory row is used only when exactly one matches; zero or several
                    // rows fall through to creating the user from the given email.
                    if (clientTemp != null && clientTemp.Rows.Count == 1)
                    {
                        if (string.IsNullOrWhiteSpace(email) && clientTemp.Rows[0]["email"] != DBNull.Value)
                            email = clientTemp.Rows[0]["email"].ToString();
                        resultuserdomain = clientTemp.Rows[0]["Userdomain"].ToString();
                        resultusername = clientTemp.Rows[0]["Username"].ToString();
                        resultdisplayname = string.IsNullOrEmpty(displayname) ? clientTemp.Rows[0]["Displayname"].ToString() : displayname;
                        if (string.IsNullOrEmpty(resultdisplayname))
                            resultdisplayname = resultuserdomain + "\\" + resultusername;
                        query = "INSERT htblusers (email,username,userdomain,name) VALUES (@email,@username,@userdomain,@name)";
                    }
                    else if (!string.IsNullOrWhiteSpace(email) && !string.IsNullOrWhiteSpace(displayname))
                    {
                        resultdisplayname = displayname;
                        resultusername = username;
                        resultuserdomain = userdomain;
                        query = "INSERT htblusers (email,name,username,userdomain) VALUES (@email,@name,@username,@userdomain)";
                    }
                    else if (!string.IsNullOrWhiteSpace(email))
                    {
                        // Without a display name, the text before the first '@' of the email
                        // becomes the name.
                        resultdisplayname = email.Split('@')[0];
                        resultusername = username;
                        resultuserdomain = userdomain;
                        query = "INSERT htblusers (email,name,username,userdomain) VALUES (@email,@name,@username,@userdomain)";
                    }
                    else
                    {
                        result += "Given user doesn't exist and can not be created because no Active Directory user is found and displayname or email are not given. | ";
                        success = false;
                    }

                    // Before inserting, htblusers is checked for the email. After either an insert
                    // or an update, the client cache entry for clientID is reloaded, so later rows
                    // in the same import find this client in memory.
                    if (!string.IsNullOrWhiteSpace(query))
                    {

                        System.Data.DataTable userExists = DB.ExecuteDataset("SELECT userid, userdomain, username FROM htblusers WHERE email = @p1", DB.NewDBParameter("@p1", email));
                        if (userExists.Rows.Count > 0)
                        {
                            clientID = (int)userExists.Rows[0]["userid"];

                            // An existing row is reused only if its email is one this importer
                            // inserted as a CC user and the row still has blank username and
                            // userdomain; those two are then filled in. Any other duplicate
                            // throws, which skips the agent, CC, date and attachment checks.
                            if (ccUsersAdded.Contains(email) && userExists.Rows[0]["userdomain"].ToString() == "" && userExists.Rows[0]["username"].ToString() == "")
                            {

                                DB.ExecuteNonQuery("UPDATE htblusers SET username = @username, userdomain = @userdomain WHERE userid = @userid", DB.NewDBParameter("@userid", clientID), DB.NewDBParameter("@userdomain", resultuserdomain), DB.NewDBParameter("@username", resultusername));
                            }
                            else
                            {
                                throw new Exception("The E-mail '" + email + "' is already assigned to a helpdesk user.");
                            }
                        }
                        else { 
                            // ExecuteInsert returns the new userid through clientID.
                            DB.ExecuteInsert(query, out clientID, DB.NewDBParameter("@email", email), DB.NewDBParameter("@username", resultusername), DB.NewDBParameter("@userdomain", resultuserdomain), DB.NewDBParameter("@name", resultdisplayname));
                        }

                        ((Dictionary<int, Client>)cacheobjects[0])[clientID] = ClientController.UpdateClient(clientID);
                    }

                }

                // Check agent id
                var agents = new Dictionary<int, Agent>();
                // && binds tighter than ||, so the agent is looked up when both domain and
                // username are given, or when an agent email is given.
                if (!string.IsNullOrWhiteSpace(agentDomain) && !string.IsNullOrWhiteSpace(agentUsername) || !string.IsNullOrWhiteSpace(agentEmail))
                {
                    // Agent matching compares the agent's Client fields with a culture-sensitive
                    // ignore-case comparison, unlike the ordinal comparison used for clients;
                    // criteria equal to "" are ignored as above.
                    agents = ((Dictionary<int, Agent>)cacheobjects[1]).Where(x => (agentEmail == "" || (x.Value.Client.Email != null && x.Value.Client.Email.Equals(agentEmail,StringComparison.CurrentCultureIgnoreCase))) && ((agentDomain == "" && agentUsername == "") ||(x.Value.Client.Userdomain != null && x.Value.Client.Userdomain.Equals(agentDomain, StringComparison.CurrentCultureIgnoreCase) && x.Value.Client.Username != null && x.Value.Client.Username.Equals(agentUsername, StringComparison.CurrentCultureIgnoreCase)))).ToDictionary(i => i.Key, i => i.Value);
                    if (agents.Count == 0)
                    {
                        result += "Given agent doesn't exist | ";
                        success = false;
                    }
                    else
                    {
                        var aid = agents.First().Value.AgentID;
                        // agentID is returned as a string, so "" can mean "no agent" without
                        // needing a sentinel number.
                        agentID = aid.ToString();
                    } 

                }
                else
                {
                    agentID = "";
                }

                foreach (string ccuser in ccusers)
                {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(ccuser, @".+@.+\..+", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {
                        result += "Incorrect email for CC user (" + ccuser + "). | ";
                        success = false;
                    }
                    else
                    {
                        int ccUserID = 0;
                        // CC users are looked up by email in the client cache. A missing one is
                        // inserted with only a name (the text before '@') and the email, added to
                        // the cache, and recorded in ccUsersAdded.
                        var ccUsers = ((Dictionary<int, Client>)cacheobjects[0]).AsEnumerable().Where(x => x.Value.Email != null && x.Value.Email.Equals(ccuser, StringComparison.CurrentCultureIgnoreCase)).ToDictionary(i => i.Key, i => i.Value);
                        if (ccUsers.Count > 0)
                            ccUserID = ccUsers.First().Value.ClientID;
                        else
                        {
                            DB.ExecuteInsert("INSERT htblusers (name, email) VALUES (@name, @email)", out ccUserID, DB.NewDBParameter("@name", ccuser.Split('@')[0]), DB.NewDBParameter("@email", ccuser));
                            ((Dictionary<int, Client>)cacheobjects[0])[ccUserID] = ClientController.UpdateClient(ccUserID);
                            ccUsersAdded.Add(ccuser);
                        }
                        // IDs are collected in input order and returned joined by "|", for example
                        // 5 and 9 become "5|9".
                        ccUserIDs.Add(ccUserID);
                    }
                }

                // Any exception from parsing is swallowed, so newDate stays DBNull and the row
                // gets a date-format message instead of aborting.
                object newDate = DBNull.Value;
                try
                {
                    newDate = General.GetSaveDate(date, true);
                }
                catch { }
                if (newDate == DBNull.Value)
                {
                    result += "Incorrect date format (" + date + "). | ";
                    success = false;
                }
                else
                {
                    // A valid date is returned re-formatted in the current user's DateTimeFormat,
                    // replacing the input text.
                    date = ((DateTime)newDate).ToString(User.Current().DateTimeFormat);
                }

                // Each non-blank attachment name must exist as a file under the site root's
                // helpdesk\ticketimportfiles folder; blank names are ignored, and path or IO
                // exceptions become messages.
                foreach (string fileName in attachmentList)
                {
                    if (!string.IsNullOrWhiteSpace(fileName))
                    {
                        try
                        {
                            if (!System.IO.File.Exists(General.PathCombine(System.Web.HttpContext.Current.Server.MapPath("~") + "\\helpdesk\\ticketimportfiles\\", fileName)))
                            {
                                result += "File doesn't exist (" + fileName + "). | ";
                                success = false;
                            }
                        }
                        catch (Exception e)
                        {
                            result += e.Message + " | ";
                            success = false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Everything resolved before the exception is still returned with success false,
                // and the exception is written to the error log file.
                result += ex.Message + " | ";
                success = false;
                ErrorLogging.LogToFile(ex, "");
            }

            resultObj.Add("success", success);
            // TrimEnd strips the trailing separator, so "A | B | " becomes "A | B"; it removes any
            // trailing '|' and space characters.
            resultObj.Add("message", result.TrimEnd('|',' '));
            // IDs can be 0 here even on partial success of other checks, so callers must check
            // "success" before using them.
            resultObj.Add("typeid",typeID);
            resultObj.Add("teamid",teamID);
            resultObj.Add("stateid",stateID);
            resultObj.Add("priorityid",priorityID);
            resultObj.Add("clientid",clientID);
            resultObj.Add("agentid",agentID);
            resultObj.Add("date",date);
            resultObj.Add("ccusers", String.Join("|",ccUserIDs));
            return resultObj;
        }

        /// <summary>
        /// Runs the same client, date and attachment checks as CreateTicketTest for a note and
        /// returns only success, message, clientid and date. It has no mismatch check on domain and
        /// username, and it does not use ccUsersAdded, so any existing htblusers row with the email
        /// causes a rejection.
        /// </summary>
        private static Dictionary<string, object> CreateNoteTest(string description, string date, string displayname, string userdomain, string username, string email, List<string> attachmentList, ref object[] cacheobjects)
        {

            string result = "";
            string query;
            System.Data.DataTable clientTemp;
            bool success = true;
            string resultusername = null;
            string resultuserdomain;
            string resultdisplayname;
            var resultObj = new Dictionary<string, object>();
            query = "";
            int clientID = 0;

            try
            {
                resultusername = "";
                resultuserdomain = "";
                resultdisplayname = "";

                var clients = new Dictionary<int, Client>();
                // There is no clientError flag here. With no user fields at all, the row gets "No
                // user given" and then also the "doesn't exist and can not be created" message,
                // because every creation branch below fails.
                if (!string.IsNullOrWhiteSpace(email) || !string.IsNullOrWhiteSpace(displayname) || (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(userdomain)))
                {
                    // This is the same filter as for tickets: criteria equal to "" are ignored,
                    // and the rest must match with an ordinal ignore-case comparison.
                    clients = ((Dictionary<int, Client>)cacheobjects[0]).AsEnumerable().Where(x => (email == "" || (x.Value.Email != null && x.Value.Email.Equals(email, StringComparison.OrdinalIgnoreCase))) && (displayname == "" || (x.Value.Name != null && x.Value.Name.Equals(displayname, StringComparison.OrdinalIgnoreCase))) && ((username == "" && userdomain == "") || (x.Value.Username != null && x.Value.Username.Equals(username, StringComparison.OrdinalIgnoreCase) && x.Value.Userdomain != null && x.Value.Userdomain.Equals(userdomain, StringComparison.OrdinalIgnoreCase)))).ToDictionary(i => i.Key, i => i.Value);
                }
                else
                {
                    result += "No user given. | ";
                    success = false;
                }

                if (clients.Count > 0)
                    clientID = clients.First().Value.ClientID;
                else
                {
                    clientTemp = null;
                    if (!string.IsNullOrWhiteSpace(email) || !string.IsNullOrWhiteSpace(displayname) || (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(userdomain)))
                    {
                        String clientSearchWhereClause = "";
                        if (!String.IsNullOrEmpty(email))
                        {
                            clientSearchWhereClause += "Email = @email";
                        }
                        if (!String.IsNullOrEmpty(displayname))
                        {
                            clientSearchWhereClause += (clientSearchWhereClause != "" ? " AND " : "") + "Displayname = @displayname";
                        }
                        if (!String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(userdomain))
                        {
                            clientSearchWhereClause += (clientSearchWhereClause != "" ? " AND " : "") + "Username = @username AND Userdomain = @userdomain";
                        }
                        clientTemp = DB.ExecuteDataset("SELECT * FROM tblADusers WHERE " + clientSearchWhereClause, DB.NewDBParameter("@displayname", displayname), DB.NewDBParameter("@email", email), DB.NewDBParameter("@username", username), DB.NewDBParameter("@userdomain", userdomain));
                    }

                    if (clientTemp != null && clientTemp.Rows.Count == 1)
                    {
                        if (string.IsNullOrWhiteSpace(email) && clientTemp.Rows[0]["email"] != DBNull.Value)
                            email = clientTemp.Rows[0]["email"].ToString();
                        resultuserdomain = clientTemp.Rows[0]["Userdomain"].ToString();
                        resultusername = clientTemp.Rows[0]["Username"].ToString();
                        resultdisplayname = string.IsNullOrEmpty(displayname) ? clientTemp.Rows[0]["Displayname"].ToString() : displayname;
                        if (string.IsNullOrEmpty(resultdisplayname))
                            resultdisplayname = resultuserdomain + "\\" + resultusername;
                        query = "INSERT htblusers (email,username,userdomain,name) VALUES (@email,@username,@userdomain,@name)";
                    }
                    else if (!string.IsNullOrWhiteSpace(email) && !string.IsNullOrWhiteSpace(displayname))
                    {
                        resultdisplayname = displayname;
                        resultusername = username;
                        resultuserdomain = userdomain;
                        query = "INSERT htblusers (email,name,username,userdomain) VALUES (@email,@name,@username,@userdomain)";
                    }
                    else if (!string.IsNullOrWhiteSpace(email))
                    {
                        resultdisplayname = email.Split('@')[0];
                        resultusername = username;
                        resultuserdomain = userdomain;
                        query = "INSERT htblusers (email,name,username,userdomain) VALUES (@email,@name,@username,@userdomain)";
                    }
                    else
                    {
                        result += "Given user doesn't exist and can not be created because no Active Directory user is found and displayname or email are not given. | ";
                        success = false;
                    }

                    if (!string.IsNullOrWhiteSpace(query))
                    {
                        // Unlike the ticket path, any existing row with this email throws,
                        // including rows created earlier as CC users.
                        System.Data.DataTable userExists = DB.ExecuteDataset("SELECT userid FROM htblusers WHERE email = @p1", DB.NewDBParameter("@p1", email));
                        if (userExists.Rows.Count > 0)
                        {
                            throw new Exception("The E-mail '" + email + "' is already assigned to a helpdesk user.");
                        }
                        else
                        {
                            // The new userid comes back through clientID, and the cache entry is
                            // then reloaded so later rows match it from memory.
                            DB.ExecuteInsert(query, out clientID, DB.NewDBParameter("@email", email), DB.NewDBParameter("@username", resultusername), DB.NewDBParameter("@userdomain", resultuserdomain), DB.NewDBParameter("@name", resultdisplayname));
                        }

                        ((Dictionary<int, Client>)cacheobjects[0])[clientID] = ClientController.UpdateClient(clientID);
                    }
                }

                object newDate = DBNull.Value;
                try
                {
                    // Parse failures are swallowed and reported as an incorrect date format; a
                    // valid date is re-formatted in the current user's format.
                    newDate = General.GetSaveDate(date, true);
                }
                catch { }
                if (newDate == DBNull.Value)
                {
                    result += "Incorrect date format (" + date + "). | ";
                    success = false;
                }
                else
                {
                    date = ((DateTime)newDate).ToString(User.Current().DateTimeFormat);
                }

                foreach (string fileName in attachmentList)
                {
                    if (!string.IsNullOrWhiteSpace(fileName))
                    {
                        try
                        {
                            // Attachments are checked in the same import folder under the site
                            // root as for tickets.
                            if (!System.IO.File.Exists(General.PathCombine(System.Web.HttpContext.Current.Server.MapPath("~") + "\\helpdesk\\ticketimportfiles\\", fileName)))
                            {
                                result += "File doesn't exist (" + fileName + "). | ";
                                success = false;
                            }
                        }
                        catch (Exception e)
                        {
                            result += e.Message + " | ";
                            success = false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Partial results are still returned; the message lists everything found before
                // the exception.
                result += ex.Message + " | ";
                success = false;
                ErrorLogging.LogToFile(ex, "");
            }

            resultObj.Add("success", success);
            resultObj.Add("message", result.TrimEnd('|', ' '));
            resultObj.Add("clientid", clientID);
            resultObj.Add("date", date);
            return resultObj;
        }

    }

}
