/*
 * Loads the data for one hover popup, chosen by the "comp" request value, and hands every result
 * back through ref parameters. The prefix of that value picks the case: "u||" directory user,
 * "i||" credential info, "hdu||" helpdesk user, "hdi||" ticket, "cal||" calendar event. Any other
 * value except "undefined" is read as an asset ID. Each case sets the returned HoverType, except
 * the asset case, which leaves it unchanged. A second step then loads relations for assets (type
 * still Undefined) or for directory users, trims and sorts them, and shows, hides or binds the
 * page controls passed in. Any exception turns the result into HoverType.Error.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using LS;
using System.Linq;
using LS.Enums;
using LS.Extensions;
using LS.Controllers;
using LS.DAL;
using LS.Models;

namespace LS.WS
{
    /// <summary>
    /// Static helper that keeps no state; each call builds its collaborators fresh.
    /// </summary>
    public class HoverAsset
    {
        /// <summary>
        /// Every read of this property builds a new AssetController with new repositories, so
        /// nothing is shared between calls; only the asset case reads it, once, for the OID key
        /// count.
        /// </summary>
        private static LS.Controllers.AssetController AssetController
        {
            get
            {
                var assetController = new LS.Controllers.AssetController(new AssetRepository(), new VmwareRepository(),
                                                                            new DalteLorRepository(), new AssetMacAddressRepository(),
                                                                            new OidRepository(),
                                                                            new LS.Controllers.Azure.AzureController(new LS.DAL.AzureRepository()),
                                                                            new LS.Controllers.Intune.IntuneController(new LS.DAL.IntuneRepository()),
                                                                            new LS.Controllers.Aws.AwsController(new LS.DAL.AwsRepository()));
                return assetController;
            }
        }

        /// <summary>
        /// sender and e are not read. A case writes only the ref values it needs, and the rest keep
        /// what the caller passed, so the caller should read only those matching the returned type.
        /// type should arrive as HoverType.Undefined, since the asset case never sets it and relies
        /// on that value to get its relations loaded.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable itemData, ref LS.Models.Event ev, ref int children, ref HoverType type, ref DataTable lastlogon, ref int assetid, ref DataTable dsAssetRelations, ref int tasks, ref int notes, ref int agentnotes, ref string[] metroimgs, ref string lastnote,
            ref DataTable subscribers, ref int subtype, ref System.Web.UI.HtmlControls.HtmlTableRow assetrelationsdiv, ref System.Web.UI.HtmlControls.HtmlTableRow userrelationsdiv, ref System.Web.UI.WebControls.Repeater relationsrepeateruser, ref int comments, ref int docs, ref int deploym, ref bool showpriority, ref bool inlocation, ref int oids, ref License license, ref string featureGatingQuerystring)
        {
            // The license step runs before the try block, so a failure here reaches the caller
            // instead of becoming HoverType.Error.
            license = (License)CacheController.GetFromCache(CacheItem.License);
            // Joins three license fields as name=value pairs, inserted as they are. For example
            // OrderReference "A1", Orderedby "E" and Edition "L" give
            // "pid=A1&email=E&licensetype=L".
            var featureGatingdata = String.Concat("pid=", license.OrderReference, "&email=", license.Orderedby, "&licensetype=", license.Edition);
            var buffer = System.Text.Encoding.UTF8.GetBytes(featureGatingdata);
            // The text is Base64-encoded from its UTF-8 bytes, so the caller receives it as a
            // single token.
            featureGatingQuerystring = Convert.ToBase64String(buffer);

            // Every case below reads the request through this context, so Load works only inside
            // an HTTP request.
            var page = HttpContext.Current;

            // Everything from here on is inside the try, so any exception in a case ends as
            // HoverType.Error instead of escaping.
            try
            {
                // With no comp value no case runs, and type keeps its incoming value; if that is
                // Undefined, the relation step below still runs.
                if (page.Request["comp"] != null)
                {
                    // The length is checked before Substring so that short values skip this case
                    // without throwing. The expected form is "u||domain||username", optionally
                    // followed by "||email".
                    if (page.Request["comp"].Length >= 3 && page.Request["comp"].Substring(0, 3) == "u||")
                    {
                        User.Current().CheckRoleRedirect(LS.Enums.Permission.AccessAssetManagement);
                        // Reads the signed-in user's own username, so the check below can refuse a
                        // hover on oneself.
                        string userid = DB.ExecuteScalar("SELECT username FROM htblusers WHERE userid = @userid", true, DB.NewDBParameter("@userid", User.Current().UserID)).ToString();
                        // Drops "u||" and splits on the literal "||", keeping empty parts. For
                        // example "u||D||bob" gives ["D","bob"]. A value without a second part
                        // makes split[1] throw, which ends as Error.
                        var split = page.Request["comp"].Substring(3, page.Request["comp"].Length - 3).Split(new string[] { "||" }, StringSplitOptions.None);

                        // Each part is URL-decoded only after splitting, so an encoded separator
                        // inside a name cannot break the split.
                        string userdomain = HttpUtility.UrlDecode(split[0]);
                        string username = HttpUtility.UrlDecode(split[1]);
                        // The email part is optional. It is lowercased with the invariant culture
                        // to match the LOWER(email) comparisons in the queries, and a missing or
                        // blank email becomes empty.
                        string email = split.Length > 2 ? (HttpUtility.UrlDecode(split[2]) ?? string.Empty).ToLowerInvariant() : string.Empty;
                        // This flag turns off the email condition in both queries when no email
                        // was given, so an empty email can never match rows.
                        bool hasemailparam = !string.IsNullOrWhiteSpace(email);
                        // The check is case-sensitive and needs a username or an email. A hover on
                        // the signed-in user's own username, or on nothing at all, becomes Error.
                        if (!username.Equals(userid) && (!String.IsNullOrWhiteSpace(username) || !String.IsNullOrWhiteSpace(email)))
                        {
                            type = HoverType.User;
                            // Matches a directory user by domain and username, or by lowercased
                            // email when one was given. isfound is always 1 on returned rows. The
                            // two CASE columns are 1 when a row with the same UPN exists in the
                            // joined user tables. An email can match several rows, but only the
                            // first is used below.
                            itemData = DB.ExecuteDataset(@"SELECT tblADusers.Userdomain, tblADusers.Username, tblADusers.Displayname, tblADusers.Description, 
                                                        tblADusers.whenCreated, tblADusers.whenChanged, tblADusers.OU, tblADusers.email, tblADusers.Telephone, 
                                                        1 AS [isfound], tblADusers.UPN, CASE WHEN tblO365User.UserId IS NULL THEN 0 ELSE 1 END AS office365user,
                                                        CASE WHEN tblExchangeUser.UserId IS NULL THEN 0 ELSE 1 END AS Exchangeuser
                                                        FROM tblADusers 
                                                        LEFT OUTER JOIN tblO365User ON tblO365User.UserPrincipalName = tblADusers.upn
                                                        LEFT OUTER JOIN tblExchangeUser ON tblExchangeUser.UserPrincipalName = tblADusers.upn
                                                        WHERE (tblADusers.Userdomain = @userdomain AND tblADusers.Username = @username)
                                                        OR (@hasemailparam=1 AND LOWER(tblADusers.email)=@email)", true, DB.NewDBParameter("@userdomain", userdomain), DB.NewDBParameter("@username", username), DB.NewDBParameter("@hasemailparam", hasemailparam), DB.NewDBParameter("@email", email));

                            // With no directory match, a row is built from the request values so
                            // the hover can still show the person. isfound and the other unset
                            // columns stay empty on it, which tells this row apart from a found
                            // user.
                            if (itemData.Rows.Count == 0)
                            {
                                // Looks up a display name in the helpdesk user table, using the
                                // same domain/username-or-email rule.
                                DataTable user = DB.ExecuteDataset("SELECT name FROM htblusers WHERE (userdomain = @userdomain AND username = @username) OR (@hasemailparam=1 AND LOWER(email)=@email)",
                                                                                                    DB.NewDBParameter("@userdomain", userdomain), DB.NewDBParameter("@username", username), DB.NewDBParameter("@hasemailparam", hasemailparam), DB.NewDBParameter("@email", email));
                                DataRow newitem = itemData.NewRow();
                                newitem["Userdomain"] = userdomain;
                                newitem["Username"] = username;
                                // Uses the helpdesk name when one was found, otherwise the decoded
                                // username from the request.
                                newitem["Displayname"] = user.Rows.Count > 0 ? user.Rows[0][0].ToString() : HttpUtility.UrlDecode(split[1]);
                                newitem["email"] = email;
                                itemData.Rows.Add(newitem);
                            }
                            else
                            {
                                // After a match, which may have come from the email alone, the
                                // stored domain, username and email replace the request values.
                                // The logon lookup and the relation step then use the directory's
                                // values.
                                userdomain = itemData.Rows[0]["Userdomain"].ToString();
                                username = itemData.Rows[0]["Username"].ToString();
                                email = itemData.Rows[0]["email"].ToString();
                            }
                            // Last-logon data comes from a stored procedure, keyed by the resolved
                            // username and domain.
                            lastlogon = DB.ExecuteObject("Web50searchuserlogon", true, DB.NewDBParameter("@username", username), DB.NewDBParameter("@userdomain", userdomain));
                        }
                        else
                        {
                            type = HoverType.Error;
                        }
                    }
                    else if (page.Request["comp"].Length >= 3 && page.Request["comp"].Substring(0, 3) == "i||")
                    {
                        // The check for scanning-credential access comes before any lookup in this
                        // case.
                        User.Current().CheckRoleRedirect(LS.Enums.Permission.AccessScanningCredentials);
                        // Everything after "i||" must be an integer; Convert.ToInt32 throws on
                        // other text, which ends as Error. Casting an int to an enum does not
                        // validate it, so an undefined number still reaches GetDescription.
                        var credtype = EnumExtension.GetDescription((CredentialTypeInfo)Convert.ToInt32(page.Request["comp"].Substring(3)));
                        // type is Info even when no description comes back; in that case itemData
                        // is left as the caller passed it.
                        type = HoverType.Info;

                        if (!string.IsNullOrWhiteSpace(credtype))
                        {
                            // The column is added to the caller's table, so itemData must be
                            // non-null and must not already have this column, or Add throws and
                            // the hover becomes Error.
                            itemData.Columns.Add("CredentialTypeInfo");
                            var newitem = itemData.NewRow();
                            newitem["CredentialTypeInfo"] = credtype;
                            itemData.Rows.Add(newitem);
                        }
                    }
                    else if (page.Request["comp"].Length >= 5 && page.Request["comp"].Substring(0, 5) == "hdu||")
                    {
                        // Same own-username lookup as in the directory-user case.
                        string userid = DB.ExecuteScalar("SELECT username FROM htblusers WHERE userid = @userid", true, DB.NewDBParameter("@userid", User.Current().UserID)).ToString();
                        // Removes three characters even though the prefix has five. For example
                        // "hdu||42" leaves "||42", which splits into "" and "42", so split[1] is
                        // the text after the prefix.
                        var split = page.Request["comp"].Substring(3, page.Request["comp"].Length - 3).Split(new string[] { "||" }, StringSplitOptions.None);
                        string username = HttpUtility.UrlDecode(split[1]);
                        // With that split, the own-username check compares the text after the
                        // prefix against the signed-in user's username.
                        if (!username.Equals(userid) && !String.IsNullOrWhiteSpace(username))
                        {
                            type = HoverType.HelpdeskUser;
                            // Loads one helpdesk user by ID, passing the text after the
                            // five-character prefix.
                            itemData = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.email, htblusers.img, htblusers.name, htblusers.upn, htblusers.username, 
                                                            htblusers.userdomain, htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, 
                                                            htblusers.mobile, htblusers.fax, htblusers.company, htblusers.info, htblusers.department, htblusers.info 
                                                            FROM htblusers WHERE htblusers.userid = @userid", true, DB.NewDBParameter("@userid", page.Request["comp"].Substring(5)));
                        }
                        else
                        {
                            type = HoverType.Error;
                        }
                    }
                    else if (page.Request["comp"].Length >= 5 && page.Request["comp"].Substring(0, 5) == "hdi||")
                    {
                        string userid = DB.ExecuteScalar("SELECT username FROM htblusers WHERE userid = @userid", true, DB.NewDBParameter("@userid", User.Current().UserID)).ToString();
                        // Splits the same way as the helpdesk-user case, so for "hdi||7" split[1]
                        // is "7".
                        var split = page.Request["comp"].Substring(3, page.Request["comp"].Length - 3).Split(new string[] { "||" }, StringSplitOptions.None);
                        // Agents always see priority. Others follow the showpriority flag in the
                        // first row of the "hdsetup" table held in Application state.
                        showpriority = User.Current().IsAgent() || (bool)((DataTable)page.Application["hdsetup"]).Rows[0]["showpriority"];
                        string username = HttpUtility.UrlDecode(split[1]);
                        // The access check runs before any ticket data is read. int.Parse needs
                        // the value to be exactly "hdi||" followed by a number; anything else
                        // throws and becomes Error.
                        if (TicketController.HasTicketAccess(int.Parse(page.Request["comp"].Substring(5))))
                        {
                            if (!username.Equals(userid) && !String.IsNullOrWhiteSpace(username))
                            {
                                type = HoverType.Ticket;
                                // Returns at most one row: the ticket with its sender, agent,
                                // team, priority, state, type, source and mailbox. The inner join
                                // on notes means a ticket without a matching note gives no row.
                                // slatime is the resolution deadline minus now when resolvecalc is
                                // 1, otherwise the initial deadline minus now, and slatype records
                                // which. flagcolor buckets the days to flaggeddate: under 3 red,
                                // under 8 orange, under 31 yellow, else purple. For example, 5
                                // days gives orange, and the fixed default flag date gives blue.
                                itemData = DB.ExecuteDataset(@"SELECT TOP 1 GETDATE() AS datenow, htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.priority, htblticket.ticketstateid, htblticket.fromuserid, htblticket.agentid, htblticket.tickettypeid, 
                                                htblticket.deadline, htblticket.sourceid, htblsource.icon AS sourceicon, htblticket.updated, htblnotes.note AS description, htblticket.flagged, htblusers.email AS fromemail, htblusers.img AS fromimg, 
                                                htblusers.name AS fromname, htblusers.upn AS fromupn, htblusers.username AS fromusername, htblticket.assetid, htblticket.spam, htblemailaccounts.displayname AS emailaccount,
                                                htblusers.userdomain AS fromuserdomain, htblteams.teamname, htblteams.color AS teamcolor, htblteams.img AS teamimg, htblusers_1.name AS agentname, htblusers.company, htblusers.department,
                                                htblusers_1.img AS agentimg, htblusers_1.email AS agentemail, htblusers_1.upn AS agentupn, htblusers_1.username AS agentusername, htblusers_1.userid AS agentuserid,
                                                htblusers_1.userdomain AS agentuserdomain, htblpriorities.name AS priorityname, htblpriorities.color AS prioritycolor, htblticketstates.statename, htblticket.ispersonal,
                                                htblticketstates.color AS statecolor, htblticketstates.description AS statedescription, htbltickettypes.typename, htbltickettypes.icon AS tickettypeicon, htblteams.teamid, htblticket.extradata,
                                                CASE WHEN htblticket.resolvecalc = 1 THEN htblticket.slaresolved - GETDATE() ELSE htblticket.slainitial - GETDATE() END AS slatime, CASE WHEN htblticket.resolvecalc = 1 THEN 1 ELSE 0 END AS slatype, htblticket.slaname,
                                                CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN '' ELSE DATEDIFF(day,GETDATE(),htblticket.flaggeddate) END AS fld, htblticket.flagged,
                                                CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN 'blue' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 3 THEN 'red' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 8 THEN 'orange' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 31 THEN 'yellow' ELSE 'purple' END AS flagcolor
                                                FROM htblagents RIGHT OUTER JOIN htblticket 
                                                INNER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid 
                                                LEFT OUTER JOIN htblticketteam ON htblticket.ticketid = htblticketteam.ticketid 
                                                LEFT OUTER JOIN htblteams ON htblticketteam.teamid = htblteams.teamid 
                                                LEFT OUTER JOIN htblusers ON htblusers.userid = htblticket.fromuserid ON htblagents.agentid = htblticket.agentid 
                                                LEFT OUTER JOIN htblusers AS htblusers_1 ON htblagents.userid = htblusers_1.userid LEFT OUTER JOIN htblpriorities ON htblticket.priority = htblpriorities.priority 
                                                LEFT OUTER JOIN htblticketstates ON htblticket.ticketstateid = htblticketstates.ticketstateid 
                                                LEFT OUTER JOIN htbltickettypes ON htblticket.tickettypeid = htbltickettypes.tickettypeid 
                                                LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid 
                                                LEFT OUTER JOIN htblemailaccounts ON htblticket.accountid = htblemailaccounts.accountid
                                                WHERE htblticket.ticketid=@ticketid AND htblnotes.notetype = 3", true, DB.NewDBParameter("@ticketid", page.Request["comp"].Substring(5)));

                                // children counts the assets linked to the ticket.
                                children = HelpdeskActions.GetTicketAssets(Int32.Parse(page.Request["comp"].Substring(5)), false).Count;
                                // tasks counts the schedule rows tied to the ticket.
                                tasks = int.Parse(DB.ExecuteScalar("SELECT COUNT(scheduleid) FROM htblschedule WHERE ticketid = @ticketid",
                                    true, DB.NewDBParameter("@ticketid", page.Request["comp"].Substring(5))).ToString());
                                // The counters are keyed by note type as int, and a type with no
                                // notes may have no key, hence the ContainsKey checks.
                                var counters = HelpdeskActions.GetTicketNotesCount(Int32.Parse(page.Request["comp"].Substring(5)), false);
                                notes = counters.ContainsKey((int)LS.Enums.TicketNoteType.User) ? counters[(int)LS.Enums.TicketNoteType.User] : 0;
                                // Agent-only notes are counted only for agents; everyone else gets
                                // 0.
                                agentnotes = User.Current().IsAgent() ? counters.ContainsKey((int)LS.Enums.TicketNoteType.Tech) ? counters[(int)LS.Enums.TicketNoteType.Tech] : 0 : 0;

                                // metroimgs gets the array that GetTicketMozaiek returns for this
                                // ticket.
                                metroimgs = HelpdeskActions.GetTicketMozaiek(Int32.Parse(page.Request["comp"].Substring(5)), false, false);

                                // Subscribers are joined through agents to users, so a subscriber
                                // without a matching agent and user row is left out.
                                subscribers = DB.ExecuteDataset(@"SELECT htblticketsubscribers.agentid, htblticketsubscribers.type, htblticketsubscribers.subscriberid, htblusers.username, htblusers.userdomain, htblusers.img, htblusers.name
                                            FROM  htblticketsubscribers INNER JOIN htblagents ON htblticketsubscribers.agentid = htblagents.agentid INNER JOIN htblusers ON htblagents.userid = htblusers.userid
                                            WHERE htblticketsubscribers.ticketid = @ticketid", true, DB.NewDBParameter("@ticketid", page.Request["comp"].Substring(5)));

                                // subtype is set only when all of these hold: the current user is
                                // an agent, is neither the assigned agent nor the sender, lacks
                                // AccessAllTickets, and the ticket has a team the agent does not
                                // belong to. The checks short-circuit left to right, so the
                                // team-membership query runs only when the earlier ones pass. In
                                // every other case subtype keeps the caller's value. If the ticket
                                // query returned no row, Rows[0] throws and the hover becomes
                                // Error.
                                if (User.Current().IsAgent() && itemData.Rows[0]["agentid"].ToString() != User.Current().AgentID.ToString() && itemData.Rows[0]["fromuserid"].ToString() != User.Current().UserID.ToString() && !User.Current().IsInRole(Enums.Permission.AccessAllTickets) && itemData.Rows[0]["teamid"].ToString() != "" && DB.ExecuteDataset("SELECT agentid FROM htblagentteam WHERE agentid = @p1 AND teamid = @p2", true,
                                    DB.NewDBParameter("@p1", User.Current().AgentID), DB.NewDBParameter("@p2", itemData.Rows[0]["teamid"].ToString())).Rows.Count == 0)
                                {
                                    // The using block disposes the lookup table once subtype is
                                    // read.
                                    using (var subscribernfo = DB.ExecuteDataset("SELECT subscriberid, [type] FROM htblticketsubscribers WHERE ticketid = @ticketid AND agentid = @agentid", true,
                                            DB.NewDBParameter("@ticketid", page.Request["comp"].Substring(5)),
                                            DB.NewDBParameter("@agentid", User.Current().AgentID)))
                                    {
                                        if (subscribernfo.Rows.Count > 0)
                                        {
                                            // Takes the type column from the agent's first
                                            // subscription row on this ticket.
                                            subtype = int.Parse(subscribernfo.Rows[0]["type"].ToString());
                                        }
                                        else
                                        {
                                            // -1 marks an agent with no subscription on this
                                            // ticket.
                                            subtype = -1;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The ticket is accessible, but the own-username check failed.
                                type = HoverType.Error;
                            }
                        }
                        else
                        {
                            // HasTicketAccess refused the ticket.
                            type = HoverType.Error;
                        }

                    }
                    else if (page.Request["comp"].Length > 5 && page.Request["comp"].Substring(0, 5) == "cal||")
                    {
                        // Needs more than five characters, so a bare "cal||" skips this case and
                        // falls through to the asset case.
                        User.Current().CheckRoleRedirect(LS.Enums.Permission.AccessCalendar);
                        // A non-numeric event ID makes int.Parse throw, which ends as Error.
                        int eid = int.Parse(page.Request["comp"].Substring(5));

                        ev = EventController.GetCachedEvent(eid);
                        // Response.End stops the request for an event the user may not see. In
                        // ASP.NET this raises a ThreadAbortException, which the catch below also
                        // sees.
                        if (!EventController.IsEventVisible(ev))
                            page.Response.End();
                        // type is Event only when the event is visible.
                        type = HoverType.Event;
                    }

                    //ASSETS
                    else if (page.Request["comp"] != "undefined")
                    {
                        // type is not set in this case. It stays at the caller's value, normally
                        // Undefined, which is what makes the relation step below load asset
                        // relations.
                        User.Current().CheckRoleRedirect(LS.Enums.Permission.AccessAssetManagement);
                        //get asset info
                        itemData = DB.ExecuteObject("web50hover", true, DB.NewDBParameter("@assetid", page.Request["comp"]));
                        // children counts the relations in which this asset is the parent.
                        // TryParse sets it to 0 if the value cannot be parsed.
                        int.TryParse(DB.ExecuteDataset("SELECT COUNT(ChildAssetID) FROM tblAssetRelations WHERE ParentAssetID=@assetid", true, DB.NewDBParameter("@assetid", page.Request["comp"])).Rows[0][0].ToString(), out children);

                        //tasks
                        var datasetParameters = new List<IDbDataParameter>();
                        // Only agents without AccessAllTickets get the team limit added to the
                        // count below.
                        var limitedToOnlyMyTicketsCheck = !User.Current().IsInRole(LS.Enums.Permission.AccessAllTickets);
                        string mainteamlimit = string.Empty;
                        string userid = User.Current().UserID.ToString();
                        if (User.Current().IsAgent())
                        {
                            var agentid = User.Current().IsAgent() ? User.Current().AgentID.ToString() : "-5";
                            var startint = 2;
                            // GetTeamLimitation returns the SQL fragment at index 0 and its
                            // parameter list at index 1; that list becomes the base the other
                            // parameters are added to.
                            var limit= LS.WS.HelpdeskActions.GetTeamLimitation(ref startint);
                            datasetParameters = (List<IDbDataParameter>)limit[1];
                            mainteamlimit= limit[0].ToString();
                            
                            datasetParameters.Add(DB.NewDBParameter("@agentid", agentid));
                        }
                        // @userid and @comp are always added, even when the query text does not
                        // use @userid.
                        datasetParameters.Add(DB.NewDBParameter("@userid", userid));
                        datasetParameters.Add(DB.NewDBParameter("@comp", page.Request["comp"]));
                        
                        // The count depends on the user. Agents with AccessAllTickets count every
                        // ticket linked to the asset, agents without it get the team fragment
                        // added, and non-agents count only tickets they sent.
                        tasks = int.Parse(DB.ExecuteScalar("SELECT COUNT(htblticketasset.ticketid) FROM htblticketasset INNER JOIN htblticket ON htblticket.ticketid = htblticketasset.ticketid " +
                                                            "LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticketasset.assetid = @comp" + (User.Current().IsAgent() ? (limitedToOnlyMyTicketsCheck ? mainteamlimit : string.Empty)
                                                            : " AND htblticket.fromuserid = @userid"), true, datasetParameters.ToArray()).ToString());

                        // comments counts the comment rows for this asset.
                        comments = int.Parse(DB.ExecuteScalar("SELECT COUNT(CommentID) FROM tblAssetComments WHERE AssetID = @assetid",
                            true, DB.NewDBParameter("@assetid", page.Request["comp"])).ToString());
                        // docs counts the document rows for this asset.
                        docs = int.Parse(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssetDocs WHERE AssetID = @assetid",
                            true, DB.NewDBParameter("@assetid", page.Request["comp"])).ToString());
                        // deploym counts deployment log entries that join to a known package.
                        deploym = int.Parse(DB.ExecuteScalar(@"SELECT COUNT(p.PackageID) FROM tsysPackageLogs pl JOIN tsysPackages p ON p.PackageID = pl.PackageID WHERE AssetID = @assetid",
                            true, DB.NewDBParameter("@assetid", page.Request["comp"])).ToString());

                        // inlocation is true when this asset is the child in any relation.
                        inlocation = DB.ExecuteDataset("SELECT ParentAssetID FROM tblAssetRelations WHERE ChildAssetID = @assetid",
                            true, DB.NewDBParameter("@assetid", page.Request["comp"])).Rows.Count > 0;

                        // int.Parse throws for a comp that is not a number, so such a value ends
                        // as Error by this step at the latest.
                        oids = AssetController.GetOidKeys(int.Parse(page.Request["comp"])).Count;

                    }
                    else
                    {
                        // The literal "undefined" is refused.
                        type = HoverType.Error;
                    }
                }
            // Runs for assets, and also when comp was missing and type arrived as Undefined.
            if (type == HoverType.Undefined)
            {
                // Three queries joined by UNION, which also drops duplicate rows. The first gives
                // parent assets of this asset, using the relation name and excluding one relation
                // type ID. The second gives child assets, using the reverse name. The third gives
                // linked directory users, with isuser 1, uname/udom set and otherassetid 0.
                // fullassetname keeps the untrimmed name.
                dsAssetRelations = DB.ExecuteDataset(@"SELECT tblAssets_1.AssetName AS assetname, tblAssets_1.AssetName AS fullassetname, '' AS uname, '' AS udom, tblAssetRelations.Comments, tblAssetRelations.ParentAssetID AS otherassetid, 
                                            tsysAssetTypes_1.AssetTypeIcon16 AS icon, tsysAssetRelationTypes.Name AS Type, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType, 0 AS isuser
                                            FROM         tblAssets AS tblAssets_1 INNER JOIN
                                                                  tblAssetRelations ON tblAssets_1.AssetID = tblAssetRelations.ParentAssetID INNER JOIN
                                                                  tsysAssetTypes AS tsysAssetTypes_1 ON tblAssets_1.Assettype = tsysAssetTypes_1.AssetType INNER JOIN
                                                                  tsysAssetRelationTypes ON tblAssetRelations.Type = tsysAssetRelationTypes.RelationTypeID
                                            WHERE     (tblAssetRelations.ChildAssetID = @assetid) AND (tsysAssetRelationTypes.RelationTypeID <> 14)
                                            UNION
                                            SELECT     tblAssets.AssetName AS assetname, tblAssets.AssetName AS fullassetname, '' AS uname, '' AS udom, tblAssetRelations_1.Comments, tblAssetRelations_1.ChildAssetID AS otherassetid, 
                                                                  tsysAssetTypes.AssetTypeIcon16 AS icon, tsysAssetRelationTypes_1.ReverseName AS Type, tsysAssetRelationTypes_1.RelationTypeIcon16 AS iconType, 
                                                                  0 AS isuser
                                            FROM         tblAssetRelations AS tblAssetRelations_1 INNER JOIN
                                                                  tblAssets AS tblAssets ON tblAssetRelations_1.ChildAssetID = tblAssets.AssetID INNER JOIN
                                                                  tsysAssetTypes AS tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType INNER JOIN
                                                                  tsysAssetRelationTypes AS tsysAssetRelationTypes_1 ON tblAssetRelations_1.Type = tsysAssetRelationTypes_1.RelationTypeID
                                            WHERE     (tblAssetRelations_1.ParentAssetID = @assetid)
                                            UNION
                                            SELECT     tblADusers.Name AS assetname, tblADusers.Name AS fullassetname, tblAssetUserRelations.Username AS uname, tblAssetUserRelations.Userdomain AS udom, tblAssetUserRelations.Comments, 
                                                                  0 AS otherassetid, '' AS icon, tsysAssetRelationTypes_2.Name AS Type, tsysAssetRelationTypes_2.RelationTypeIcon16 AS iconType, 1 AS isuser
                                            FROM         tblAssetUserRelations INNER JOIN
                                                                  tsysAssetRelationTypes AS tsysAssetRelationTypes_2 ON tblAssetUserRelations.Type = tsysAssetRelationTypes_2.RelationTypeID INNER JOIN
                                                                  tblADusers ON tblAssetUserRelations.Username = tblADusers.Username AND tblAssetUserRelations.Userdomain = tblADusers.Userdomain
                                            WHERE     (tblAssetUserRelations.AssetID = @assetid)", true, DB.NewDBParameter("@assetid", page.Request["comp"]));

                // With no relations, the asset relations row is hidden and nothing is sorted.
                if (dsAssetRelations.Rows.Count == 0)
                    assetrelationsdiv.Visible = false;
                else
                {
                    foreach (DataRow dr in dsAssetRelations.Rows)
                    {
                        // Names longer than 20 characters are cut to 20 plus "...". For example, a
                        // 25-character name becomes 23 characters.
                        if (dr["assetname"].ToString().Length > 20)
                            dr["assetname"] = dr["assetname"].ToString().Substring(0, 20) + "...";
                    }

                    // UNION gives no order, so sorting goes through the DefaultView.
                    var dv = dsAssetRelations.DefaultView;
                    dv.Sort = "Type ASC, assetname asc";
                    // ToTable copies the rows in view order into a new table, which replaces the
                    // unsorted one. The sort uses the trimmed names.
                    dsAssetRelations = dv.ToTable();
                }
            }
            else if (type == HoverType.User)
            {
                // Splits comp again in the same way as the directory-user case.
                var split = page.Request["comp"].Substring(3, page.Request["comp"].Length - 3).Split(new string[] { "||" }, StringSplitOptions.None);
                // The row values win, and itemData always has a row here, either found or built
                // from the request.
                string userdomain = itemData.Rows.Count > 0 ? itemData.Rows[0]["Userdomain"].ToString() : HttpUtility.UrlDecode(split[0]);
                string username = itemData.Rows.Count > 0 ? itemData.Rows[0]["Username"].ToString() : HttpUtility.UrlDecode(split[1]);

                // Names are trimmed and the rows ordered in SQL, so no sorting is needed here;
                // assetnamefull keeps the whole name, and TOP caps the result at 100000 rows.
                dsAssetRelations = DB.ExecuteDataset(@"SELECT TOP 100000 tblAssetUserRelations.Comments, tblAssetUserRelations.AssetID AS otherassetid, CASE WHEN LEN(tblAssets.AssetName) > 20 THEN (SUBSTRING(tblAssets.AssetName, 0, 20) + '...') ELSE tblAssets.AssetName END AS assetname, tblAssets.AssetName AS assetnamefull, tsysAssetTypes.AssetTypeIcon16 AS icon, tsysAssetRelationTypes.ReverseName AS Type, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType FROM tsysAssetRelationTypes INNER JOIN tblAssetUserRelations INNER JOIN tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType ON tblAssetUserRelations.AssetID = tblAssets.AssetID ON tsysAssetRelationTypes.RelationTypeID = tblAssetUserRelations.Type WHERE tblAssetUserRelations.Username=@username AND tblAssetUserRelations.Userdomain=@domain ORDER BY Type ASC, tblAssets.AssetName ASC", true, DB.NewDBParameter("@username", username), DB.NewDBParameter("@domain", userdomain));

                // Hides the user relations row when it is empty, but the repeater below is still
                // bound.
                if (dsAssetRelations.Rows.Count == 0)
                    userrelationsdiv.Visible = false;
                // Binding happens even with no rows, so the repeater never shows data left over
                // from before.
                relationsrepeateruser.DataSource = dsAssetRelations;
                relationsrepeateruser.DataBind();
            }


            }
            catch (Exception error)
            {
                // CustomException is not written to the log file, while every other exception is.
                if (error.GetType() != typeof(LS.Exceptions.CustomException))
                    ErrorLogging.LogToFile(error, "");
                // Values already written before the failure stay in their ref parameters; only
                // type is forced to Error.
                type = HoverType.Error;
            }
        }
    }
}
