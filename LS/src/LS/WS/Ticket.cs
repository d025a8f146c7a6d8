/*
 * Loads everything a ticket view page needs for the ticket whose id arrives in the "tid" request
 * value, and returns it through the many ref parameters rather than a return value. When the id
 * parses and the ticket row is found, the method runs a fixed sequence of database queries for
 * custom fields, schedules, users, attachments, notes, history and related tickets, rewrites note
 * HTML, and updates the session's tab lists and the user's viewed-ticket list. If the id parses
 * but no ticket row is found, it checks whether the ticket was deleted or merged and may redirect.
 * The custom-header flag is read on every path that does not redirect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Linq;
using System.Globalization;
using System.Threading;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// Holds only the static Load routine. The empty constructor leaves no instance state, so every
    /// result comes back through Load's ref parameters.
    /// </summary>
    public class Ticket
    {
        public Ticket()
        {
        }

        /// <summary>
        /// Fills the ref parameters from the current HttpContext, so it must run inside a request.
        /// The caller must pass non-null collections for events and any others it reads later,
        /// because events is appended to and not reassigned. Parameters that a branch does not
        /// reach keep whatever value the caller supplied.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable userdetails,
                                ref DataTable ticketdetails, ref DataTable customfields,
                                ref int independantCFCount, ref List<Event> events,
                                ref DataTable users, ref List<string[]> assets,
                                ref DataTable files, ref DataTable notes, ref int lastnoteid,
                                ref int lastfile, ref int lastschedule, ref int historycnt,
                                ref DataTable asset, ref DataTable ticketsFromUser,
                                ref bool spam, ref int sendstatus, ref string deadlineimg,
                                ref List<Client> ccusers,
                                ref bool interfacelinks, ref bool isleader,
                                ref DataTable subscribed, ref int subtype,
                                ref bool showPriority, ref DataTable agents,
                                ref bool requiredFields, ref bool rendercustomheader,
                                ref bool systemnotes, ref bool descriptionaltered,
                                ref string timeworkedon, ref bool hasEditRights,
                                ref string descriptionedit,
                                ref string agentimg, ref bool ticketDeleted, ref bool mayChangeState,
                                ref string editingUsers, ref int editRestriction)
        {
            // Session, Request and Application are read through short aliases; the session holds
            // per-user tab and open-ticket state, and the application holds shared setup tables
            // and the editing-presence dictionaries.
            HttpContext context = HttpContext.Current;

            var s = context.Session;
            var r = context.Request;
            var a = context.Application;

            // A "nonew" value names a tab to drop from the session's open tabs. A missing
            // dictionary or a non-numeric value throws inside the try and is ignored, and the
            // dictionary is then stored back.
            if (r["nonew"] != null)
            {
                Dictionary<int, string> tabs = (Dictionary<int, string>)s["opentabs"];
                try { tabs.Remove(int.Parse(r["nonew"])); }
                catch { }
                s["opentabs"] = tabs;
            }

            int tid = 0;

            // Everything that depends on the ticket sits inside this branch, so a missing or
            // non-numeric tid skips straight to the custom-header flag at the end.
            if (int.TryParse(r["tid"], out tid))
            {
                // TOP 1 returns a single combined row. It requires a description note of notetype
                // 3 and a history entry of type 13, 31 or 39, and the creator columns come from
                // that history entry's user. A ticket lacking any of these yields no row and takes
                // the else branch below as if it were gone.
                ticketdetails = DB.ExecuteDataset(@"SELECT TOP 1 htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.priority, htblticket.ticketstateid, htblticket.fromuserid, htblticket.agentid, htblticket.tickettypeid, htbltickettypes.ignoredefaultstate,
                                                htblticket.deadline, GETDATE() AS datenow, htblticket.sourceid, htblsource.icon AS sourceicon, htblticket.updated, htblnotes.note AS description, htblticket.flagged, htblusers.email AS fromemail, htblusers.img AS fromimg, 
                                                htblusers.name AS fromname, htblusers.upn AS fromupn, htblusers.username AS fromusername, htblticket.assetid, htblticket.spam, htblemailaccounts.displayname AS emailaccount, htblemailaccounts.address AS emailaddress,
                                                htblusers.userdomain AS fromuserdomain, htblteams.teamname, htblteams.color AS teamcolor, htblteams.img AS teamimg, htblusers_1.name AS agentname, htbltickettypes.notetype AS defnotetype,
                                                htblusers_1.img AS agentimg, htblusers_1.email agentemail, htblusers_1.upn AS agentupn, htblusers_1.username AS agentusername, htblticket.agentinitiated, htblticket.aliasemail,
                                                htblusers_1.userdomain AS agentuserdomain, htblpriorities.name AS priorityname, htblpriorities.color AS prioritycolor, htblticketstates.statename, htblnotes.noteid, htblusers_1.userid AS agentuserid,
                                                htblticketstates.color AS statecolor, htblticketstates.description AS statedescription, htbltickettypes.typename, htbltickettypes.icon AS tickettypeicon, htblteams.teamid, htblticket.extradata,
                                                htblhistory.userid AS creatoruserid, htblusers_creator.userdomain AS creatoruserdomain, htblusers_creator.username AS creatorusername, htblusers_creator.img AS creatorimg,
                                                htblusers_creator.name AS creatorname, htblticket.ispersonal, htblhistory_2.userid AS userid_hist, htblnotes.noteid, htbltickettypes.timeworked, htblticket.ipaddress, htblticket.slaname
                                                FROM htblagents RIGHT OUTER JOIN htblticket 
                                                JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid
                                                JOIN htblhistory ON htblhistory.ticketid = htblticket.ticketid
                                                LEFT JOIN htblticketteam ON htblticket.ticketid = htblticketteam.ticketid 
                                                LEFT JOIN htblteams ON htblticketteam.teamid = htblteams.teamid 
                                                LEFT JOIN htblusers ON htblusers.userid = htblticket.fromuserid ON htblagents.agentid = htblticket.agentid 
                                                LEFT JOIN htblusers AS htblusers_1 ON htblagents.userid = htblusers_1.userid 
                                                LEFT JOIN htblpriorities ON htblticket.priority = htblpriorities.priority 
                                                LEFT JOIN htblticketstates ON htblticket.ticketstateid = htblticketstates.ticketstateid 
                                                LEFT JOIN htbltickettypes ON htblticket.tickettypeid = htbltickettypes.tickettypeid 
                                                LEFT JOIN htblsource ON htblsource.sourceid = htblticket.sourceid 
                                                LEFT JOIN htblemailaccounts ON htblticket.accountid = htblemailaccounts.accountid
                                                LEFT JOIN htblusers AS htblusers_creator ON htblusers_creator.userid = htblhistory.userid
                                                JOIN htblhistory AS htblhistory_2 ON htblhistory_2.histid = htblticket.histid 
                                                WHERE (htblhistory.typeID = 13 OR htblhistory.typeid = 31 OR htblhistory.typeid = 39) AND htblticket.ticketid=@tid AND htblnotes.notetype = 3", true, DB.NewDBParameter("@tid", tid));

                if (ticketdetails.Rows.Count > 0)
                {
                    // The ticket type id is passed as the @typeid parameter of the independent
                    // custom field count.
                    int ttid = int.Parse(ticketdetails.Rows[0]["tickettypeid"].ToString());

                    // Any row in the old-ticket-data table means the description was changed after
                    // creation. The flag is only ever set to true here, so the caller's initial
                    // value stands otherwise.
                    if (DB.ExecuteDataset("SELECT oldid FROM htbloldticketdata WHERE ticketid = @p1", true, DB.NewDBParameter("@p1", tid)).Rows.Count > 0)
                    {
                        descriptionaltered = true;
                    }

                    // Asks HelpdeskActions whether this ticket still has required custom fields
                    // that are unfilled.
                    requiredFields = HelpdeskActions.HasOpenRequiredFields(tid, false);

                    // The spam column may be null or unparsable; either case counts as not spam.
                    try { spam = bool.Parse(ticketdetails.Rows[0]["spam"].ToString()); }
                    catch { spam = false; }

                    try
                    {
                        // Returns the filled, unlinked custom fields of the ticket's type in their
                        // configured order. Agent-only fields are included only when the current
                        // user is an agent, because @isAgent matches agentonly = 1 only then.
                        customfields = DB.ExecuteDataset(@"SELECT *
                            FROM htbltickettypecustomfield 
                            JOIN htblcustomfields ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
                            JOIN htblticket ON htblticket.tickettypeid = htbltickettypecustomfield.tickettypeid
                            LEFT JOIN htblticketcustomfield ON htblticketcustomfield.ticketid = htblticket.ticketid AND htblticketcustomfield.tickettypefieldid = htbltickettypecustomfield.tickettypecustomfieldid 
                            LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
                            LEFT JOIN htblcustomfieldvalues ON htblcustomfieldvalues.value = htblticketcustomfield.data AND htblcustomfieldvalues.fieldid = htblcustomfields.fieldid
                            WHERE (htbltickettypecustomfield.agentonly = 0 OR htbltickettypecustomfield.agentonly = @isAgent) 
                            AND htblticket.ticketid = @ticketid AND htbltickettypecustomfield.linked = 0
                            AND htblticketcustomfield.data != '' AND (htblticketcustomfield.data IS NOT NULL)
                            ORDER BY htbltickettypecustomfield.orderindex ASC", true,
                            DB.NewDBParameter("@ticketid", tid), DB.NewDBParameter("@isAgent", User.Current().IsAgent()));

                        // Counts filled custom field values on this ticket whose type-field id is
                        // not among the current ticket type's fields, for example values kept from
                        // an earlier ticket type.
                        independantCFCount = DB.ExecuteDataset(@"SELECT * FROM htblticketcustomfield                                     
                        JOIN htblcustomfields ON htblcustomfields.fieldid = htblticketcustomfield.fieldid 
                        WHERE htblticketcustomfield.tickettypefieldid NOT IN (
                        SELECT htbltickettypecustomfield.tickettypecustomfieldid
                            FROM htbltickettypecustomfield 
                            JOIN htblcustomfields ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
                            JOIN htblticket ON htblticket.tickettypeid = htbltickettypecustomfield.tickettypeid
                            LEFT JOIN htblticketcustomfield ON htblticketcustomfield.ticketid = htblticket.ticketid AND htblticketcustomfield.tickettypefieldid = htbltickettypecustomfield.tickettypecustomfieldid 
                            LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
                            LEFT JOIN htblcustomfieldvalues ON htblcustomfieldvalues.value = htblticketcustomfield.data AND htblcustomfieldvalues.fieldid = htblcustomfields.fieldid
                            WHERE htblticket.ticketid = @ticketid
                        )
                        AND htblticketcustomfield.ticketid = @ticketid AND htblticketcustomfield.data != '' AND (htblticketcustomfield.data IS NOT NULL)
                        ORDER BY htblcustomfields.name", true, new IDbDataParameter[] { DB.NewDBParameter("@ticketid", tid), 
                        DB.NewDBParameter("@typeid", ttid) }).Rows.Count;

                        // Replaces each row's name and label text with the translated text from
                        // the cache, keyed by the field id.
                        foreach (DataRow dr in customfields.Rows)
                        {
                            dr["name"] = CacheController.GetItemFromCache(CacheItem.HDCustomField, TranslationAttribute.Name, dr["fieldid"].ToString());
                            dr["labeltext"] = CacheController.GetItemFromCache(CacheItem.HDCustomField, TranslationAttribute.LabelText, dr["fieldid"].ToString());
                        }
                    }
                    catch { }

                    // Guarantees callers receive a table, even an empty one, when the queries
                    // above threw before assigning.
                    if (customfields == null)
                        customfields = new DataTable();

                    DataTable dt = DB.ExecuteDataset(@"SELECT COALESCE(name,userdomain +'\\'+ username) as agentname,htblschedule.createdby, htblschedule.description, htblschedule.title, htblschedule.date, 
                                                    htblschedule.allday, htblschedule.scheduleid, htblschedule.status, htblschedulerepeat.repeatid, htblschedulerepeat.ends, htblschedulerepeat.occurrences, 
                                                    htblschedulerepeat.enddate AS enddate2, htblschedulerepeat.amount, htblschedulerepeat.repeattype, htblschedulerepeat.weekdays, htblschedulerepeat.dayofmonth,
                                                    htblschedulerepeat.day, htblschedule.enddate
                                                    FROM htblschedule LEFT OUTER JOIN htblagents on htblagents.agentid=htblschedule.createdby LEFT OUTER JOIN htblusers on htblagents.userid=htblusers.userid
                                                    LEFT OUTER JOIN htblschedulerepeat ON htblschedulerepeat.scheduleid = htblschedule.scheduleid
                                                    WHERE htblschedule.ticketid=@tid AND htblschedule.deleted = 0", true, DB.NewDBParameter("@tid", tid));

                    // Hidden events are deleted while walking backwards, so removing a row never
                    // shifts rows that have not been visited yet.
                    for (int i = dt.Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow dr = dt.Rows[i];

                        if (!EventController.IsEventVisible((int)dr["scheduleid"]))
                        {
                            dr.Delete();
                        }
                    }
                    // AcceptChanges removes the rows marked deleted; without it the following loop
                    // would hit deleted rows, whose fields cannot be read.
                    dt.AcceptChanges();

                    // Each visible schedule row is replaced by the cached Event object with the
                    // same id, in query order.
                    foreach (var row in dt.Rows)
                    {
                        Event ev = EventController.GetCachedEvent((int)((DataRow)row)["scheduleid"]);
                        events.Add(ev);
                    }

                    // Lists every agent assigned to any schedule item of this ticket, paired with
                    // the schedule id so the page can group names per event.
                    agents = DB.ExecuteDataset(@"SELECT htblusers.name AS agentname, htblschedule.scheduleid
                            FROM htblagents 
                            JOIN htblscheduleagents ON htblagents.agentid = htblscheduleagents.AgentID 
                            JOIN htblschedule ON htblscheduleagents.ScheduleID = htblschedule.scheduleid 
                            JOIN htblusers ON htblagents.userid = htblusers.userid 
                            JOIN htblticket ON htblschedule.ticketid = htblticket.ticketid
                            WHERE (htblticket.ticketid = @tid) ", true, DB.NewDBParameter("@tid", tid));

                    // Profile columns of the ticket's requester. The inner join returns no row if
                    // fromuserid has no user.
                    users = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.email, htblusers.img, htblusers.name , htblusers.username, htblusers.userdomain, htblusers.metrocolor, htblusers.description, 
                                        htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.fax, htblusers.company, htblusers.info, htblusers.department, htblusers.username AS adusername, 
                                        htblusers.userdomain AS aduserdomain FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid 
                                        WHERE (htblticket.ticketid = @tid)", true, DB.NewDBParameter("@tid", tid));

                    ccusers = HelpdeskActions.GetTicketCCusers(tid, true);

                    assets = HelpdeskActions.GetTicketAssets(tid, false);

                    // This edit-rights result decides below whether the attachment list is
                    // restricted to certain notes.
                    bool hasReadAccess = TicketController.HasEditRights(tid);

                    // Attachments of the ticket's notes, oldest first, without footer attachments
                    // or deleted ones. Without the rights flag, only files on notes of type 1 or
                    // 3, or on the current user's own notes, are listed.
                    files = DB.ExecuteDataset(@"SELECT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblattachements.contentid, htblattachements.deleted, 
                                                htblattachements.attachmentid, htblfiles.bithash, htblattachements.noteid, htblattachements.mediatype FROM htblnotes 
                                                INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid
                                                WHERE (htblnotes.ticketid = @tid) AND htblfiles.fileid NOT IN (SELECT fileid FROM htblfooterattachements) AND htblattachements.deleted = 0 " + (hasReadAccess ? "" : "AND (htblnotes.notetype = 1 OR htblnotes.notetype = 3 OR htblnotes.userid = @userid) ") + @"ORDER BY htblnotes.date ASC", true, DB.NewDBParameter("@tid", tid), DB.NewDBParameter("@userid", User.Current().UserID));

                    // Keeps one row per file content hash, the first and so the oldest. The guard
                    // is needed because CopyToDataTable throws on an empty sequence.
                    if (files.Rows.Count != 0)
                        files = files.AsEnumerable()
                        .GroupBy(fileRow => fileRow.Field<string>("bithash"))
                        .Select(g => g.First())
                        .CopyToDataTable();

                    // Only nameless attachments consume this counter, so two nameless files become
                    // "attachm1" and "attachm2" whatever their position among the others.
                    int fileindex = 1;
                    foreach (DataRow dr in files.Rows)
                    {
                        if (dr["filename"].ToString() == "")
                            dr["filename"] = "attachm" + fileindex++;

                        // A name without a dot receives an extension derived from its media type.
                        // For example "report" becomes "report." plus General.GetDefaultExtension
                        // for that media type.
                        if (dr["filename"].ToString().IndexOf('.') == -1)
                            dr["filename"] = dr["filename"] + "." + General.GetDefaultExtension(dr["mediatype"].ToString());
                    }

                    // hdsetup is a shared application table whose first row holds the helpdesk
                    // settings used throughout this method.
                    DataRow HDSetup = ((DataTable)a["hdsetup"]).Rows[0];
                    // Agents always see priority; other users see it only when the setup enables
                    // it.
                    showPriority = User.Current().IsAgent() || (bool)HDSetup["showpriority"];

                    // The user's sort preference decides whether the notes timeline reads
                    // oldest-first or newest-first.
                    string orderby = User.Current().SortAscending ? "ASC" : "DESC";

                    notes = DB.ExecuteDataset(@"SELECT htblnotes.ticketid, htblnotes.noteid, htblnotes.userid, htblnotes.note, htblnotes.date, htblnotes.notetype, htblusers.email, htblusers.img, 0 AS status, htblnotes.timeworked,
                                                htblusers.name, htblusers.upn, htblusers.username, htblusers.userdomain, COALESCE(htblusers.name,COALESCE(htblusers.email, htblusers.userdomain +'\\'+ htblusers.username)) as Displayname, 
                                                htblusers.description, htblagents.agentid, htblnotes.timeworkeddate, htblusers_2.name AS timeworkedname 
                                                FROM htblnotes 
                                                JOIN htblusers ON htblnotes.userid = htblusers.userid 
                                                LEFT JOIN htblagents ON htblnotes.userid = htblagents.userid 
                                                LEFT JOIN htblusers AS htblusers_2 ON htblusers_2.userid = htblnotes.timeworkeduserid
                                                WHERE (htblnotes.ticketid  = @tid) AND htblnotes.notetype <> 3 
                                                ORDER BY htblnotes.date " + orderby, true, DB.NewDBParameter("@tid", tid));

                    // Maps each note id to the highest status among its history entries of the
                    // listed types. For example, entries with statuses 1 and 3 for one note give
                    // 3.
                    Dictionary<int, int> noteStatus = DB.ExecuteDataset(@"SELECT DISTINCT noteid, status FROM htblhistory WHERE ticketid = @p1 AND noteid IS NOT NULL AND typeid IN (11, 12, 13, 30,31,50)",
                        true, DB.NewDBParameter("@p1", tid)).AsEnumerable().GroupBy(row => row.Field<int>(0)).ToDictionary(g => g.Key, g => g.Max(row => row.Field<int>(1)));

                    foreach (DataRow dr in notes.Rows)
                    {
                        // Notes without any matching history entry keep status 0 from the query.
                        if (noteStatus.ContainsKey(int.Parse(dr["noteid"].ToString())))
                        {
                            dr["status"] = noteStatus[int.Parse(dr["noteid"].ToString())];
                        }

                        // An author user id of -1 marks a note as system-generated, which sets the
                        // systemnotes flag for the page.
                        if (dr["userid"].ToString() == "-1")
                        {
                            systemnotes = true;
                        }
                    }

                    #region Rows
                    // Per-note enrichment runs only for at most 50 notes. With more, none of the
                    // five extra columns exist, so readers of files, edited, appendage, dtype or
                    // calendar must check for them.
                    if (notes.Rows.Count <= 50)
                    {
                        notes.Columns.Add("files", typeof(DataTable));
                        notes.Columns.Add("edited", typeof(Boolean));
                        notes.Columns.Add("appendage", typeof(string));
                        notes.Columns.Add("dtype", typeof(string));
                        notes.Columns.Add("calendar", typeof(string));

                        for (int i = 0; i < notes.Rows.Count; i++)
                        {
                            // Every note starts with display type "1"; a later check may change it
                            // to "-2".
                            notes.Rows[i]["dtype"] = "1";
                            // This note's own attachments, including deleted ones, deduplicated by
                            // hash below just like the ticket-wide list.
                            DataTable nfiles = DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblfiles.bithash, htblattachements.mediatype, htblattachements.attachmentid, htblattachements.deleted FROM htblnotes
                                                    JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid
                                                    WHERE (htblnotes.ticketid = @tid) AND htblnotes.noteid = @nid", true, DB.NewDBParameter("@tid", tid), DB.NewDBParameter("@nid", notes.Rows[i]["noteid"]));
                            if (nfiles.Rows.Count != 0)
                                nfiles = nfiles.AsEnumerable()
                                .GroupBy(fileRow => fileRow.Field<string>("bithash"))
                                .Select(g => g.First())
                                .CopyToDataTable();
                            foreach (DataRow dr in nfiles.Rows)
                            {
                                // Adds a default extension the same way as for the ticket-wide
                                // list, but nameless files here are not renamed.
                                if (dr["filename"].ToString().IndexOf('.') == -1)
                                    dr["filename"] = dr["filename"] + "." + General.GetDefaultExtension(dr["mediatype"].ToString());
                            }
                            // The note row carries its own DataTable of attachments in the "files"
                            // column.
                            notes.Rows[i]["files"] = nfiles;

                            string note2 = "";
                            // Inline-image rewriting and calendar rendering are only attempted for
                            // notes that have attachments; other notes keep their HTML unchanged.
                            if (nfiles.Rows.Count > 0)
                            {
                                string note1 = notes.Rows[i]["note"].ToString();

                                #region look for CID references
                                // posi is where copying resumes in the note HTML, posi2 is where
                                // the next src="cid: begins, and posi3 is the quote that closes
                                // the content id.
                                int posi = 0;
                                int posi2;
                                // For note1 = <img src="cid:abc"> the search finds posi2 = 5, and
                                // posi3 is the quote after "abc", so the content id is the 3
                                // characters between.
                                while ((posi2 = note1.Substring(posi, note1.Length - posi).IndexOf("src=\"cid:")) > -1)
                                {
                                    posi2 += posi;
                                    // The constant 9 is the length of src="cid:, so scanning for
                                    // the closing quote starts right after the prefix.
                                    int posi3 = note1.Substring(posi2 + 9).IndexOf('"') + posi2 + 9;
                                    string uid = "";
                                    // Looks up the stored file uid for this content id on this
                                    // note. If none matches, Rows[0] throws, the catch ignores it,
                                    // and the link is built with an empty uid.
                                    try { uid = DB.ExecuteDataset(@"select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", true, DB.NewDBParameter("@p1", note1.Substring(posi2 + 9, posi3 - posi2 - 9)), DB.NewDBParameter("@p2", notes.Rows[i]["noteid"])).Rows[0][0].ToString(); }
                                    catch { }
                                    // Copies up to and including src=" (5 characters), then writes
                                    // an attachment download URL with the file uid and note id
                                    // plus a closing quote. The cid:... text is dropped this way.
                                    note2 += note1.Substring(posi, posi2 + 5 - posi) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + notes.Rows[i]["noteid"] + "\"";
                                    // Resumes one past the original closing quote, so that quote
                                    // is not copied twice.
                                    posi = posi3 + 1;
                                }
                                // Appends the text after the last reference; with no references
                                // this is the whole note.
                                note2 += note1.Substring(posi, note1.Length - posi);
                                #endregion

                                string calendar = "";
                                foreach (DataRow nfile in nfiles.Rows)
                                {
                                    // The extension is taken after the final dot and compared
                                    // case-sensitively, so only names ending in lowercase "ics"
                                    // are rendered as calendars.
                                    string[] fs = nfile["filename"].ToString().Split('.');
                                    if (fs[fs.Length - 1] == "ics")
                                    {
                                        // Each row in AddedRows describes one calendar entry.
                                        // Entries 0 and 1 are shown as When and End, entry 2 as
                                        // the heading, entry 3 as Description and entry 4 as
                                        // Where.
                                        JsReturnObject res = HelpdeskActions.GetICalendarData(int.Parse(nfile["fileid"].ToString()));

                                        // A parse error on the calendar file just skips that file;
                                        // other files on the note still render.
                                        if (!res.Error)
                                        {
                                            string[] row;
                                            for (int j = 0; j < res.AddedRows.Count; j++)
                                            {
                                                row = res.AddedRows[j];
                                                // The start text must match the user's
                                                // DateTimeFormat exactly, or ParseExact throws. The
                                                // parsed date only feeds the month, day-of-month and
                                                // weekday tile.
                                                DateTime date = DateTime.ParseExact(row[0], User.Current().DateTimeFormat, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
                                                string month = Tr.Do(CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(date.Month), Tr.TranslationEncoding.Html);
                                                string day = Tr.Do(CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(date.DayOfWeek), Tr.TranslationEncoding.Html);

                                                // The left cell is a date tile with the abbreviated
                                                // month, day number and abbreviated weekday,
                                                // translated through Tr.
                                                calendar += "<table class=\"icalendartable\">" +
                                                   "<tbody><tr>" +
                                                       "<td style=\"background-color: #eee;\" valign=\"top\">" +
                                                           "<table class=\"icalendartabledisplay\" cellpadding=\"3\">" +
                                                               "<tbody><tr><td><b>" + month + "</b></td>" + "</tr>" + "<tr><td style=\"font-size: 20px; border-bottom: solid 1px #eee;\"><b>" + date.Day + "</b></td></tr>" + "<tr><td><b>" + day + "</b></td></tr>" +
                                                               "</tbody>" +
                                                           "</table>" +
                                                       "</td>";

                                                // The right cell starts with the HTML-encoded title
                                                // and a When row showing the start text.
                                                calendar += "<td>" +
                                                                "<table style=\"border-left: solid 1px #C1D4FF; padding: 5px;\">" +
                                                                "<tr><td><b style=\"font-size: 16px;\">" + HttpUtility.HtmlEncode(row[2]) + "</b></td></tr>" +
                                                                    "<tr><td>" +
                                                                        "<table>" +
                                                                        "<tbody><tr" + ">" +
                                                                            "<td valign=\"top\"><b>" + Tr.Do("When", Tr.TranslationEncoding.Html) + ":</b> </td>" +
                                                                            "<td valign=\"top\">" + row[0] + "</td>" +
                                                                        "</tr>";
                                                // The End row appears only when the end text differs
                                                // from the start text, so an entry whose start and
                                                // end strings match shows only When.
                                                if (row[0] != row[1])
                                                {
                                                    calendar += "<tr" + ">" +
                                                            "<td valign=\"top\"><b>" + Tr.Do("End", Tr.TranslationEncoding.Html) + ":</b> </td>" +
                                                            "<td valign=\"top\">" + row[1] + "</td>" +
                                                        "</tr>";
                                                }
                                                calendar += "<tr" + ">" +
                                                            "<td valign=\"top\"><b>" + Tr.Do("Where", Tr.TranslationEncoding.Html) + ":</b> </td>" +
                                                            "<td valign=\"top\">" + HttpUtility.HtmlEncode(row[4]) + "</td>" +
                                                        "</tr>";
                                                calendar += "<tr" + ">" +
                                                            "<td valign=\"top\"><b>" + Tr.Do("Description", Tr.TranslationEncoding.Html) + ":</b> </td>" +
                                                            "<td valign=\"top\">" + HttpUtility.HtmlEncode(row[3]) + "</td>" +
                                                        "</tr>";

                                                // Closes the inner and outer tables, with a line
                                                // break between consecutive entries.
                                                calendar += "</tbody></table></td></tr></tbody>" +
                                                    "</table>" +
                                                "</td></tr></tbody>" +
                                                "</table><br/>";
                                            }
                                        }

                                    }
                                }
                                // Calendar HTML is kept in its own column and is not merged into
                                // the note text.
                                notes.Rows[i]["calendar"] = calendar;
                            }
                            else
                            {
                                // Notes without attachments keep their original HTML unchanged.
                                note2 = notes.Rows[i]["note"].ToString();
                            }

                            // Finds the most recent history entry of type 22 for this note and its
                            // user, used as the note's last editor.
                            DataTable edit = DB.ExecuteDataset(@"SELECT TOP 1 htblusers.name, htblhistory.date
                                                                    FROM htblusers INNER JOIN htblhistory ON htblhistory.userid = htblusers.userid 
                                                                    WHERE htblhistory.typeid = 22 AND htblhistory.noteid = @p1 
                                                                    ORDER BY htblhistory.date desc", true, DB.NewDBParameter("@p1", notes.Rows[i]["noteid"]));

                            string appendage = "";

                            if (edit.Rows.Count > 0)
                            {
                                notes.Rows[i]["edited"] = true;

                                string name = edit.Rows[0]["name"].ToString();
                                DateTime date = (DateTime)edit.Rows[0]["date"];

                                // Builds a "Last Edit By" footer with the HTML-encoded editor name
                                // and the edit time in the user's DateTimeFormat.
                                appendage = "<div style=\"margin-top: 10px; margin-bottom: 0px;\"><b>" + Tr.Do("Last Edit By:", Tr.TranslationEncoding.Html) + " </b>" + HttpUtility.HtmlEncode(name) + " " + Tr.Do("on", Tr.TranslationEncoding.Html) + " " + date.ToString(User.Current().DateTimeFormat) + "</div>";
                            }
                            else
                            {
                                notes.Rows[i]["edited"] = false;
                            }

                            // The rewritten note passes through FilterMailNote with false, whereas
                            // the description further down uses true.
                            notes.Rows[i]["note"] = HelpdeskActions.FilterMailNote(note2, false);
                            notes.Rows[i]["appendage"] = appendage;

                            // Looks at type "1" notes written by someone who is neither the
                            // requester nor an agent, since agentid is empty for non-agents
                            // through the left join.
                            if (notes.Rows[i]["notetype"].ToString() == "1" && notes.Rows[i]["userid"].ToString() != ticketdetails.Rows[0]["fromuserid"].ToString() && notes.Rows[i]["agentid"].ToString() == "")
                            {
                                // ccFound stays true only when the author is not among the
                                // ticket's CC users. Such notes get display type "-2" and also set
                                // the systemnotes flag.
                                bool ccFound = true;
                                foreach (Client user in ccusers)
                                {
                                    if (user.ClientID == (int)notes.Rows[i]["userid"])
                                    {
                                        ccFound = false;
                                        break;
                                    }
                                }

                                if (ccFound)
                                {
                                    notes.Rows[i]["dtype"] = "-2";
                                    systemnotes = true;
                                }
                            }
                        }
                    }
                    #endregion
                    // The highest note id is taken regardless of the display sort, so the value is
                    // the same whichever order the user chose.
                    if (notes.Rows.Count > 0)
                    {
                        lastnoteid = (int)notes.Select("", "noteid DESC")[0]["noteid"];
                    }
                    else
                    {
                        lastnoteid = 0;
                    }

                    if (files.Rows.Count > 0)
                    {
                        // Uses the deduplicated ticket-wide file list; 0 means no attachments.
                        lastfile = (int)files.Select("", "fileid DESC")[0]["fileid"];
                    }
                    else
                    {
                        lastfile = 0;
                    }

                    if (events.Count > 0)
                    {
                        // Picks the largest EventID among visible events, or 0 when none.
                        lastschedule = events.OrderByDescending(ev => ev.EventID).First().EventID;
                    }
                    else
                    {
                        lastschedule = 0;
                    }

                    // The description row also gets a calendar column, filled from the description
                    // note's .ics attachments.
                    ticketdetails.Columns.Add("calendar", typeof(string));
                    // Only attachments of the description note whose names end in .ics,
                    // deduplicated by hash with the same empty-table guard.
                    DataTable cfiles = DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblfiles.bithash, htblattachements.mediatype FROM htblnotes
                                                    INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid
                                                    WHERE (htblnotes.ticketid = @tid) AND htblnotes.noteid = @nid AND htblattachements.filename LIKE '%.ics'", true, DB.NewDBParameter("@tid", ticketdetails.Rows[0]["ticketid"]), DB.NewDBParameter("@nid", ticketdetails.Rows[0]["noteid"]));
                    if (cfiles.Rows.Count != 0)
                        cfiles = cfiles.AsEnumerable()
                        .GroupBy(fileRow => fileRow.Field<string>("bithash"))
                        .Select(g => g.First())
                        .CopyToDataTable();

                    string ticketcalendar = "";

                    // Renders the same calendar HTML as the per-note loop, but into ticketcalendar
                    // for the description row.
                    foreach (DataRow cfile in cfiles.Rows)
                    {
                        JsReturnObject res = HelpdeskActions.GetICalendarData(int.Parse(cfile["fileid"].ToString()));

                        if (!res.Error)
                        {
                            string[] row;
                            for (int j = 0; j < res.AddedRows.Count; j++)
                            {
                                row = res.AddedRows[j];
                                // The same rules as for notes apply: the start text must match the
                                // user's format, and End is shown only when it differs from start.
                                DateTime date = DateTime.ParseExact(row[0], User.Current().DateTimeFormat, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
                                string month = Tr.Do(CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(date.Month), Tr.TranslationEncoding.Html);
                                string day = Tr.Do(CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(date.DayOfWeek), Tr.TranslationEncoding.Html);

                                ticketcalendar += "<table class=\"icalendartable\">" +
                                   "<tbody><tr>" +
                                       "<td style=\"background-color: #eee;\" valign=\"top\">" +
                                           "<table class=\"icalendartabledisplay\" cellpadding=\"3\">" +
                                               "<tbody><tr><td><b>" + month + "</b></td>" + "</tr>" + "<tr><td style=\"font-size: 20px; border-bottom: solid 1px #eee;\"><b>" + date.Day + "</b></td></tr>" + "<tr><td><b>" + day + "</b></td></tr>" +
                                               "</tbody>" +
                                           "</table>" +
                                       "</td>";

                                ticketcalendar += "<td>" +
                                                "<table style=\"border-left: solid 1px #C1D4FF; padding: 5px;\">" +
                                                "<tr><td><b style=\"font-size: 16px;\">" + HttpUtility.HtmlEncode(row[2]) + "</b></td></tr>" +
                                                    "<tr><td>" +
                                                        "<table>" +
                                                        "<tbody><tr" + ">" +
                                                            "<td valign=\"top\"><b>" + Tr.Do("When", Tr.TranslationEncoding.Html) + ":</b> </td>" +
                                                            "<td valign=\"top\">" + row[0] + "</td>" +
                                                        "</tr>";
                                if (row[0] != row[1])
                                {
                                    ticketcalendar += "<tr" + ">" +
                                            "<td valign=\"top\"><b>" + Tr.Do("End", Tr.TranslationEncoding.Html) + ":</b> </td>" +
                                            "<td valign=\"top\">" + row[1] + "</td>" +
                                        "</tr>";
                                }
                                ticketcalendar += "<tr" + ">" +
                                            "<td valign=\"top\"><b>" + Tr.Do("Where", Tr.TranslationEncoding.Html) + ":</b> </td>" +
                                            "<td valign=\"top\">" + HttpUtility.HtmlEncode(row[4]) + "</td>" +
                                        "</tr>";
                                ticketcalendar += "<tr" + ">" +
                                            "<td valign=\"top\"><b>" + Tr.Do("Description", Tr.TranslationEncoding.Html) + ":</b> </td>" +
                                            "<td valign=\"top\">" + HttpUtility.HtmlEncode(row[3]) + "</td>" +
                                        "</tr>";

                                ticketcalendar += "</tbody></table></td></tr></tbody>" +
                                    "</table>" +
                                "</td></tr></tbody>" +
                                "</table><br/>";
                            }
                        }

                    }

                    // The description row receives the rendered calendars, or an empty string when
                    // none exist.
                    ticketdetails.Rows[0]["calendar"] = ticketcalendar;

                    // Counts the ticket's history rows. Rows tied to a notetype 2 note count only
                    // if the current agent's team covers the ticket type, the ticket is assigned
                    // to or subscribed by the agent, the ticket's team includes the agent, or the
                    // agent holds AccessAllTickets.
                    historycnt = (int)DB.ExecuteScalar(@"SELECT DISTINCT COUNT(htblhistory.histid)
                                    FROM htblhistory
                                    JOIN htblticket ON htblticket.ticketid = htblhistory.ticketid
                                    LEFT JOIN htblagents ON htblagents.agentid = htblhistory.agentid
                                    LEFT JOIN htblusers AS htblusers_ag ON htblusers_ag.userid = htblagents.userid
                                    LEFT JOIN htblagents AS htblagents_2 ON htblagents_2.agentid = htblhistory.agentid2
                                    LEFT JOIN htblusers AS htblusers_ag2 ON htblusers_ag2.userid = htblagents_2.userid
                                    LEFT JOIN htblusers ON htblusers.userid = htblhistory.userid
                                    LEFT JOIN htblusers AS htblusers_2 ON htblusers_2.userid = htblhistory.userid2
                                    LEFT JOIN htblusers AS htblusers_3 ON htblusers_3.userid = htblhistory.userid3
                                    LEFT JOIN tblAssets ON tblAssets.AssetID = htblhistory.assetid
                                    LEFT JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
                                    LEFT JOIN htblcustomfields ON htblcustomfields.fieldid = htblhistory.fieldid
                                    LEFT JOIN htblspecialrules ON htblspecialrules.ruleid = htblhistory.ruleid
                                    LEFT JOIN htblnotes ON htblnotes.noteid = htblhistory.noteid
                                    LEFT JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid
                                    WHERE (htblhistory.ticketid = @tid) 
                                    AND (htblnotes.notetype <> 2 or htblnotes.notetype IS NULL
                                        or htblticket.tickettypeid in (select distinct htbltickettypeteams.tickettypeid from htblagentteam JOIN htbltickettypeteams ON htbltickettypeteams.teamid = htblagentteam.teamid WHERE htblagentteam.agentid = @CurrentAgentID)
                                        or htblticket.agentid = @CurrentAgentID 
                                        or htblticket.ticketid in (select ticketid from htblticketsubscribers where agentid=@CurrentAgentID)
                                        or htblticketteam.teamid in (select teamid from htblagentteam where agentid=@CurrentAgentID)
                                        or @showall = 1)",
                        true, DB.NewDBParameter("@tid", tid),
                        DB.NewDBParameter("@CurrentAgentID", User.Current().AgentID),
                        DB.NewDBParameter("@CurrentUserID", User.Current().UserID),
                        DB.NewDBParameter("@showall", User.Current().IsAgent() && User.Current().IsInRole(Permission.AccessAllTickets)));

                    // Asset id, type icon, domain and name for the ticket's linked asset. A ticket
                    // without an asset gives an empty table.
                    asset = DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tsysAssetTypes.AssetTypeIcon16, tblAssets.Domain, tblAssets.AssetName
                                        FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType 
                                        WHERE AssetID = @p1", true, DB.NewDBParameter("@p1", ticketdetails.Rows[0]["assetid"]));

                    // A non-agent who requested this ticket sees all of their own non-spam
                    // tickets, newest first.
                    if (!User.Current().IsAgent() && ticketdetails.Rows[0]["fromuserid"].ToString() == User.Current().UserID.ToString())
                    {
                        ticketsFromUser = DB.ExecuteDataset("SELECT ticketid, subject, ticketstateid, date FROM htblticket WHERE fromuserid = @p1 AND spam <> 1 ORDER by date DESC", true, DB.NewDBParameter("@p1", ticketdetails.Rows[0]["fromuserid"]), DB.NewDBParameter("@p2", r["tid"]));
                    }
                    else if (User.Current().IsAgent())
                    {
                        List<IDbDataParameter> p = new List<IDbDataParameter>();
                        // The team-limitation clause from GetTeamLimitation is appended only when
                        // the agent lacks the AccessAllTickets permission.
                        bool hasAllTicketRight = !User.Current().IsInRole(Permission.AccessAllTickets);
                        string query = "";
                        string uid = User.Current().UserID.ToString();
                        string aid = User.Current().AgentID.ToString();
                        int ACCESSTYPE = 2;
                        // GetTeamLimitation returns the SQL clause at index 0 and its parameter
                        // list at index 1. The agent, user and requester parameters are appended
                        // to that list afterwards.
                        object[] retValues = HelpdeskActions.GetTeamLimitation(ref ACCESSTYPE);
                        p = (List<IDbDataParameter>)retValues[1];
                        query = retValues[0].ToString();

                        p.Add(DB.NewDBParameter("@agentid", aid));
                        p.Add(DB.NewDBParameter("@userid", uid));
                        p.Add(DB.NewDBParameter("@p1", ticketdetails.Rows[0]["fromuserid"]));

                        // Other tickets from the same requester, excluding spam, newest first,
                        // narrowed by the team clause when it applies.
                        ticketsFromUser = DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.ticketstateid, htblticket.date FROM htblticket LEFT OUTER JOIN
                                                            htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.fromuserid = @p1 AND htblticket.spam <> 1 " + (User.Current().IsAgent() ? (hasAllTicketRight ? query : "") : "AND htblticket.fromuserid = @userid") + " ORDER by date DESC", true, p.ToArray());
                    }
                    else
                    {
                        // Non-agents who are not the requester get an empty list of related
                        // tickets.
                        ticketsFromUser = new DataTable();
                    }

                    #region Replace attachment file ID's with links to temp files
                    string descriptionNote = "";
                    string note = ticketdetails.Rows[0]["description"].ToString();

                    int pos = 0;
                    int pos2;
                    // Uses the same cid: rewriting as for notes: pos, pos2 and pos3 play the roles
                    // of posi, posi2 and posi3, and the uid lookup is keyed by the description
                    // note's id.
                    while ((pos2 = note.Substring(pos, note.Length - pos).IndexOf("src=\"cid:")) > -1)
                    {
                        pos2 += pos;
                        string uid = "";
                        int pos3 = note.Substring(pos2 + 9).IndexOf('"') + pos2 + 9;
                        try { uid = DB.ExecuteDataset(@"select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", true, DB.NewDBParameter("@p1", note.Substring(pos2 + 9, pos3 - pos2 - 9)), DB.NewDBParameter("@p2", ticketdetails.Rows[0]["noteid"])).Rows[0][0].ToString(); }
                        catch { }
                        descriptionNote += note.Substring(pos, pos2 + 5 - pos) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + uid + "&nid=" + ticketdetails.Rows[0]["noteid"] + "\"";
                        pos = pos3 + 1;
                    }
                    descriptionNote += note.Substring(pos, note.Length - pos);
                    // The rewritten description replaces the raw column only after FilterMailNote
                    // with true.
                    ticketdetails.Rows[0]["description"] = HelpdeskActions.FilterMailNote(descriptionNote, true);


                    #endregion

                    // sendstatus is the status of the ticket's newest history entry.
                    sendstatus = (int)DB.ExecuteScalar("SELECT TOP 1 status FROM htblhistory WHERE ticketid = @p1 ORDER BY date DESC", true, DB.NewDBParameter("@p1", tid));

                    // An empty deadlineimg means no icon, which is the result when deadlines are
                    // disabled or any step below throws.
                    deadlineimg = "";
                    if (bool.Parse(HDSetup["usedeadlines"].ToString()))
                    {
                        try
                        {
                            // Thresholds come in descending time order so the first one exceeded
                            // is the tightest match.
                            DataTable deadlines = DB.ExecuteDataset("SELECT image, [time] FROM htbldeadlines ORDER by [time] DESC", true);
                            // Time left is measured against the database clock (GETDATE in the
                            // main query), not the web server clock. A null deadline fails the
                            // cast and lands in the catch.
                            TimeSpan timeleft = (DateTime)ticketdetails.Rows[0]["deadline"] - (DateTime)ticketdetails.Rows[0]["datenow"];
                            foreach (DataRow row in deadlines.Rows)
                            {
                                // With thresholds of 1440, 60 and 0 minutes and 90 minutes left,
                                // 1440 is not exceeded but 60 is, so the 60-minute image is
                                // chosen.
                                if (timeleft.TotalMinutes > int.Parse(row["time"].ToString()))
                                {
                                    deadlineimg = row["image"].ToString();
                                    break;
                                }
                            }
                            // When no threshold is exceeded, for example on an overdue ticket, the
                            // last row, which has the smallest time, supplies the image. An empty
                            // table throws here and is caught.
                            if (deadlineimg == "")
                                deadlineimg = deadlines.Rows[deadlines.Rows.Count - 1]["image"].ToString();
                        }

                        catch
                        {
                        }
                    }

                    // Ensures the shared per-ticket dictionaries of adding-note and editing stamps
                    // exist for this ticket, keyed by ticket id.
                    if (!((Dictionary<int, Dictionary<int, HelpdeskActions.UserStamp>>)a["addingnotes"]).ContainsKey(tid))
                        ((Dictionary<int, Dictionary<int, HelpdeskActions.UserStamp>>)a["addingnotes"])[tid] = new Dictionary<int, HelpdeskActions.UserStamp>();

                    if (!((Dictionary<int, Dictionary<int, HelpdeskActions.UserStamp>>)a["edittickets"]).ContainsKey(tid))
                        ((Dictionary<int, Dictionary<int, HelpdeskActions.UserStamp>>)a["edittickets"])[tid] = new Dictionary<int, HelpdeskActions.UserStamp>();

                    // Reads the allowkblinks setting into interfacelinks.
                    interfacelinks = bool.Parse(((DataTable)a["hdsetup"]).Rows[0]["allowkblinks"].ToString());

                    // isleader is true only for an agent with web role 2 in the ticket's team.
                    isleader = User.Current().IsAgent() && DB.ExecuteDataset("SELECT webroleid FROM htblagentteam WHERE webroleid = 2 AND teamid = @p1 AND agentid = @p2", true, DB.NewDBParameter("@p1", ticketdetails.Rows[0]["teamid"]), DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;

                    // Agents subscribed to this ticket, with their user details, ordered by name.
                    subscribed = DB.ExecuteDataset(@"SELECT htblticketsubscribers.agentid, htblticketsubscribers.type, htblticketsubscribers.subscriberid, htblusers.username, htblusers.userdomain, htblusers.img, htblusers.name, htblusers.userid
                                            FROM  htblticketsubscribers INNER JOIN htblagents ON htblticketsubscribers.agentid = htblagents.agentid INNER JOIN htblusers ON htblagents.userid = htblusers.userid
                                            WHERE htblticketsubscribers.ticketid = @p1 ORDER BY name ASC", true, DB.NewDBParameter("@p1", tid));

                    // The access level decides below whether the page loads or the user is
                    // redirected away.
                    TicketAccessType hasAccess = TicketController.GetTicketAccess(tid, ticketdetails);

                    // subtype is set to 3 for view-only agents and to 2 for the internal-only
                    // levels; other levels leave the caller's value.
                    if (hasAccess == TicketAccessType.AgentViewOnly)
                        subtype = 3;
                    else if (hasAccess == TicketAccessType.AgentInternalOnly || hasAccess == TicketAccessType.ClientAndAgentInternalOnly)
                        subtype = 2;

                    // Without access, the ticket is removed from the session's open tabs and open
                    // tickets and its subscriber-removed notification is dropped, then the user is
                    // redirected.
                    if (hasAccess == TicketAccessType.None)
                    {
                        if (s["opentabs"] != null)
                        {
                            Dictionary<int, string> tabs = (Dictionary<int, string>)s["opentabs"];
                            if (tabs.ContainsKey(tid))
                                tabs.Remove(tid);
                            s["opentabs"] = tabs;
                        }

                        #region opentickets
                        // The session stores its own lock object; Monitor.Enter with ref _locked
                        // lets the finally block release it only if it was actually acquired.
                        var objLock = s["lock_opentickets"];
                        bool _locked = false;
                        try
                        {
                            Monitor.Enter(objLock, ref _locked);
                            if (((System.Collections.Specialized.OrderedDictionary)s["opentickets"]).Contains(tid))
                            {
                                System.Collections.Specialized.OrderedDictionary openTickets = (System.Collections.Specialized.OrderedDictionary)s["opentickets"];
                                openTickets.Remove(tid);
                                s["opentickets"] = openTickets;
                            }
                        }
                        finally
                        {
                            if (_locked)
                                Monitor.Exit(objLock);
                        }
                        #endregion

                        // Clears the cached subscriber-removed notification for this ticket before
                        // leaving.
                        User.Current().Cache.RemoveNotificationByTicketid(tid, HistoryType.Subscriberremoved);
                        // Response.Redirect with only a URL ends the request, so none of the code
                        // after it runs, including the custom-header lookup.
                        context.Response.Redirect("Tickets.aspx?notAllowed=true");
                    }
                    else
                    {
                        #region opentickets
                        var objLock = s["lock_opentickets"];
                        bool _locked = false;
                        try
                        {
                            Monitor.Enter(objLock, ref _locked);
                            // Adds the ticket to the open-tickets list if it is not already there,
                            // keyed by id with its subject as value.
                            if (!((System.Collections.Specialized.OrderedDictionary)s["opentickets"]).Contains(tid))
                            {
                                System.Collections.Specialized.OrderedDictionary openTickets = (System.Collections.Specialized.OrderedDictionary)s["opentickets"];
                                openTickets.Add(tid, ticketdetails.Rows[0]["subject"].ToString());
                                // Keeps at most the 3 most recent entries by dropping the oldest,
                                // which sits at index 0. Opening a fourth ticket removes the first
                                // one opened.
                                while (openTickets.Count > 3)
                                {
                                    openTickets.RemoveAt(0);
                                }
                                s["opentickets"] = openTickets;
                            }
                        }
                        finally
                        {
                            if (_locked)
                                Monitor.Exit(objLock);
                        }
                        #endregion

                        // Records this ticket as the last one opened, as its raw tid text and
                        // subject.
                        s["lastopenedticket"] = new string[] { r["tid"], ticketdetails.Rows[0]["subject"].ToString() };

                        #region viewedtickets
                        // Viewed tickets belong to the user object and use their own lock,
                        // separate from the session's open-tickets lock.
                        objLock = User.Current().Lock_viewedtickets;
                        _locked = false;
                        try
                        {
                            Monitor.Enter(objLock, ref _locked);
                            string subject = ticketdetails.Rows[0]["subject"].ToString();
                            var viewed = User.Current().Viewedtickets;
                            // Re-viewing a ticket removes and re-adds it, which moves it to the
                            // end and refreshes its icon and subject.
                            if (!viewed.Contains(tid))
                            {
                                viewed.Add(tid, new string[] { ticketdetails.Rows[0]["tickettypeicon"].ToString(), subject });
                            }
                            else
                            {
                                viewed.Remove(tid);
                                viewed.Add(tid, new string[] { ticketdetails.Rows[0]["tickettypeicon"].ToString(), subject });
                            }

                            // Only the 10 most recently viewed tickets are kept; older entries at
                            // the front are dropped.
                            while (viewed.Count > 10)
                                viewed.RemoveAt(0);

                            User.Current().Viewedtickets = viewed;
                        }
                        finally
                        {
                            if (_locked)
                                Monitor.Exit(objLock);
                        }
                        #endregion
                        // Notes carrying a non-empty timeworked value, joined to the user who
                        // worked the time.
                        DataTable dt0 = DB.ExecuteDataset("SELECT noteid, timeworked, timeworkeddate, htblusers.name FROM htblnotes INNER JOIN htblusers ON htblusers.userid = htblnotes.timeworkeduserid \n                                                                WHERE ticketid = @p1 AND timeworked IS NOT NULL AND timeworked <> ''", true, DB.NewDBParameter("@p1", tid));
                        double DB_timeworkedon = 0;
                        foreach (DataRow drr in dt0.Rows)
                        {
                            // timeworked is summed as whole minutes; a non-integer value would
                            // throw here.
                            DB_timeworkedon += int.Parse(drr["timeworked"].ToString());

                        }
                        if (DB_timeworkedon == 0)
                        {
                            timeworkedon = "";
                        }
                        else
                        {
                            // 1565 minutes gives 1 day (1440), then 2 hours (125 / 60), leaving 5
                            // minutes.
                            int daysworked = (int)Math.Floor(DB_timeworkedon / 60 / 24);
                            int hoursworked = (int)Math.Floor((DB_timeworkedon - daysworked * 60 * 24) / 60);
                            DB_timeworkedon = DB_timeworkedon - daysworked * 24 * 60 - hoursworked * 60;

                            // Zero parts are omitted, so the 1565-minute example renders as "1
                            // days 2 hours 5 minutes" with non-breaking spaces and translated unit
                            // words.
                            timeworkedon = (daysworked == 0 ? "" : daysworked + "&nbsp;" + Tr.Do("days", Tr.TranslationEncoding.Html) + "&nbsp;") + (hoursworked == 0 ? "" : hoursworked + "&nbsp;" + Tr.Do("hours", Tr.TranslationEncoding.Html) + "&nbsp;") + (DB_timeworkedon == 0 ? "" : DB_timeworkedon + "&nbsp;" + Tr.Do("minutes", Tr.TranslationEncoding.Html) + "&nbsp;");
                        }
                        hasEditRights = TicketController.HasEditRights(tid);

                        // The most recent description change from the old-ticket-data table
                        // supplies the "Last Edit By" footer for the description.
                        DataTable edit = DB.ExecuteDataset(@"SELECT TOP 1  htblusers.name, htbloldticketdata.changed
                                                                    FROM htblusers INNER JOIN htbloldticketdata ON htbloldticketdata.userid = htblusers.userid 
                                                                    WHERE htbloldticketdata.ticketid = @p1 ORDER BY htbloldticketdata.changed desc", true, DB.NewDBParameter("@p1", tid));

                        if (edit.Rows.Count > 0)
                        {
                            string name = edit.Rows[0]["name"].ToString();
                            DateTime date = (DateTime)edit.Rows[0]["changed"];

                            descriptionedit = "<div style=\"margin-top: 10px; margin-bottom: 0px;\"><b>" + Tr.Do("Last Edit By:", Tr.TranslationEncoding.Html) + " </b>" + HttpUtility.HtmlEncode(name) + " " + Tr.Do("on", Tr.TranslationEncoding.Html) + " " + date.ToString(User.Current().DateTimeFormat) + "</div>";
                        }

                        // Agent status icon: user.png when the agent is not cached,
                        // agent_disabled.png when inactive, agent.png when active with a running
                        // session, otherwise inactive_agent.png.
                        if (ticketdetails.Rows[0]["agentid"].ToString() != "")
                        {
                            int agentid = int.Parse(ticketdetails.Rows[0]["agentid"].ToString());
                            Agent agent = AgentController.GetClonedCachedAgents().Where(z => z.Value.AgentID == agentid).FirstOrDefault().Value;
                            var WebUsers = (Dictionary<string, WebUser>)a["runningSessions"];
                            agentimg = agent == null ? "user.png" : agent.Active ? WebUsers.Values.Any(z => z.AgentID == agent.AgentID) ? "agent.png" : "inactive_agent.png" : "agent_disabled.png";
                        }

                        // An unassigned ticket passes agent id 0 to MayChangeState.
                        mayChangeState = TicketController.MayChangeState(tid, (int)ticketdetails.Rows[0]["fromuserid"], ticketdetails.Rows[0]["agentid"].ToString() != "" ? (int)ticketdetails.Rows[0]["agentid"] : 0);

                        bool editedentry = false;
                        // The application lock makes the check-and-add on the shared edittickets
                        // dictionary atomic across concurrent requests.
                        a.Lock();
                        if (a["edittickets"] == null)
                            a["edittickets"] = new Dictionary<int, Dictionary<int, HelpdeskActions.UserStamp>>();
                        if (!((Dictionary<int, Dictionary<int, HelpdeskActions.UserStamp>>)a["edittickets"]).ContainsKey(int.Parse(r["tid"])))
                            ((Dictionary<int, Dictionary<int, HelpdeskActions.UserStamp>>)a["edittickets"]).Add(int.Parse(r["tid"]), new Dictionary<int, HelpdeskActions.UserStamp>());
                        a.UnLock();

                        try
                        {
                            // Iterates over the shared per-ticket editing stamps. Any exception,
                            // such as the dictionary changing during enumeration, is swallowed and
                            // leaves the names gathered so far.
                            foreach (var pair in ((Dictionary<int, Dictionary<int, HelpdeskActions.UserStamp>>)a["edittickets"])[int.Parse(r["tid"])])
                            {
                                int key = pair.Key;
                                if (key.ToString() != User.Current().UserID.ToString())
                                {
                                    // Only other users whose stamp is newer than 30 seconds count
                                    // as editing, and their names are joined with ", ".
                                    if (pair.Value.time > DateTime.Now.AddSeconds(-30))
                                    {
                                        editedentry = true;
                                        if (!string.IsNullOrEmpty(editingUsers))
                                            editingUsers += ", ";

                                        editingUsers += pair.Value.name;
                                    }
                                }
                            }
                        }
                        catch { }

                        // The editwarning setting maps to editRestriction: 1 gives 0, 2 gives 1
                        // and 3 gives 2 when someone else is editing, and any other case stays 0.
                        int warntime = int.Parse(((DataTable)a["hdsetup"]).Rows[0]["editwarning"].ToString());
                        editRestriction = 0;

                        if (warntime != 1)
                        {
                            if (editedentry)
                            {
                                if (warntime == 2)
                                    editRestriction = 1;
                                if (warntime == 3)
                                    editRestriction = 2;
                            }
                        }
                    }
                }
                else
                {
                    // No ticket row was found. The ticket counts as deleted when the config log
                    // holds a "Deleted ticket" entry whose old value is this id.
                    ticketDeleted = DB.ExecuteDataset("SELECT actionid FROM tblConfigLog WHERE description LIKE '%Deleted ticket%' AND oldvalue = @ticketid", DB.NewDBParameter("@ticketid", tid.ToString())).Rows.Count > 0;

                    #region opentickets
                    // A missing ticket is also removed from the session's open-tickets list, under
                    // the same session lock.
                    var objLock = s["lock_opentickets"];
                    bool _locked = false;
                    try
                    {
                        Monitor.Enter(objLock, ref _locked);
                        if (((System.Collections.Specialized.OrderedDictionary)s["opentickets"]).Contains(tid))
                        {
                            System.Collections.Specialized.OrderedDictionary openTickets = (System.Collections.Specialized.OrderedDictionary)s["opentickets"];
                            openTickets.Remove(tid);
                            s["opentickets"] = openTickets;
                        }
                    }
                    finally
                    {
                        if (_locked)
                            Monitor.Exit(objLock);
                    }
                    #endregion

                    // If the ticket was merged into another one, the user is redirected to the new
                    // ticket id, which ends the request.
                    DataTable ntid = DB.ExecuteDataset(@"SELECT newtid FROM htblticketmerges WHERE oldtid = @p1", true, DB.NewDBParameter("@p1", tid));

                    if (ntid.Rows.Count > 0)
                        context.Response.Redirect(General.PathPrefix() + "helpdesk/Ticket.aspx?tid=" + ntid.Rows[0][0]);
                }
            }

            // hdlook is an application-wide table; its first row decides whether the page renders
            // the custom header.
            DataTable hdlook = (DataTable)a["hdlook"];
            rendercustomheader = (bool)hdlook.Rows[0]["customheader"];
        }
    }
}
