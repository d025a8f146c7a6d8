/*
 * Answers one poll from an open ticket page and writes a JsPollTicket object as JSON. It reads the
 * ticket id and the last note and schedule ids the page already holds, then checks access; without
 * access it sends only a redirect flag. With access, it records in application-wide maps, keyed by
 * ticket and then user, who is editing the ticket or writing a note, and reports the other users
 * found there. It then sends only what is new: notes and attachments above lastnoteid, schedules
 * above lastscheduleid, and older notes edited within the last 15 seconds. Each poll also resends
 * ticket header data, SLA, flag, subscribers, custom fields and client details.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Request parameters tid, lastnoteid and lastscheduleid are required: int.Parse throws if
        /// any is missing or not numeric. The JSON is written only if the method gets to its last
        /// line, so an exception anywhere in between ends the poll with no JSON.
        /// </summary>
        private static void PollTicket()
        {
            // Collects every value sent back. Fields that are never set keep whatever defaults
            // JsPollTicket gives them.
            Exclude.JsPollTicket js = new Exclude.JsPollTicket();
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int tid = int.Parse(context.Request["tid"]);
            int lastnoteid = int.Parse(context.Request["lastnoteid"]);
            int lastscheduleid = int.Parse(context.Request["lastscheduleid"]);
            // addingnote defaults to "0" when absent, so a client that does not send it is treated
            // as not composing a note.
            int addingNote = int.Parse(context.Request["addingnote"] ?? "0");
            // isinternal is read only when addingnote is also present. bool.Parse accepts only
            // "true" or "false" (any letter case) and throws on anything else.
            bool isAddingInternalNote = context.Request["addingnote"] != null && context.Request["isinternal"] != null ? bool.Parse(context.Request["isinternal"]) : false;

            // With no access, the whole else branch is skipped and the response carries only
            // Redirect plus defaults.
            if (!Controllers.TicketController.HasTicketAccess(tid))
            {
                // The page is expected to leave the ticket when it sees this flag. No tracking
                // maps or database reads happen on this path.
                js.Redirect = true;
            }
            else
            {
                // editmode is parsed only here, so it is required only for users who have access.
                // A value of 1 means the caller is editing the ticket.
                int userEditMode = int.Parse(context.Request["editmode"]);
                js.EditRestriction = 0;
                // The editwarning value in the first row of the cached "hdsetup" table picks the
                // reaction to concurrent edits: 1 means no warning, and 2 or 3 set a restriction
                // level below.
                int editWarningStartLimit =  int.Parse(((DataTable)context.Application["hdsetup"]).Rows[0]["editwarning"].ToString());
                bool isEdited = false;

                context.Application.Lock();
                // Created on first use: an outer map from ticket id to an inner map from user id
                // to that user's latest name and time stamp.
                if (context.Application["edittickets"] == null)
                    context.Application["edittickets"] = new Dictionary<int, Dictionary<int, UserStamp>>();
                // Adds an empty inner map for this ticket so the indexed reads below do not fail
                // with a missing key.
                if (!((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["edittickets"]).ContainsKey(tid))
                    ((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["edittickets"]).Add(tid, new Dictionary<int, UserStamp>());

                // Any exception while scanning is swallowed. The editor list and isEdited keep
                // what was gathered before the failure.
                try
                {
                    foreach (KeyValuePair<int, UserStamp> pair in ((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["edittickets"])[tid])
                    {
                        int userEditUserId = pair.Key;

                        // The current user's own stamp is skipped, so users never see themselves
                        // as a concurrent editor.
                        if (userEditUserId.ToString() != User.Current().UserID.ToString())
                        {
                            // A stamp counts only if it is newer than 30 seconds. Users who stop
                            // polling in edit mode drop out of the warning after that time, even
                            // though their entry stays in the map.
                            if (pair.Value.time > DateTime.Now.AddSeconds(-30))
                            {
                                isEdited = true;
                                // Builds a comma-separated name list. This assumes EditingUsers
                                // starts as an empty string.
                                if (js.EditingUsers != "")
                                { js.EditingUsers += ", "; }
                                js.EditingUsers += pair.Value.name;
                            }
                        }
                    }
                }
                catch
                {
                }

                // Editors refresh their own stamp on every poll, which keeps them visible to
                // others. This runs after the scan, and the scan skips the caller anyway, so the
                // order does not change the caller's own result.
                if (userEditMode == 1)
                {
                    if (((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["edittickets"])[tid].ContainsKey(int.Parse(User.Current().UserID.ToString())))
                        ((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["edittickets"])[tid][int.Parse(User.Current().UserID.ToString())] = new UserStamp(User.Current().Displayname, DateTime.Now);
                    else
                        ((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["edittickets"])[tid].Add(int.Parse(User.Current().UserID.ToString()), new UserStamp(User.Current().Displayname, DateTime.Now));
                }
                context.Application.UnLock();
                // editwarning 2 sets restriction 1 and editwarning 3 sets restriction 2. Values 1
                // and any other value leave the restriction at 0. Nothing changes unless at least
                // one other user's edit stamp is fresh.
                if (editWarningStartLimit != 1 && isEdited)
                {
                    if (editWarningStartLimit == 2)
                    {
                        js.EditRestriction = 1;
                    }
                    if (editWarningStartLimit == 3)
                    {
                        js.EditRestriction = 2;
                    }
                }

                // Composing a note refreshes this user's entry in the shared "addingnotes" map,
                // including whether the note is internal. This needs both the map and this
                // ticket's inner map to exist already; otherwise the indexer throws and the catch
                // drops the update.
                if (addingNote == 1)
                {
                    try
                    {
                        ((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["addingnotes"])[tid][int.Parse(User.Current().UserID.ToString())] = new UserStamp(User.Current().Displayname, DateTime.Now, isAddingInternalNote);
                    }
                    catch { }
                }
                else
                {
                    // When not composing, this user's entry is removed. A missing map or ticket
                    // entry is ignored by the catch.
                    try
                    {
                        ((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["addingnotes"])[tid].Remove(int.Parse(User.Current().UserID.ToString()));
                    }
                    catch { }
                }
                js.AddingNotes = 0;
                // Keys gathered here are removed after the loop, because removing entries from a
                // Dictionary while a foreach enumerates it throws InvalidOperationException.
                List<int> oldexpressions = new List<int>();

                // Edit rights decide whether other users' internal notes in progress are shown.
                // Later they also decide which note types' attachments are listed.
                bool hasEditRights = Controllers.TicketController.HasEditRights(tid);
                try
                {
                    foreach (KeyValuePair<int, UserStamp> pair in ((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["addingnotes"])[tid])
                    {
                        int userAddNoteUserId = pair.Key;

                        if (userAddNoteUserId.ToString() != User.Current().UserID.ToString())
                        {
                            // An entry counts only if it is under 10 seconds old and is either not
                            // internal or the viewer has edit rights. An entry that fails either
                            // test, including a fresh internal one hidden from this viewer, is
                            // queued for removal.
                            if (pair.Value.time > DateTime.Now.AddSeconds(-10) && (pair.Value.isinternal && hasEditRights || !pair.Value.isinternal))
                            {
                                js.AddingNotes++;
                                if (js.NoteUsers != "") { js.NoteUsers += ", "; }
                                js.NoteUsers += pair.Value.name;
                            }
                            else
                            {
                                oldexpressions.Add(pair.Key);
                            }
                        }
                    }
                }
                catch
                {
                }

                // Runs outside the try. This is safe only because oldexpressions stays empty when
                // the map or ticket entry is missing, since the scan then threw before adding
                // anything.
                foreach (int i in oldexpressions)
                {
                    ((Dictionary<int, Dictionary<int, UserStamp>>)context.Application["addingnotes"])[tid].Remove(i);
                }

                // Loads the ticket's core row; later code reads Rows[0] without checking it.
                // slatime is the time left until the initial-response deadline when resolvecalc is
                // 0, and until the resolve deadline otherwise. fld is the number of days until the
                // flag date, and flagcolor grades it: blue when the flag date is unset, red under
                // 3 days, orange under 8, yellow under 31, otherwise purple.
                DataTable dstable = DB.ExecuteDataset("SELECT  htblticket.ticketid, htblticket.ticketstateid, htblticket.sourceid, htblticket.priority, htblticket.fromuserid, htblticket.tickettypeid, \n                                                        htblticket.date, htblagents.userid AS agentuserid, htblticket.ispersonal, htblticket.updated, htblticket.subject, htblusers.userdomain AS fromuserdomain, htblusers.username AS fromusername,\n                                                        htblticket.agentid, htblusers.department, htblusers.company, GETDATE() AS datenow, CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial - GETDATE() \n                                                        ELSE htblticket.slaresolved - GETDATE() END AS slatime, htblticket.resolvecalc AS slatype, htblticket.slaname, CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN '' ELSE DATEDIFF(day,GETDATE(),htblticket.flaggeddate) END AS fld, htblticket.flagged,\n                                                        CASE WHEN htblticket.flaggeddate = '1900-01-01 00:00:00.000' THEN 'blue' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 3 THEN 'red' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 8 THEN 'orange' WHEN DATEDIFF(day,GETDATE(),htblticket.flaggeddate) < 31 THEN 'yellow' ELSE 'purple' END AS flagcolor\n                                                        FROM htblticket LEFT JOIN htblusers ON htblusers.userid = htblticket.fromuserid LEFT JOIN htblagents ON htblagents.agentid = htblticket.agentid\n                                                        WHERE (htblticket.ticketid = @p1)", true, DB.NewDBParameter("@p1", tid));

                // An empty agentid means no assigned agent, and AgentImg is then left unset.
                if (dstable.Rows[0]["agentid"].ToString() != "")
                {
                    int agentid = int.Parse(dstable.Rows[0]["agentid"].ToString());
                    var agent = Controllers.AgentController.GetClonedCachedAgents().Where(z => z.Value.AgentID == agentid).FirstOrDefault().Value ?? null;
                    Dictionary<string, WebUser> RunningSessions = (Dictionary<string, WebUser>)context.Application["runningSessions"];
                    // Picks the icon: user.png when the agent id is not in the agent cache,
                    // agent_disabled.png when the agent is inactive, agent.png when any running
                    // web session belongs to that agent, and inactive_agent.png otherwise.
                    js.AgentImg = agent == null ? "user.png" : agent.Active ? RunningSessions.Values.Any(z => z.AgentID == agent.AgentID) ? "agent.png" : "inactive_agent.png" : "agent_disabled.png";
                }

                // The CC option is offered to non-agents, and to agents without the AlterClient
                // permission, but only when the ticket's type allows adding CC users.
                if (!User.Current().IsInRole(Enums.Permission.AlterClient) || !User.Current().IsAgent())
                {
                    if (Controllers.TicketTypeController.GetClonedCachedTicketTypes()[int.Parse(dstable.Rows[0]["tickettypeid"].ToString())].Addccusers == true)
                    { js.AddCCClient = true; }
                }

                // The subject and description are sent only when htbloldticketdata has rows for
                // this ticket. The description comes from the ticket's notetype 3 note, and
                // dtable.Rows[0] assumes such a note exists.
                if (DB.ExecuteDataset("SELECT oldid FROM htbloldticketdata WHERE ticketid = @p1", true, DB.NewDBParameter("@p1", tid)).Rows.Count > 0)
                {
                    DataTable dtable = DB.ExecuteDataset("SELECT note, noteid FROM htblnotes WHERE notetype = 3 AND ticketid = @p1", true, DB.NewDBParameter("@p1", tid));

                    js.Subject = HttpUtility.HtmlEncode(dstable.Rows[0]["subject"].ToString());
                    string note = dtable.Rows[0]["note"].ToString();
                    string newnote = "";

                    // The loop rewrites each inline image source of the form src="cid:X" into an
                    // attachment download URL. Example: in <img src="cid:ab">, pos is 5, the
                    // content id starts at pos+9=14, and the closing quote gives end=16, so the id
                    // is "ab". The output keeps the first pos+5 characters (through src="),
                    // appends the URL and a quote, and restarts scanning at end+1.
                    int st = 0;
                    int pos;
                    string uid;
                    int end;

                    while ((pos = note.Substring(st, note.Length - st).IndexOf("src=\"cid:")) > -1)
                    {
                        uid = "";
                        pos += st;
                        // The offset 9 is the length of src="cid:, so the content id starts right
                        // after the matched text.
                        end = note.Substring(pos + 9).IndexOf('"') + pos + 9;

                        try
                        {
                            // Looks up the stored file uid for this content id on this note. If no
                            // row matches, the failure is swallowed and the URL is built with an
                            // empty fileuid.
                            uid = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", true, DB.NewDBParameter("@p1", note.Substring(pos + 9, end - pos - 9)), DB.NewDBParameter("@p2", dtable.Rows[0]["noteid"])).Rows[0][0].ToString();
                        }
                        catch
                        {
                        }

                        newnote += note.Substring(st, pos + 5 - st) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + dtable.Rows[0]["noteid"] + "\"";

                        // Moving st past the closing quote makes every pass of the loop move
                        // forward, so each cid reference is handled once.
                        st = end + 1;
                    }

                    // Appends the text after the last rewritten reference, or the whole note when
                    // there was none.
                    newnote += note.Substring(st, note.Length - st);
                    js.Description = FilterMailNote(newnote, true);

                    //Render calendar events

                    DataTable calendartable = DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblfiles.bithash, htblattachements.mediatype FROM htblnotes
                                                    INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid
                                                    WHERE (htblnotes.ticketid = @tid) AND htblnotes.noteid = @nid AND htblattachements.filename LIKE '%.ics'", true, DB.NewDBParameter("@tid", tid), DB.NewDBParameter("@nid", dtable.Rows[0]["noteid"]));
                    // CopyToDataTable throws when its source has no rows, so deduplication runs
                    // only on a non-empty table.
                    if (calendartable.Rows.Count != 0)
                    {
                        // Keeps one row per bithash, so the same .ics content attached more than
                        // once is rendered once.
                        calendartable = calendartable.AsEnumerable().GroupBy(r => r.Field<String>("bithash")).Select(g => g.First()).CopyToDataTable();
                    }

                    string calendarHtml = "";
                    foreach (DataRow dr in calendartable.Rows)
                    {
                        // Attachments whose calendar data GetICalendarData reports as an error are
                        // skipped silently.
                        Exclude.JsReturnObject ical = GetICalendarData(int.Parse(dr["fileid"].ToString()));
                        if (!ical.Error)
                        {
                            foreach (string[] row in ical.AddedRows)
                            {
                                // row[0] must match the user's DateTimeFormat exactly, or
                                // ParseExact throws. The parsed date feeds only the month, day
                                // number and weekday shown in the date badge.
                                DateTime parsedSt = DateTime.ParseExact(row[0], User.Current().DateTimeFormat, global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.AdjustToUniversal);
                                string month = Translator.Do(global::System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(parsedSt.Month), Translator.TranslationEncoding.Html);
                                string day = Translator.Do(global::System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(parsedSt.DayOfWeek), Translator.TranslationEncoding.Html);

                                calendarHtml += @"<table class=""icalendartable""><tbody><tr><td style=""background-color: #eee;"" valign=""top""><table class=""icalendartabledisplay"" cellpadding=""3""><tbody><tr><td><b>"
                                    + month
                                    + @"</b></td></tr><tr><td style=""font-size: 20px; border-bottom: solid 1px #eee;""><b>"
                                    + parsedSt.Day
                                    + @"</b></td></tr><tr><td><b>"
                                    + day
                                    + @"</b></td></tr></tbody></table></td>";

                                // From the fields used here, row[2] is the event title, row[0] its
                                // start, row[1] its end, row[3] its description and row[4] its
                                // location. Each is HTML-encoded before it goes into the markup.
                                calendarHtml += @"<td><table style=""border-left: solid 1px #C1D4FF; padding: 5px;""><tr><td><b style=""font-size: 16px;"">" + HttpUtility.HtmlEncode(row[2]) + "</b></td></tr>";
                                calendarHtml += @"<tr><td><table><tbody><tr><td valign=""top""><b>" + Translator.Do("When", Translator.TranslationEncoding.Html) + @":</b> </td><td valign=""top"">" + HttpUtility.HtmlEncode(row[0]) + "</td></tr>";
                                // The End line appears only when its text differs from the start
                                // text.
                                if (row[0] != row[1])
                                {
                                    calendarHtml += @"<tr><td valign=""top""><b>" + Translator.Do("End", Translator.TranslationEncoding.Html) + @":</b> </td><td valign=""top"">" + HttpUtility.HtmlEncode(row[1]) + "</td></tr>";
                                }
                                calendarHtml += @"<tr><td valign=""top""><b>" + Translator.Do("Where", Translator.TranslationEncoding.Html) + @":</b> </td><td valign=""top"">" + HttpUtility.HtmlEncode(row[4]) + @"</td></tr>";
                                calendarHtml += @"<tr><td valign=""top""><b>" + Translator.Do("Description", Translator.TranslationEncoding.Html) + @":</b> </td><td valign=""top"">" + HttpUtility.HtmlEncode(row[3]) + @"</td></tr></tbody></table></td></tr></tbody></table></td></tr></tbody></table><br/>";
                            }
                        }
                    }
                    // The rendered calendar cards go before the filtered description text.
                    js.Description = calendarHtml + js.Description;
                }

                // Reads from the ticket type cache happen while holding that cache's lock object.
                // The Enter(ref lockTaken) pattern makes sure Exit runs only when the lock was
                // actually taken.
                object lockEngine = Controllers.CacheController.GetFromCache(Enums.CacheItem.TicketTypes_lock);
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(lockEngine, ref lockTaken);
                    // TimeWorked becomes 1 when the ticket's type tracks time worked, and 0
                    // otherwise.
                    js.TimeWorked = Controllers.TicketTypeController.GetClonedCachedTicketTypes()[int.Parse(dstable.Rows[0]["tickettypeid"].ToString())].TimeWorked ? 1 : 0;
                }
                finally { if (lockTaken) System.Threading.Monitor.Exit(lockEngine); }

                if (js.TimeWorked == 1)
                {
                    // Only notes with a non-empty timeworked value are read. The inner join to
                    // htblusers also drops notes whose timeworkeduserid matches no user.
                    DataTable dsnotestime = DB.ExecuteDataset(@"SELECT noteid, timeworked, timeworkeddate, htblusers.name FROM htblnotes INNER JOIN htblusers ON htblusers.userid = htblnotes.timeworkeduserid
                                                            WHERE ticketid = @p1 AND timeworked IS NOT NULL AND timeworked <> ''", true, DB.NewDBParameter("@p1", tid));

                    double totalMin = 0;
                    foreach (DataRow dr in dsnotestime.Rows)
                    {
                        // int.Parse throws on a non-integer value. The arithmetic below treats the
                        // value as minutes.
                        double wt = int.Parse(dr["timeworked"].ToString());
                        // Example: 1565 minutes gives days = floor(1565/1440) = 1, hours =
                        // floor(1565/60) - 24 = 26 - 24 = 2, and minutes = 1565 - 120 - 1440 = 5.
                        int days = (int)Math.Floor(wt / 60 / 24);
                        int hours = (int)Math.Floor(wt / 60) - (days * 24);
                        int minutes = (int)(wt - (hours * 60) - (days * 24 * 60));
                        totalMin += wt;
                        string worked = "<b>&nbsp;" + Translator.Do("Worked on", Translator.TranslationEncoding.Html) + ":&nbsp;</b><span>";
                        // Zero parts are left out, so 60 minutes shows only "1 hours".
                        if (days != 0)
                        {
                            worked += days + "&nbsp;" + Translator.Do("days", Translator.TranslationEncoding.Html) + "&nbsp;";
                        }
                        if (hours != 0)
                        {
                            worked += hours + "&nbsp;" + Translator.Do("hours", Translator.TranslationEncoding.Html) + "&nbsp;";
                        }
                        if (minutes != 0)
                        {
                            worked += minutes + "&nbsp;" + Translator.Do("minutes", Translator.TranslationEncoding.Html) + "&nbsp;";
                        }
                        worked += "</span><span style=\"color: #888;\">(" + dr["name"] + "&nbsp;-&nbsp;" + ((DateTime)dr["timeworkeddate"]).ToString(User.Current().DateTimeFormat) + ")</span>";

                        // Each entry has the form "noteid|html", which the page splits to attach
                        // the text to the matching note.
                        js.NotesTimeWorked.Add(dr["noteid"] + "|" + worked);
                    }
                    // When the total is 0, the summary is sent as an empty string instead of a
                    // duration.
                    if (totalMin == 0)
                    {
                        js.TimeWorkedOn = "";
                    }
                    else
                    {
                        // Splits the ticket's total minutes the same way as each note's value, so
                        // 3000 minutes gives 2 days, 2 hours and 0 minutes, shown as "2 days 2
                        // hours".
                        int days = (int)Math.Floor(totalMin / 60 / 24);
                        int hours = (int)Math.Floor(totalMin / 60) - (days * 24);
                        int minutes = (int)(totalMin - (hours * 60) - (days * 24 * 60));
                        js.TimeWorkedOn = (days == 0 ? "" : days + "&nbsp;" + Translator.Do("days", Translator.TranslationEncoding.Html) + "&nbsp;")
                            + (hours == 0 ? "" : hours + "&nbsp;" + Translator.Do("hours", Translator.TranslationEncoding.Html) + "&nbsp;")
                            + (minutes == 0 ? "" : minutes + "&nbsp;" + Translator.Do("minutes", Translator.TranslationEncoding.Html) + "&nbsp;");
                    }

                }

                // Reads CC users (relation type 1). The ticket's requester is left out, and later
                // steps rely on that.
                DataTable dscclist = DB.ExecuteDataset(@"SELECT DISTINCT htblusers.name, htblusers.username, htblusers.userdomain, htblusers.email, htblusers.userid, htblusers.address,
                                                        htblusers.company, htblusers.telephone, htblusers.mobile, htblusers.department FROM htblticketuserrelation 
                                                        JOIN htblusers ON htblticketuserrelation.userid = htblusers.userid
                                                        WHERE (htblticketuserrelation.type = 1) AND (htblticketuserrelation.ticketid = @p1) AND htblusers.userid <> @userid", true, DB.NewDBParameter("@p1", tid), DB.NewDBParameter("@userid", dstable.Rows[0]["fromuserid"]));
                foreach (DataRow dr in dscclist.Rows)
                {
                    // Every text field is HTML-encoded except the user id. The last element is the
                    // image version string used for the user's picture.
                    js.CCusers.Add(new string[] { dr["userid"].ToString(), HttpUtility.HtmlEncode(dr["name"].ToString()), HttpUtility.HtmlEncode(dr["username"].ToString()), HttpUtility.HtmlEncode(dr["userdomain"].ToString()), HttpUtility.HtmlEncode(dr["email"].ToString()), HttpUtility.HtmlEncode(dr["address"].ToString()), HttpUtility.HtmlEncode(dr["company"].ToString()), HttpUtility.HtmlEncode(dr["department"].ToString()), HttpUtility.HtmlEncode(dr["telephone"].ToString()), HttpUtility.HtmlEncode(dr["mobile"].ToString()), GetUserImageVersion(dr["userid"].ToString(), dr["userdomain"].ToString(), dr["username"].ToString()) });
                }

                js.Ispersonal = ((bool)dstable.Rows[0]["ispersonal"]) ? 1 : 0;
                
                bool showagentnotes;
                // TryParse leaves showagentnotes false when the setting is not a valid boolean.
                bool.TryParse(((DataTable)context.Application["hdsetup"]).Rows[0]["showagentnotes"].ToString(), out showagentnotes);
                
                // The assigned agent always sees agent notes, whatever the setting says.
                if (User.Current().IsAgent() && dstable.Rows[0]["agentid"].ToString() != "" && User.Current().AgentID.ToString() == dstable.Rows[0]["agentid"].ToString())
                {
                    showagentnotes = true;
                }

                // Only non-agents are affected: when the setting is off, notetype 2 notes are
                // removed from the note query below.
                string sqlshowall = showagentnotes || User.Current().IsAgent() ? "" : "AND htblnotes.notetype <> 2 ";

                // Returns notes newer than lastnoteid, oldest first. A notetype 2 note passes for
                // an agent who is on a team linked to the ticket type, is the assigned agent, is
                // subscribed, or is on the ticket's team, or when @showall is true (agent with
                // AccessAllTickets). For non-agents, @CurrentAgentID matches none of these, so
                // sqlshowall decides.
                DataTable dtnotes = DB.ExecuteDataset(@"SELECT htblnotes.ticketid, htblnotes.noteid, htblnotes.userid, htblnotes.note, htblnotes.date, htblagents.agentid,
                                                htblnotes.notetype, htblusers.email, htblusers.img, htblusers.name, htblusers.upn, htblusers.username, htblusers.userdomain,
                                                COALESCE(htblusers.name,COALESCE(htblusers.email, htblusers.userdomain +'\\'+ htblusers.username)) as Displayname, htblusers.description
                                                FROM htblnotes 
                                                JOIN htblusers ON htblnotes.userid = htblusers.userid 
                                                JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid 
                                                LEFT JOIN htblagents ON htblnotes.userid = htblagents.userid
                                                LEFT JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
                                                WHERE htblnotes.ticketid  = @tid AND htblnotes.noteid > @lastnoteid 
                                                AND (htblnotes.notetype <> 2 OR htblnotes.notetype IS NULL or htblticket.tickettypeid in (select distinct htbltickettypeteams.tickettypeid from htblagentteam JOIN htbltickettypeteams ON htbltickettypeteams.teamid = htblagentteam.teamid WHERE htblagentteam.agentid = @CurrentAgentID)
                                                or htblticket.agentid = @CurrentAgentID 
                                                or htblticket.ticketid in (select ticketid from htblticketsubscribers where agentid=@CurrentAgentID)
                                                or htblticketteam.teamid in (select teamid from htblagentteam where agentid=@CurrentAgentID)
                                                or @showall = 1) " + sqlshowall + " ORDER BY htblnotes.date ASC", true, DB.NewDBParameter("@tid", tid), DB.NewDBParameter("@CurrentAgentID", User.Current().AgentID), DB.NewDBParameter("@lastnoteid", lastnoteid), DB.NewDBParameter("@showall", User.Current().IsAgent() && User.Current().IsInRole(Enums.Permission.AccessAllTickets)));

                // Adds extra columns so each note row can carry the values computed in the loop
                // until it is copied into Lastnotes.
                dtnotes.Columns.Add("mayedit");
                dtnotes.Columns.Add("dtype", typeof(string));
                dtnotes.Columns.Add("calendar", typeof(string));
                foreach (DataRow dr in dtnotes.Rows)
                {
                    // Every note returned by this poll is tagged with type "1".
                    dr["dtype"] = "1";

                    string newnote = "";
                    string note = dr["note"].ToString();

                    int st = 0;
                    int pos;
                    string uid;
                    int end;

                    // The same cid-to-download-URL rewrite as for the description, using this
                    // note's id for the lookup and the nid parameter.
                    while ((pos = note.Substring(st, note.Length - st).IndexOf("src=\"cid:")) > -1)
                    {
                        uid = "";
                        pos += st;
                        end = note.Substring(pos + 9).IndexOf('"') + pos + 9;

                        try
                        {
                            uid = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", true, DB.NewDBParameter("@p1", note.Substring(pos + 9, end - pos - 9)), DB.NewDBParameter("@p2", dr["noteid"])).Rows[0][0].ToString();
                        }
                        catch
                        {
                        }

                        newnote += note.Substring(st, pos + 5 - st) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + dr["noteid"] + "\"";

                        st = end + 1;
                    }

                    newnote += note.Substring(st, note.Length - st);

                    // Takes the newest history entry of type 22 for this note and shows its user
                    // and date as "Last Edit By".
                    DataTable lastedithtml = DB.ExecuteDataset(@"SELECT TOP 1 htblusers.name, htblhistory.date FROM htblusers INNER JOIN htblhistory ON htblhistory.userid = htblusers.userid 
                                                                WHERE htblhistory.typeid = 22 AND htblhistory.noteid = @p1 ORDER BY htblhistory.date desc", true, DB.NewDBParameter("@p1", dr["noteid"]));

                    string editHtml = "";
                    if (lastedithtml.Rows.Count > 0)
                    {
                        string lastEditUser = System.Web.HttpUtility.HtmlEncode((string)lastedithtml.Rows[0]["name"]);
                        DateTime lastEditDate = (DateTime)lastedithtml.Rows[0]["date"];
                        editHtml = "<div style=\"margin-top: 10px; margin-bottom: 0px;\"><b>" + Translator.Do("Last Edit By:", Translator.TranslationEncoding.Html) + " </b>" + lastEditUser + " " + Translator.Do("on", Translator.TranslationEncoding.Html) + " " + lastEditDate.ToString(User.Current().DateTimeFormat) + "</div>";
                    }
                    dr["note"] = FilterMailNote(newnote, false);
                    // The filtered note is trimmed before the edit footer is appended, so trailing
                    // whitespace does not push the footer away.
                    dr["note"] = dr["note"].ToString().Trim() + editHtml;

                    // A note is editable by its author. Agents may also edit client notes with
                    // EditClientNotes, other agents' notes with EditOtherAgentsNotes, and notes
                    // whose author is their own agent record.
                    if ((User.Current().IsAgent() && dr["agentid"].ToString() == "" && User.Current().IsInRole(Enums.Permission.EditClientNotes)) ||
                        (User.Current().IsAgent() && dr["agentid"].ToString() != "" && User.Current().IsInRole(Enums.Permission.EditOtherAgentsNotes)) ||
                        (User.Current().IsAgent() && dr["agentid"].ToString() == User.Current().AgentID.ToString()) ||
                        (dr["userid"].ToString() == User.Current().UserID.ToString()))
                    { dr["mayedit"] = "1"; }
                    else
                    { dr["mayedit"] = "0"; }

                    // Renders this note's .ics attachments the same way as the description's. The
                    // result goes into the calendar column, not into the note text.
                    DataTable calendartable = DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblfiles.bithash, htblattachements.mediatype FROM htblnotes
                                                    INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid
                                                    WHERE (htblnotes.ticketid = @tid) AND htblnotes.noteid = @nid AND htblattachements.filename LIKE '%.ics'", true, DB.NewDBParameter("@tid", tid), DB.NewDBParameter("@nid", dr["noteid"]));
                    if (calendartable.Rows.Count != 0)
                    {
                        calendartable = calendartable.AsEnumerable().GroupBy(r => r.Field<String>("bithash")).Select(g => g.First()).CopyToDataTable();
                    }

                    string calendarHtml = "";
                    foreach (DataRow ddr in calendartable.Rows)
                    {
                        Exclude.JsReturnObject ical = GetICalendarData(int.Parse(ddr["fileid"].ToString()));
                        if (!ical.Error)
                        {
                            foreach (string[] row in ical.AddedRows)
                            {
                                DateTime parsedSt = DateTime.ParseExact(row[0], User.Current().DateTimeFormat, global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.AdjustToUniversal);
                                string month = Translator.Do(global::System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(parsedSt.Month), Translator.TranslationEncoding.Html);
                                string day = Translator.Do(global::System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(parsedSt.DayOfWeek), Translator.TranslationEncoding.Html);

                                calendarHtml += @"<table class=""icalendartable""><tbody><tr><td style=""background-color: #eee;"" valign=""top""><table class=""icalendartabledisplay"" cellpadding=""3""><tbody><tr><td><b>"
                                    + month
                                    + @"</b></td></tr><tr><td style=""font-size: 20px; border-bottom: solid 1px #eee;""><b>"
                                    + parsedSt.Day
                                    + @"</b></td></tr><tr><td><b>"
                                    + day
                                    + @"</b></td></tr></tbody></table></td>";

                                calendarHtml += @"<td><table style=""border-left: solid 1px #C1D4FF; padding: 5px;""><tr><td><b style=""font-size: 16px;"">" + HttpUtility.HtmlEncode(row[2]) + "</b></td></tr>";
                                calendarHtml += @"<tr><td><table><tbody><tr><td valign=""top""><b>" + Translator.Do("When", Translator.TranslationEncoding.Html) + @":</b> </td><td valign=""top"">" + HttpUtility.HtmlEncode(row[0]) + "</td></tr>";
                                if (row[0] != row[1])
                                {
                                    calendarHtml += @"<tr><td valign=""top""><b>" + Translator.Do("End", Translator.TranslationEncoding.Html) + @":</b> </td><td valign=""top"">" + HttpUtility.HtmlEncode(row[1]) + "</td></tr>";
                                }
                                calendarHtml += @"<tr><td valign=""top""><b>" + Translator.Do("Where", Translator.TranslationEncoding.Html) + @":</b> </td><td valign=""top"">" + HttpUtility.HtmlEncode(row[4]) + @"</td></tr>";
                                calendarHtml += @"<tr><td valign=""top""><b>" + Translator.Do("Description", Translator.TranslationEncoding.Html) + @":</b> </td><td valign=""top"">" + HttpUtility.HtmlEncode(row[3]) + @"</td></tr></tbody></table></td></tr></tbody></table></td></tr></tbody></table><br/>";
                            }
                        }
                    }

                    // Kept apart here, then placed before the note text when Lastnotes is built.
                    dr["calendar"] = calendarHtml;
                }

                // New, non-deleted attachments, newest first. Files listed in
                // htblfooterattachements are left out. Without edit rights, only notes of type 1
                // or 3 and the user's own notes qualify.
                DataTable dtfiles = DB.ExecuteDataset(@"SELECT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblattachements.attachmentid, htblattachements.deleted, 
                                                htblfiles.bithash, htblnotes.noteid, htblattachements.mediatype FROM htblnotes 
                                                INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid
                                                WHERE (htblnotes.ticketid = @tid) AND htblnotes.noteid > @lastnoteid AND htblfiles.fileid NOT IN (SELECT fileid FROM htblfooterattachements) 
                                                AND htblattachements.deleted = 0 " + (hasEditRights ? "" :
                    "AND (htblnotes.notetype = 1 OR htblnotes.notetype = 3 OR htblnotes.userid = @userid) ")
                    + "ORDER BY htblnotes.date DESC", true, DB.NewDBParameter("@tid", tid), DB.NewDBParameter("@lastnoteid", lastnoteid), DB.NewDBParameter("@userid", User.Current().UserID));

                foreach (DataRow dr in dtfiles.Rows)
                {
                    // A filename with no dot gets an extension derived from its media type, so the
                    // icon and download name have a type.
                    if (dr["filename"].ToString().IndexOf('.') == -1)
                        dr["filename"] = dr["filename"] + "." + General.GetDefaultExtension(dr["mediatype"].ToString());
                }

                DataTable dstableschedule = DB.ExecuteDataset(@"SELECT htblusers.name,htblusers.username, htblusers.userdomain,htblschedule.createdby, htblagents.userid, htblschedule.description, htblschedule.title, 
                                                htblschedule.date, htblschedule.scheduleid, htblschedulerepeat.ends, htblschedulerepeat.occurrences, htblschedulerepeat.enddate AS enddate2, 
                                                htblschedule.allday, htblschedulerepeat.repeatid, htblschedulerepeat.amount, htblschedulerepeat.repeattype, htblschedulerepeat.weekdays, 
                                                htblschedulerepeat.dayofmonth, htblschedulerepeat.day, htblschedule.enddate FROM htblschedule 
                                                LEFT OUTER JOIN htblagents on htblagents.agentid=htblschedule.createdby
                                                LEFT OUTER JOIN htblusers on htblagents.userid=htblusers.userid
                                                LEFT OUTER JOIN htblschedulerepeat ON htblschedulerepeat.scheduleid = htblschedule.scheduleid
                                                WHERE     (ticketid = @tid) AND htblschedule.scheduleid > @lastscheduleid AND htblschedule.deleted <> 1", true, DB.NewDBParameter("@tid", tid), DB.NewDBParameter("@lastscheduleid", lastscheduleid));
                // Walks backwards so deleting rows does not shift the indexes still to be visited.
                // AcceptChanges then drops the rows marked deleted, since reading fields of a
                // deleted row throws.
                for (int i = dstableschedule.Rows.Count - 1; i >= 0; i--)
                {
                    DataRow dr = dstableschedule.Rows[i];
                    if (!Controllers.EventController.IsEventVisible((int)dr["scheduleid"]))
                    { dr.Delete(); }
                }
                dstableschedule.AcceptChanges();

                foreach (DataRow n in dtnotes.Rows)
                {
                    // Element 2 is the calendar HTML followed by the note HTML. The date uses the
                    // user's date format plus 24-hour time. The last element is a 32-pixel
                    // thumbnail of the author.
                    js.Lastnotes.Add(new string[] { n["noteid"].ToString(), n["notetype"].ToString(), n["calendar"].ToString() + n["note"], ((DateTime)n["date"]).ToString(User.Current().DateFormat + " HH:mm"), n["userid"].ToString(), n["email"].ToString(), HttpUtility.HtmlEncode(n["userdomain"].ToString()), HttpUtility.HtmlEncode(n["username"].ToString()), HttpUtility.HtmlEncode(n["Displayname"].ToString()), HttpUtility.HtmlEncode(n["name"].ToString()), n["img"].ToString(), n["mayedit"].ToString(), n["dtype"].ToString(), General.GetThumbnail(1, 32, (int)n["userid"], n["userdomain"].ToString(), n["username"].ToString(), "", false) });
                }

                foreach (DataRow p in dtfiles.Rows)
                {
                    if (!Convert.ToBoolean(p["deleted"]))
                        js.Lastfiles.Add(new string[] { p["uid"].ToString(), HttpUtility.HtmlEncode(Strings.Shorten(p["filename"].ToString(), 50, 4)), General.GetIcon(p["filename"].ToString()), p["fileid"].ToString(), p["noteid"].ToString(), p["bithash"].ToString(), p["attachmentid"].ToString(), p["fileid"].ToString() });
                }
                foreach (DataRow s in dstableschedule.Rows)
                {
                    // Details come from the cached event, not from the query's columns. The query
                    // only decides which schedule ids are new and visible.
                    LS.Models.Event tevent = Controllers.EventController.GetCachedEvent((int)s["scheduleid"]);
                    // The repeat summary is sent only for repeating events, and is empty
                    // otherwise.
                    js.Lastschedules.Add(new string[] { tevent.EventID.ToString(), tevent.Title, tevent.Start.ToString(User.Current().ShortDateTimeFormat), tevent.End.ToString(User.Current().ShortDateTimeFormat), tevent.Description, tevent.Creator.Client.Name, Controllers.EventController.IsEventEditable(tevent).ToString(), tevent.IsRepeating.ToString(), tevent.EndType.ToString(), tevent.Occurences.ToString(), tevent.IsRepeating ? tevent.GetRepeatSummary() : "" });
                }

                js.LastUpdate = (DateTime)dstable.Rows[0]["updated"];

                // Covers the whole ticket, not just notes above lastnoteid, so the page can remove
                // attachments it already shows that were deleted since.
                DataTable dtdeletedatts = DB.ExecuteDataset("Select attachmentid from htblattachements where deleted = 1 and noteid in (SELECT noteid from htblnotes where ticketid = @ticketid)", true, DB.NewDBParameter("@ticketid", tid));
                foreach (DataRow attDr in dtdeletedatts.Rows)
                {
                    js.DeletedAttachments.Add(new string[] { attDr["attachmentid"].ToString() });
                }

                // Keeps the highest status other than 1 found in the ticket's history. When there
                // is none, status 1 is sent.
                DataTable dtstatus = DB.ExecuteDataset("SELECT status FROM htblhistory WHERE status <> 1 AND ticketid = @p1 ORDER BY status DESC", true, DB.NewDBParameter("@p1", tid));
                if (dtstatus.Rows.Count == 0)
                    js.Status = 1;
                else
                    js.Status = int.Parse(dtstatus.Rows[0]["status"].ToString());

                // A second ticket read that gets the assigned agent's user name and the team.
                // Rows[0] assumes the ticket exists.
                DataRow ticketRow = DB.ExecuteDataset(@"SELECT htblusers.username, htblusers.userdomain, htblusers.name name, htblticket.ticketstateid, htblticket.tickettypeid, htblticketteam.teamid, htblticket.priority
                                            FROM htblticket LEFT OUTER JOIN htblagents ON htblticket.agentid = htblagents.agentid LEFT OUTER JOIN htblusers ON htblagents.userid = htblusers.userid 
                                            LEFT OUTER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @p1", true, DB.NewDBParameter("@p1", tid)).Rows[0];

                string tickettype = "";
                string ticketicon = "";

                // Each cache lookup below holds its own cache's lock and releases it in finally,
                // only when Enter actually took it.
                lockEngine = Controllers.CacheController.GetFromCache(Enums.CacheItem.TicketTypes_lock);
                lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(lockEngine, ref lockTaken);
                    tickettype = Controllers.CacheController.GetItemFromCache(Enums.CacheItem.TicketType, Enums.TranslationAttribute.Name, ticketRow["tickettypeid"].ToString());
                    ticketicon = Controllers.CacheController.GetItemFromCache(Enums.CacheItem.TicketType, Enums.TranslationAttribute.Icon, ticketRow["tickettypeid"].ToString());
                }
                finally { if (lockTaken) System.Threading.Monitor.Exit(lockEngine); }

                string team = "";
                string teamcolor = "";

                object lockEngine2 = Controllers.CacheController.GetFromCache(Enums.CacheItem.Teams_lock);
                bool lockTaken2 = false;
                try
                {
                    System.Threading.Monitor.Enter(lockEngine2, ref lockTaken2);
                    team = Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Team, Enums.TranslationAttribute.Name, ticketRow["teamid"].ToString());
                    teamcolor = Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Team, Enums.TranslationAttribute.Color, ticketRow["teamid"].ToString());
                }
                finally { if (lockTaken2) System.Threading.Monitor.Exit(lockEngine2); }


                string priorityname = "";
                string prioritycolor = "";

                object lockEngine3 = Controllers.CacheController.GetFromCache(Enums.CacheItem.Priorities_lock);
                bool lockTaken3 = false;
                try
                {
                    System.Threading.Monitor.Enter(lockEngine3, ref lockTaken3);
                    prioritycolor = Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Priority, Enums.TranslationAttribute.Color, ticketRow["priority"].ToString());
                    priorityname = Controllers.CacheController.GetItemFromCache(Enums.CacheItem.Priority, Enums.TranslationAttribute.Name, ticketRow["priority"].ToString());
                }
                finally { if (lockTaken3) System.Threading.Monitor.Exit(lockEngine3); }


                string ticketstate = "";

                object lockEngine4 = Controllers.CacheController.GetFromCache(Enums.CacheItem.TicketStates_lock);
                bool lockTaken4 = false;
                try
                {
                    System.Threading.Monitor.Enter(lockEngine4, ref lockTaken4);
                    ticketstate = Controllers.CacheController.GetItemFromCache(Enums.CacheItem.TicketState, Enums.TranslationAttribute.Name, ticketRow["ticketstateid"].ToString());
                }
                finally { if (lockTaken4) System.Threading.Monitor.Exit(lockEngine4); }

                // Order matters to the page: agent name, username, domain, state name, state
                // style, state id, type name, type icon, team name, team color, priority color and
                // priority name.
                js.TicketData = new string[] { HttpUtility.HtmlEncode(ticketRow["name"].ToString()), HttpUtility.HtmlEncode(ticketRow["username"].ToString()), HttpUtility.HtmlEncode(ticketRow["userdomain"].ToString()), HttpUtility.HtmlEncode(ticketstate), GetStateStyle(ticketRow["ticketstateid"].ToString()), ticketRow["ticketstateid"].ToString(), HttpUtility.HtmlEncode(tickettype), ticketicon, HttpUtility.HtmlEncode(team), teamcolor, HttpUtility.HtmlEncode(prioritycolor), HttpUtility.HtmlEncode(priorityname) };


                // Notes the page already holds (id up to lastnoteid) whose edit history (type 22)
                // is under 15 seconds old. The join gives one row per matching history entry, so
                // one note can appear several times.
                DataTable dsnotes = DB.ExecuteDataset(@"SELECT htblnotes.noteid, htblnotes.note, htblnotes.userid FROM htblnotes INNER JOIN htblhistory ON htblhistory.noteid = htblnotes.noteid 
                                                        WHERE htblnotes.ticketid = @p1 AND htblhistory.typeid = 22 AND htblnotes.noteid <= @lastnoteid AND htblhistory.date > DATEADD(second, -15, GETDATE())", true, DB.NewDBParameter("@lastnoteid", lastnoteid), DB.NewDBParameter("@p1", tid));

                List<string> editNoteIds = new List<string>();
                foreach (DataRow n in dsnotes.Rows)
                {
                    // editNoteIds makes sure a note with several recent edit entries is rebuilt
                    // and sent only once.
                    if (editNoteIds.IndexOf(n["noteid"].ToString()) == -1)
                    {
                        string newnote = "";
                        string note = n["note"].ToString();

                        int st = 0;
                        int pos;
                        string uid;
                        int end;

                        while ((pos = note.Substring(st, note.Length - st).IndexOf("src=\"cid:")) > -1)
                        {
                            uid = "";
                            pos += st;
                            end = note.Substring(pos + 9).IndexOf('"') + pos + 9;

                            try
                            {
                                uid = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", true, DB.NewDBParameter("@p1", note.Substring(pos + 9, end - pos - 9)), DB.NewDBParameter("@p2", n["noteid"])).Rows[0][0].ToString();
                            }
                            catch
                            {
                            }

                            newnote += note.Substring(st, pos + 5 - st) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + n["noteid"] + "\"";

                            st = end + 1;
                        }

                        newnote += note.Substring(st, note.Length - st);

                        DataTable lasteditdt = DB.ExecuteDataset(@"SELECT TOP 1 htblusers.name, htblhistory.date
                                                                FROM htblusers INNER JOIN htblhistory ON htblhistory.userid = htblusers.userid  
                                                                WHERE htblhistory.typeid = 22 AND htblhistory.noteid = @p1 
                                                                ORDER BY htblhistory.date desc", true, DB.NewDBParameter("@p1", n["noteid"]));

                        string lastedithtml = "";
                        if (lasteditdt.Rows.Count > 0)
                        {
                            string lastEditUser = HttpUtility.HtmlEncode((string)lasteditdt.Rows[0]["name"]);
                            DateTime lastEditDate = (DateTime)lasteditdt.Rows[0]["date"];

                            lastedithtml = "<div style=\"margin-top: 10px; margin-bottom: 0px;\"><b>" + Translator.Do("Last Edit By:", Translator.TranslationEncoding.Html) + " </b>" + lastEditUser + " " + Translator.Do("on", Translator.TranslationEncoding.Html) + " " + lastEditDate.ToString(User.Current().DateTimeFormat) + "</div>";
                        }

                        n["note"] = FilterMailNote(newnote, false) + lastedithtml;

                        // The third element is "1" when the caller wrote the note, or is an agent
                        // with EditClientNotes, and "0" otherwise.
                        js.EditedNotes.Add(new string[] { n["noteid"].ToString(), n["note"].ToString(), ((n["userid"].ToString() == User.Current().UserID.ToString()) || (User.Current().IsAgent() && User.Current().IsInRole(Enums.Permission.EditClientNotes))) ? "1" : "0" });
                        editNoteIds.Add(n["noteid"].ToString());
                    }
                }

                // Uses the single newest history entry of any kind for the "last updated" line.
                DataTable dsstatus = DB.ExecuteDataset("SELECT TOP 1 htblhistory.status, htblusers.name, htblhistory.date, htblusers.userdomain, htblusers.username FROM htblusers \n                                                        INNER JOIN htblhistory ON htblusers.userid = htblhistory.userid INNER JOIN htblticket ON htblhistory.ticketid = htblticket.ticketid \n                                                        WHERE htblticket.ticketid = @p1 ORDER BY htblhistory.date DESC", true, DB.NewDBParameter("@p1", tid));

                if (dsstatus.Rows.Count > 0)
                {
                    // The icon file is images/s followed by the status value. The tooltip reads
                    // "resolved" only when the status is 1, and "not resolved" otherwise.
                    js.UpdateText = "<img alt=\"\" title=\"" + (dsstatus.Rows[0]["status"].ToString() == "1" ? Strings.UCaseFirst(Translator.Do("resolved", Translator.TranslationEncoding.Html)) : Strings.UCaseFirst(Translator.Do("not resolved", Translator.TranslationEncoding.Html))) + "\" src=\"" + General.PathPrefix() + "images/s" + dsstatus.Rows[0]["status"] + ".png\"/>&nbsp;" + Translator.Do("last updated on", Translator.TranslationEncoding.Html) + " " + DateTime.Parse(dsstatus.Rows[0]["date"].ToString()).ToString(User.Current().DateFormat + " HH:mm") + " " + Translator.Do("by", Translator.TranslationEncoding.Html) + " ";
                    // The name becomes a link to the user page only for viewers with
                    // AccessAssetManagement, when the entry has a domain and username, and when
                    // that pair is not ".." with "Unauthenticated". Otherwise the name is shown in
                    // bold.
                    if (User.Current().IsInRole(Enums.Permission.AccessAssetManagement) && dsstatus.Rows[0]["userdomain"].ToString() != "" && dsstatus.Rows[0]["username"].ToString() != "")
                    {
                        if (!(dsstatus.Rows[0]["userdomain"].ToString() == ".." && dsstatus.Rows[0]["username"].ToString() == "Unauthenticated"))
                        {
                            js.UpdateText += "<a class=\"popup\" rel=\"u||" + HttpUtility.HtmlEncode(dsstatus.Rows[0]["userdomain"].ToString()) + "||" + HttpUtility.HtmlEncode(dsstatus.Rows[0]["username"].ToString()) + "\" href=\"" + General.PathPrefix() + "user.aspx?username=" + HttpUtility.UrlEncode(dsstatus.Rows[0]["username"].ToString()) + "&userdomain=" + HttpUtility.UrlEncode(dsstatus.Rows[0]["userdomain"].ToString()) + "\">" + HttpUtility.HtmlEncode(dsstatus.Rows[0]["name"]) + "</a>";
                        }
                        else
                        {
                            js.UpdateText += "<b>" + HttpUtility.HtmlEncode(dsstatus.Rows[0]["name"]) + "</b>";
                        }
                    }
                    else
                    {
                        js.UpdateText += "<b>" + HttpUtility.HtmlEncode(dsstatus.Rows[0]["name"]) + "</b>";
                    }
                }

                // An empty slatime means the ticket has no SLA deadline, and SLA is left unset.
                if (dstable.Rows[0]["slatime"].ToString() != "")
                {
                    // A ticket whose state is not 1 shows a live countdown. State 1 shows the
                    // final SLA text from GetSLAFinal, based on the ticket's updated time.
                    if (ticketRow["ticketstateid"].ToString() != "1")
                    {
                        // SQL returns the deadline minus now as a date counted from 1900-01-01, so
                        // subtracting that base gives the remaining TimeSpan. Example: 1900-01-01
                        // 00:20 gives +20 minutes, and 1899-12-31 22:00 gives -2 hours.
                        TimeSpan sla = (DateTime)dstable.Rows[0]["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000");
                        // TimeSpan parts are negative for a negative span, so they are multiplied
                        // by sign to display their size. A leading "- " marks an overdue deadline.
                        int sign = sla.Ticks < 0 ? -1 : 1;
                        // Red when under 31 minutes remain (0 days, 0 hours, under 31 minutes) or
                        // when overdue. Example: +20 minutes is red, and +1 hour 5 minutes is
                        // black.
                        string color = sla.Days * sign == 0 && sla.Hours * sign == 0 && sla.Minutes * sign < 31 || sign == -1 ? "#ff0000" : "#000000";
                        js.SLA = "<span title=\"" + (!bool.Parse(dstable.Rows[0]["slatype"].ToString()) ? Translator.Do("Initial response time", Translator.TranslationEncoding.Html) : Translator.Do("Resolve time", Translator.TranslationEncoding.Html)) + "\" style=\"color: " + color + ";\"><img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "images/" + (!bool.Parse(dstable.Rows[0]["slatype"].ToString()) ? "clock_green" : "alarm-clock-select-remain") + ".png\"/><b style=\"margin-right: 2px;\">" + (sign < 0 ? "- " : "") + sla.Days * sign + "d " + sla.Hours * sign + "h " + sla.Minutes * sign + "m</b><b style=\"font-weight: normal; font-size: 10px;\">(" + dstable.Rows[0]["slaname"] + ")</b></span>";
                    }
                    else
                    {
                        js.SLA = GetSLAFinal(tid, (DateTime)dstable.Rows[0]["updated"]);
                    }
                }


                // This is creation time minus now. Custom TimeSpan format strings print no sign,
                // so a ticket opened 2 days, 3 hours and 5 minutes ago shows as "2d 3h 5m".
                TimeSpan age = (DateTime)dstable.Rows[0]["date"] - DateTime.Now;
                js.Age = age.ToString(@"d\d\ h\h\ m\m");

                DataTable dtsubscribers = DB.ExecuteDataset(@"SELECT subscriberid, [type], htblusers.name,
                                                        htblusers.username, htblusers.userdomain, htblagents.userid FROM htblticketsubscribers INNER JOIN htblagents ON htblagents.agentid = htblticketsubscribers.agentid INNER JOIN 
                                                        htblusers ON htblusers.userid = htblagents.userid WHERE htblticketsubscribers.ticketid = @p1 ORDER BY name ASC", true, DB.NewDBParameter("@p1", tid));

                foreach (DataRow s in dtsubscribers.Rows)
                {
                    js.Subscribers.Add(new string[] { s["subscriberid"].ToString(), s["type"].ToString(), s["name"].ToString(), s["username"].ToString(), s["userdomain"].ToString(), s["userid"].ToString() });
                }

                // Sent only for flagged tickets, as "days|color". When fld comes back empty,
                // "0|blue" is sent instead.
                if (bool.Parse(dstable.Rows[0]["flagged"].ToString()))
                    js.Flag = dstable.Rows[0]["fld"].ToString() == "" ? "0|blue" : dstable.Rows[0]["fld"] + "|" + dstable.Rows[0]["flagcolor"];

                //Check for unsent notes

                DataTable dsunsentnotes = DB.ExecuteDataset("SELECT DISTINCT noteid FROM htblhistory WHERE ticketid = @p1 AND status = 2 AND noteid IS NOT NULL AND (typeid = 11 OR typeid = 30 OR typeid = 12)", true, DB.NewDBParameter("@p1", tid));

                // Note ids from history entries with status 2 and type 11, 12 or 30. DISTINCT
                // lists each note once.
                foreach (DataRow r in dsunsentnotes.Rows)
                {
                    js.Unsentnotes.Add(int.Parse(r["noteid"].ToString()));
                }

                //Custom Fields

                int tickettypeid = int.Parse(dstable.Rows[0]["tickettypeid"].ToString());
                // Adds the rendered custom fields for this ticket's type to the Customfields list.
                js.Customfields.Add(RenderTicketCustomFields(tid, tickettypeid, true));
                
                DataTable dsLastEditOldData = DB.ExecuteDataset(@"SELECT TOP 1  htblusers.name, htbloldticketdata.changed
                                                                    FROM htblusers INNER JOIN htbloldticketdata ON htbloldticketdata.userid = htblusers.userid 
                                                                    WHERE htbloldticketdata.ticketid = @p1 ORDER BY htbloldticketdata.changed desc", true, DB.NewDBParameter("@p1", tid));


                // The description's "Last Edit By" line uses the newest htbloldticketdata change.
                // It is sent separately from Description so the page can place it.
                if (dsLastEditOldData.Rows.Count > 0)
                {
                    string lastEditOldDataUser = HttpUtility.HtmlEncode((string)dsLastEditOldData.Rows[0]["name"]);
                    DateTime lastEditOldDataDate = (DateTime)dsLastEditOldData.Rows[0]["changed"];
                    js.DescriptionEdit = "<div style=\"margin-top: 10px; margin-bottom: 0px;\"><b>" + Translator.Do("Last Edit By:", Translator.TranslationEncoding.Html) + " </b>" + lastEditOldDataUser + " " + Translator.Do("on", Translator.TranslationEncoding.Html) + " " + lastEditOldDataDate.ToString(User.Current().DateTimeFormat) + "</div>";
                }

                DataTable externalNotes = DB.ExecuteDataset(@"SELECT htblnotes.noteid, htblnotes.userid, htblagents.agentid FROM htblnotes LEFT JOIN 
                                                            htblagents ON htblnotes.userid = htblagents.userid WHERE htblnotes.ticketid = @ticketid AND htblnotes.notetype = 1", new IDbDataParameter[] { DB.NewDBParameter("@ticketid", tid) });
                // A type 1 note counts as from outside when its author is not the requester, is
                // not an agent, and is not in the CC list loaded earlier.
                foreach (DataRow n in externalNotes.Rows)
                {
                    if (n["userid"].ToString() != dstable.Rows[0]["fromuserid"].ToString() && n["agentid"].ToString() == "")
                    {
                        bool external = true;
                        foreach (DataRow dr2 in dscclist.Rows)
                        {
                            if (dr2["userid"].ToString() == n["userid"].ToString())
                            {
                                external = false; break;
                            }
                        }
                        if (external)
                        {
                            js.OutsideNotes.Add(n["noteid"].ToString());
                        }
                    }
                }

                DataTable dsclient = new DataTable();

                // A non-agent gets their own ticket history only on a ticket they opened. For
                // other non-agents dsclient stays empty, so the counts below are 0.
                if (!User.Current().IsAgent() && dstable.Rows[0]["fromuserid"].ToString() == User.Current().UserID.ToString())
                {
                    dsclient = DB.ExecuteDataset(@"SELECT ticketid, subject, ticketstateid, date FROM htblticket WHERE fromuserid = @p1 AND spam <> 1 ORDER by date DESC", true, DB.NewDBParameter("@p1", dstable.Rows[0]["fromuserid"]), DB.NewDBParameter("@p2", context.Request["tid"]));
                }
                else if (User.Current().IsAgent())
                {
                    List<IDbDataParameter> parList = new List<IDbDataParameter>();

                    bool limitedAccess = !User.Current().IsInRole(Enums.Permission.AccessAllTickets);

                    string sqlLimit = "";
                    string userid = User.Current().UserID.ToString();
                    string agentid = User.Current().AgentID.ToString();
                    // startPar is passed by reference to GetTeamLimitation. Index 0 of the
                    // returned array holds the SQL fragment and index 1 the parameter list, and
                    // the other parameters are added to that list.
                    int startPar = 2;

                    object[] getTeamLimitationResult = GetTeamLimitation(ref startPar);
                    parList = (List<IDbDataParameter>)getTeamLimitationResult[1];
                    sqlLimit = getTeamLimitationResult[0].ToString();

                    parList.Add(DB.NewDBParameter("@agentid", agentid));
                    parList.Add(DB.NewDBParameter("@userid", userid));
                    parList.Add(DB.NewDBParameter("@p1", dstable.Rows[0]["fromuserid"]));

                    // Agents without AccessAllTickets get the team limitation appended. Rows are
                    // newest first, which the ClientData dates below rely on.
                    dsclient = DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.ticketstateid, htblticket.date FROM htblticket LEFT OUTER JOIN
                                                        htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.fromuserid = @p1 AND htblticket.spam <> 1 " +
                                                    (User.Current().IsAgent() ? (limitedAccess ? sqlLimit : "") : "AND htblticket.fromuserid = @userid") + " ORDER by date DESC", true, parList.ToArray());
                }

                // When the client is not in the cache, ClientData is not set.
                LS.Models.Client client = LS.Controllers.ClientController.GetCachedClient(int.Parse(dstable.Rows[0]["fromuserid"].ToString()));
                if (client != null)
                {
                    // After the encoded contact fields come the ticket count, the date of the last
                    // row (the oldest ticket), the date of row 0 (the newest) and a thumbnail.
                    // Both dates are empty when there are no rows.
                    js.ClientData = new string[] { dstable.Rows[0]["fromuserid"].ToString(), HttpUtility.HtmlEncode(client.Name ?? ""), HttpUtility.HtmlEncode(client.Username ?? ""), HttpUtility.HtmlEncode(client.Userdomain ?? ""), HttpUtility.HtmlEncode(client.Email ?? ""), HttpUtility.HtmlEncode(client.Address ?? ""), HttpUtility.HtmlEncode(client.Company ?? ""), HttpUtility.HtmlEncode(client.Department ?? ""), HttpUtility.HtmlEncode(client.Telephone ?? ""), HttpUtility.HtmlEncode(client.Mobile ?? ""), HttpUtility.HtmlEncode(client.Info ?? ""), dsclient.Rows.Count <= 0 ? "0" : dsclient.Rows.Count.ToString(), dsclient.Rows.Count <= 0 ? "" : ((DateTime)dsclient.Rows[dsclient.Rows.Count - 1]["date"]).ToString(User.Current().DateFormat + " HH:mm"), dsclient.Rows.Count <= 0 ? "" : ((DateTime)dsclient.Rows[0]["date"]).ToString(User.Current().DateFormat + " HH:mm"), General.GetThumbnail(1, 32, (int)dstable.Rows[0]["fromuserid"], client.Userdomain, client.Username, "", false) };
                }

                // COUNT returns an int in SQL Server, which is what the (int) cast expects.
                js.HistoryCount = (int)DB.ExecuteScalar("SELECT COUNT(histid) FROM htblhistory WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", tid));
            }

            // Runs on both paths, so a caller without access still gets a JSON reply carrying the
            // redirect flag.
            page.Response.Write(js.GetJson());
        }
    }
}
