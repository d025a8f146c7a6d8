/*
 * Builds the data a ticket's notes view shows for one page of notes. It reads the ticket id and
 * page number from the current request and checks that the signed-in agent may see the ticket. It
 * then loads that page of notes and enriches each row in one loop: it attaches a de-duplicated
 * attachment table, rewrites inline cid image sources into attachment download links, turns .ics
 * attachments into HTML calendar cards and adds a last-edited line. Results come back through the
 * ref parameters, and the access check can also change the session's open tab dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Globalization;

namespace LS.WS
{
    /// <summary>
    /// Holds only static loading logic; an instance carries no state.
    /// </summary>
    public class TicketNotes
    {
        public TicketNotes()
        {
        }

        /// <summary>
        /// ticketdata receives one row of ticket, team, agent and setup fields, and notes receives
        /// the page of notes with the extra columns files, edited, appendage, dtype and calendar.
        /// subtype is written only when the agent reaches the ticket through a subscription, and
        /// maxnotesperpage is only read. int.Parse throws if tid or p is missing or is not an
        /// integer.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable notes, ref DataTable ticketdata, ref int subtype, ref int maxnotesperpage)
        {
            HttpContext context = HttpContext.Current;
            int id = int.Parse(context.Request["tid"]);
            int page = int.Parse(context.Request["p"]);

            //get info about the current ticket
            ticketdata = DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.fromuserid, htblticket.agentid, htblsetup.showagentnotes, htblticketteam.teamid, htblagents.userid AS agentuserid, htbltickettypes.timeworked, htblticket.ispersonal FROM htblticket
                                             INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid LEFT OUTER JOIN htblagents ON htblagents.agentid = htblticket.agentid INNER JOIN
                                             htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid CROSS JOIN htblsetup
                                             WHERE htblticket.ticketid = @p1", DB.NewDBParameter("@p1", id));

            //if the agent does not have access to this ticket, redirect.
            if (User.Current().IsAgent() && ticketdata.Rows[0]["agentid"].ToString() != User.Current().AgentID.ToString() && ticketdata.Rows[0]["fromuserid"].ToString() != User.Current().UserID.ToString() && !User.Current().IsInRole(Enums.Permission.AccessAllTickets))
            {
                // Team membership and subscription are checked only when the ticket has a team; a
                // null teamid turns into an empty string through ToString.
                if (ticketdata.Rows[0]["teamid"].ToString() != "")
                {
                    DataTable teamaccess = DB.ExecuteDataset("SELECT agentid FROM htblagentteam WHERE agentid = @p1 AND teamid = @p2",
                                            DB.NewDBParameter("@p1", User.Current().AgentID), DB.NewDBParameter("@p2", ticketdata.Rows[0]["teamid"].ToString()));
                    if (teamaccess.Rows.Count == 0)
                    {
                        DataTable subscriberdata = DB.ExecuteDataset("SELECT subscriberid, [type] FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2", DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", User.Current().AgentID));
                        if (subscriberdata.Rows.Count == 0)
                        {
                            // Drops this ticket id from the session's open tab dictionary before
                            // leaving. Redirect(string) ends the response, so nothing below runs
                            // for this request.
                            var opentabs = ((Dictionary<int, string>)context.Session["opentabs"]);
                            opentabs.Remove(int.Parse(context.Request["tid"]));
                            context.Session["opentabs"] = opentabs;
                            context.Response.Redirect("Tickets.aspx");
                        }
                        else
                        {
                            // Only the type from the first subscriber row is used.
                            subtype = int.Parse(subscriberdata.Rows[0]["type"].ToString());
                        }
                    }
                }
            }
            //get data about cc users
            DataTable ccTable = DB.ExecuteDataset(@"SELECT DISTINCT htblusers.userid, htblusers.email, htblusers.img, htblusers.name, htblusers.username, htblusers.userdomain, 
                                        htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.fax, htblusers.company
                                        FROM htblticketuserrelation INNER JOIN htblusers ON htblticketuserrelation.userid = htblusers.userid
                                        WHERE (htblticketuserrelation.type = 1) AND htblusers.userid <> @uid AND ticketid = @p1",
                    DB.NewDBParameter("@p1", id), DB.NewDBParameter("@uid", ticketdata.Rows[0]["fromuserid"]));

            // The user's sort preference is spliced into ORDER BY as a fixed keyword, so notes
            // come oldest first when SortAscending is true. The two numbers passed after the notes
            // query come from the page: page 3 with maxnotesperpage 20 gives 40 and 20.
            string orderbydate = User.Current().SortAscending ? "ASC" : "DESC";
            //get all notes that arent hidden
            notes = DB.ExecuteDataset(@"SELECT htblnotes.ticketid, htblnotes.noteid, htblnotes.userid, htblnotes.note, htblnotes.date, htblnotes.notetype, htblusers.email, htblusers.img, 0 AS status, htblnotes.timeworked,
                                    htblusers.name, htblusers.upn, htblusers.username, htblusers.userdomain, COALESCE(htblusers.name,COALESCE(htblusers.email, htblusers.userdomain +'\\'+ htblusers.username)) as Displayname, htblagents.agentid,
                                    htblnotes.timeworkeddate, htblusers_2.name AS timeworkedname
                                    FROM htblnotes INNER JOIN htblusers ON htblnotes.userid = htblusers.userid 
                                    LEFT OUTER JOIN htblagents ON htblnotes.userid = htblagents.userid LEFT OUTER JOIN 
                                    htblusers AS htblusers_2 ON htblusers_2.userid = htblnotes.timeworkeduserid
                                    WHERE (htblnotes.ticketid  = @tid) AND htblnotes.notetype <> 3 ORDER BY htblnotes.date " + orderbydate, (page - 1) * maxnotesperpage,
                                maxnotesperpage, true, DB.NewDBParameter("@tid", id));

            // Collapses the history rows of the listed type ids into one status per note, keeping
            // the highest. A note with history statuses 1 and 3 maps to 3. Field<int> needs both
            // columns to hold non-null integers.
            var noteisedited = DB.ExecuteDataset(@"SELECT DISTINCT noteid, status FROM htblhistory WHERE ticketid = @p1 AND noteid IS NOT NULL AND typeid IN (11, 12, 13, 30,31,50)", DB.NewDBParameter("@p1", id))
                            .AsEnumerable().GroupBy(row => row.Field<int>(0)).ToDictionary(g => g.Key, g => g.Max(row => row.Field<int>(1)));

            // Overwrites the constant 0 status from the notes query, but only for notes that
            // appear in the dictionary.
            foreach (DataRow r in notes.Rows)
            {
                if (noteisedited.ContainsKey(int.Parse(r["noteid"].ToString())))
                    r["status"] = noteisedited[int.Parse(r["noteid"].ToString())];
            }

            // These columns are added after the query, so each row starts with them null and the
            // loop fills them. calendar stays null for notes without attachments.
            notes.Columns.Add("files", typeof(DataTable));
            notes.Columns.Add("edited", typeof(bool));
            notes.Columns.Add("appendage", typeof(string));
            notes.Columns.Add("dtype", typeof(string));
            notes.Columns.Add("calendar", typeof(string));

            //loop through all notes to get a count of attachements, # of edits for each.
            for (int i = 0; i < notes.Rows.Count; ++i)
            {
                // Each note starts with dtype 1; the check at the end of the loop may change it to
                // -2.
                notes.Rows[i]["dtype"] = "1";
                DataTable files = DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblfiles.bithash, htblattachements.mediatype, htblattachements.attachmentid FROM htblnotes
                                                INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid
                                                WHERE (htblnotes.ticketid = @tid) AND htblnotes.noteid = @nid", DB.NewDBParameter("@tid", id),
                                                DB.NewDBParameter("@nid", notes.Rows[i]["noteid"]));
                if (files.Rows.Count > 0)
                {
                    // Keeps the first row for each bithash, so the same file attached twice shows
                    // once. The row-count guard is needed because CopyToDataTable throws on an
                    // empty sequence.
                    files = files.AsEnumerable().GroupBy(r => r.Field<string>("bithash")).Select(g => g.First()).CopyToDataTable();
                }
                foreach (DataRow f in files.Rows)
                {
                    // A filename with no dot gets an extension that General.GetDefaultExtension
                    // derives from the attachment's media type.
                    if (f["filename"].ToString().IndexOf('.') == -1)
                        f["filename"] = f["filename"] + "." + General.GetDefaultExtension(f["mediatype"].ToString());
                }
                notes.Rows[i]["files"] = files;

                string note = "";
                // Inline link rewriting and calendar rendering run only when the note has
                // attachments; otherwise the note text is used unchanged.
                if (files.Rows.Count > 0)
                {
                    string content = notes.Rows[i]["note"].ToString();
                    string tempnote = "";
                    int offset = 0;
                    int index;
                    string fileUID = "";

                    //replace inline links
                    while ((index = content.Substring(offset, content.Length - offset).IndexOf(@"src=""cid:")) > -1)
                    {
                        // index was found in the remaining substring, so adding offset makes it a
                        // position in the whole content.
                        index = index + offset;

                        // index + 9 skips the nine characters of src="cid: to the start of the
                        // content id, and secondindex is its closing quote. For a src="cid:x1" b,
                        // index is 2, the id starts at 11 and secondindex is 13.
                        int secondindex = content.Substring(index + 9).IndexOf('"') + index + 9;
                        fileUID = "";
                        // If no attachment matches the content id, Rows[0] throws and the
                        // exception is swallowed. The link is still written, with an empty
                        // fileuid.
                        try
                        {
                            fileUID = DB.ExecuteDataset(@"select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2",
                                    DB.NewDBParameter("@p1", content.Substring(index + 9, secondindex - index - 9)),
                                    DB.NewDBParameter("@p2", notes.Rows[i]["noteid"])).Rows[0][0].ToString();
                        }
                        catch { }

                        // Copies text from offset up to and including src=" (index + 5), then adds
                        // the download URL and a closing quote, dropping the cid value. In the
                        // example above this appends a src=" followed by the URL.
                        tempnote += content.Substring(offset, (index + 5) - offset) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + fileUID + "&nid=" + notes.Rows[i]["noteid"].ToString() + "\"";

                        // Resumes after the old closing quote, 14 in the example, so the next
                        // search cannot find the same source again.
                        offset = secondindex + 1;
                    }

                    // Appends the tail after the last rewritten source, or the whole note when no
                    // cid source was found.
                    tempnote += content.Substring(offset, (content.Length - offset));

                    string cal = "";
                    foreach (DataRow f in files.Rows)
                    {
                        string[] ext = f["filename"].ToString().Split('.');
                        // Only a final extension of exactly lowercase ics matches.
                        if (ext[ext.Length - 1] == "ics")
                        {
                            var ics = HelpdeskActions.GetICalendarData(int.Parse(f["fileid"].ToString()));
                            if (!ics.Error)
                            {
                                foreach (var ev in ics.AddedRows)
                                {
                                    // ev[0] is parsed with the user's own DateTimeFormat, so it
                                    // must already be in that format; otherwise ParseExact throws.
                                    DateTime date = DateTime.ParseExact(ev[0], User.Current().DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                                    string month = Tr.Do(CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(date.Month), Tr.TranslationEncoding.Html);
                                    string weekday = Tr.Do(CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(date.DayOfWeek), Tr.TranslationEncoding.Html);
                                    // Builds one card per event. A date block shows month, day and
                                    // weekday beside a table of ev[2] as the heading, ev[0] under
                                    // When, optional ev[1] under End, ev[4] under Where and ev[3]
                                    // under Description. Event text is HTML-encoded, and labels
                                    // are translated with HTML encoding.
                                    cal += "<table class=\"icalendartable\"><tbody><tr><td style=\"background-color: #eee;\" valign=\"top\"><table class=\"icalendartabledisplay\" cellpadding=\"3\"><tbody><tr><td><b>" + month + "</b></td></tr>" +
                                            "<tr><td style=\"font-size: 20px; border-bottom: solid 1px #eee;\"><b>" + date.Day.ToString() + "</b></td></tr><tr><td><b>" + weekday + "</b></td></tr></tbody></table></td>";
                                    cal += "<td><table style=\"border-left: solid 1px #C1D4FF; padding: 5px;\"><tr><td><b style=\"font-size: 16px;\">" + HttpUtility.HtmlEncode(ev[2]) + "</b></td></tr>";
                                    cal += "<tr><td><table><tbody><tr><td valign=\"top\"><b>" + Tr.Do("When", Tr.TranslationEncoding.Html) + ":</b> </td><td valign=\"top\">" + HttpUtility.HtmlEncode(ev[0]) + "</td></tr>";
                                    // The End row is left out when the start and end strings are
                                    // identical.
                                    if (ev[0] != ev[1])
                                        cal += "<tr><td valign=\"top\"><b>" + Tr.Do("End", Tr.TranslationEncoding.Html) + ":</b> </td><td valign=\"top\">" + HttpUtility.HtmlEncode(ev[1]) + "</td></tr>";
                                    cal += "<tr><td valign=\"top\"><b>" + Tr.Do("Where", Tr.TranslationEncoding.Html) + ":</b> </td><td valign=\"top\">" + HttpUtility.HtmlEncode(ev[4]) + "</td></tr>";
                                    cal += "<tr><td valign=\"top\"><b>" + Tr.Do("Description", Tr.TranslationEncoding.Html) + ":</b> </td><td valign=\"top\">" + HttpUtility.HtmlEncode(ev[3]) + "</td></tr></tbody></table></td></tr></tbody></table></td></tr></tbody></table><br/>";

                                }
                            }
                        }
                    }
                    notes.Rows[i]["calendar"] = cal;

                    note = tempnote;
                }
                else
                {
                    note = notes.Rows[i]["note"].ToString();
                }

                //get if the note has been edited, and by who...
                DataTable edited = DB.ExecuteDataset(@"SELECT TOP 1 htblusers.name, htblhistory.date
                                                                    FROM htblusers INNER JOIN htblhistory ON htblhistory.userid = htblusers.userid 
                                                                    WHERE htblhistory.typeid = 22 AND htblhistory.noteid = @p1 
                                                                    ORDER BY htblhistory.date desc", DB.NewDBParameter("@p1", notes.Rows[i]["noteid"]));
                string el = "";
                // Only the most recent history row with typeid 22 for the note is read, and its
                // name and date make up the appendage line.
                if (edited.Rows.Count > 0)
                {
                    notes.Rows[i]["edited"] = true;
                    string name = HttpUtility.HtmlEncode(edited.Rows[0]["name"].ToString());
                    // The date column is cast directly, so it must hold a non-null DateTime.
                    DateTime date = (DateTime)edited.Rows[0]["date"];
                    el = "<div style=\"margin-top: 10px; margin-bottom: 0px;\"><b>" + Tr.Do("Last Edit By:", Tr.TranslationEncoding.Html) + " </b>" + name + " " + Tr.Do("on", Tr.TranslationEncoding.Html) + " " +
                        date.ToString(User.Current().DateTimeFormat) + "</div>";
                }
                else
                {
                    notes.Rows[i]["edited"] = false;
                }

                // Filtering runs after the link rewriting, so the rewritten sources also pass
                // through FilterMailNote.
                notes.Rows[i]["note"] = HelpdeskActions.FilterMailNote(note, false);

                notes.Rows[i]["appendage"] = el;

                //check if the note is a deleted agent reply
                if (notes.Rows[i]["notetype"].ToString() == "1" && notes.Rows[i]["userid"].ToString() != ticketdata.Rows[0]["fromuserid"].ToString() && notes.Rows[i]["agentid"].ToString() == "")
                {
                    // A notetype 1 note is marked when its author is not the ticket's requester,
                    // has no agents row (agentid is empty), and is not one of the ticket's CC
                    // users. ccTable already excludes the requester.
                    bool isdeleted = true;

                    foreach (DataRow row in ccTable.Rows)
                    {
                        if (row["userid"].ToString() == notes.Rows[i]["userid"].ToString())
                        {
                            isdeleted = false;
                            break;
                        }
                    }

                    if (isdeleted)
                    {
                        notes.Rows[i]["dtype"] = "-2";
                    }
                }
            }
        }
    }
}
