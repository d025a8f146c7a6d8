/*
 * Gathers everything a printable view of one ticket needs, taking the ticket id from the request's
 * tid value and returning every result through ref parameters. The ticket row, joined with its
 * notetype 3 note as the description, is fetched first. The access and subscription checks rely on
 * that row. The remaining data is loaded only when access is granted: requester, CC users, notes
 * with attachments and edit marks, requester stats, last updater, assets, schedule, custom fields
 * and description files. Before FilterMailNote runs on note and description HTML, their cid image
 * references are rewritten to attachment download links.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace LS.WS
{
    /// <summary>
    /// Has no instance state; all work happens in the static Load method.
    /// </summary>
    public class PrintPreview
    {
        public PrintPreview() { }

        /// <summary>
        /// Outputs are ref parameters, so the caller's variables are filled in place, and any the
        /// code does not assign keep the caller's values; sender and e are not read. tid must name
        /// an existing ticket that has a notetype 3 note, because later steps index Rows[0] of the
        /// ticket query and parse tid as an integer.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref bool hasaccess, ref string hdlogo, ref DataTable hdheader, ref DataTable user, ref DataTable notes, ref DataTable ticketdetails, ref DataRow hdSettings, ref int subtype, ref int nroftickets, ref DateTime firstticket, ref DateTime lastticket, ref DataTable ccusers, ref DateTime updated, ref DataTable lastupdater, ref DataTable assets, ref DataTable schedule, ref DataTable agents, ref DataTable customfields, ref DataTable files)
        {
            HttpContext context = HttpContext.Current;

            // The inner join on htblnotes restricts the row to the ticket's notetype 3 note, so a
            // ticket without one returns no row. The RIGHT OUTER JOIN with the nested ON clause
            // attaches the agent without dropping tickets that have no agent.
            ticketdetails = DB.ExecuteDataset(@"SELECT TOP 1 htblticket.ticketid, htblticket.subject, htblticket.date, htblticket.priority, htblticket.ticketstateid, htblticket.fromuserid, htblticket.agentid, htblticket.tickettypeid,
                                                htblticket.deadline, GETDATE() AS datenow, htblticket.sourceid, htblsource.icon AS sourceicon, htblsource.name AS sourcename, htblticket.updated, htblnotes.note AS description, htblticket.flagged, htblusers.email AS fromemail, htblusers.img AS fromimg, 
                                                htblusers.name AS fromname, htblusers.upn AS fromupn, htblusers.username AS fromusername, htblticket.assetid, htblticket.spam, htblemailaccounts.displayname AS emailaccount,
                                                htblusers.userdomain AS fromuserdomain, htblteams.teamname, htblteams.color AS teamcolor, htblteams.img AS teamimg, htblusers_1.name AS agentname, htbltickettypes.notetype AS defnotetype,
                                                htblusers_1.img AS agentimg, htblusers_1.email AS agentemail, htblusers_1.upn AS agentupn, htblusers_1.username AS agentusername, htblticket.agentinitiated,
                                                htblusers_1.userdomain AS agentuserdomain, htblpriorities.name AS priorityname, htblpriorities.color AS prioritycolor, htblticketstates.statename, htblnotes.noteid, htblusers_1.userid AS agentuserid,
                                                htblticketstates.color AS statecolor, htblticketstates.description AS statedescription, htbltickettypes.typename, htbltickettypes.icon AS tickettypeicon, htblteams.teamid, htblticket.extradata
                                                FROM htblagents RIGHT OUTER JOIN htblticket 
                                                INNER JOIN htblnotes ON htblnotes.ticketid = htblticket.ticketid 
                                                LEFT OUTER JOIN htblticketteam ON htblticket.ticketid = htblticketteam.ticketid 
                                                LEFT OUTER JOIN htblteams ON htblticketteam.teamid = htblteams.teamid 
                                                LEFT OUTER JOIN htblusers ON htblusers.userid = htblticket.fromuserid ON htblagents.agentid = htblticket.agentid 
                                                LEFT OUTER JOIN htblusers AS htblusers_1 ON htblagents.userid = htblusers_1.userid 
                                                LEFT OUTER JOIN htblpriorities ON htblticket.priority = htblpriorities.priority 
                                                LEFT OUTER JOIN htblticketstates ON htblticket.ticketstateid = htblticketstates.ticketstateid 
                                                LEFT OUTER JOIN htbltickettypes ON htblticket.tickettypeid = htbltickettypes.tickettypeid 
                                                LEFT OUTER JOIN htblsource ON htblsource.sourceid = htblticket.sourceid 
                                                LEFT OUTER JOIN htblemailaccounts ON htblticket.accountid = htblemailaccounts.accountid 
                                                WHERE htblticket.ticketid=@tid AND htblnotes.notetype = 3",true, DB.NewDBParameter("@tid", context.Request["tid"]));

            // int.Parse throws when tid is missing or not numeric; hasaccess decides whether
            // anything past the logo and header is loaded.
            hasaccess = Controllers.TicketController.HasTicketAccess(int.Parse(context.Request["tid"]));
            
            // The subscription lookup runs only for an agent who is neither the assigned agent nor
            // the requester, lacks AccessAllTickets, and is not in the ticket's team; a ticket
            // with no team skips it. Comparisons use ToString, so a DBNull id reads as "" and
            // never matches a real id; the team query runs only when all earlier conditions hold.
            if (User.Current().IsAgent() && // Agent that is not us or the sender
                ticketdetails.Rows[0]["agentid"].ToString() != User.Current().AgentID.ToString() && 
                ticketdetails.Rows[0]["fromuserid"].ToString() != User.Current().UserID.ToString() &&
                !User.Current().IsInRole(Enums.Permission.AccessAllTickets) &&
                // Check the team assignment
                ticketdetails.Rows[0]["teamid"].ToString() != "" &&
                DB.ExecuteDataset(@"SELECT agentid FROM htblagentteam WHERE agentid = @p1 AND teamid = @p2", DB.NewDBParameter("@p1", User.Current().AgentID), DB.NewDBParameter("@p2", ticketdetails.Rows[0]["teamid"].ToString())).Rows.Count == 0)
            {
                // Only the first subscription row counts; with no rows, subtype keeps the caller's
                // value.
                DataTable subs = DB.ExecuteDataset("SELECT subscriberid, [type] FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2",true, DB.NewDBParameter("@p1", context.Request["tid"]), DB.NewDBParameter("@p2", User.Current().AgentID));
                if (subs.Rows.Count != 0)
                {
                    subtype = int.Parse(subs.Rows[0]["type"].ToString());
                }
            }

            DataTable dt;
            DirectoryInfo LogoDir = new DirectoryInfo(Enums.FolderMethods.GetPath(Enums.LSFolder.HelpdeskLogo));
            
                try
                {
                    // Takes the first name GetFiles returns; an empty folder throws inside the try
                    // and leaves hdlogo unchanged.
                    hdlogo = LogoDir.GetFiles()[0].Name;
                }
                catch { }

                // Header and settings come from application state rather than the database.
                hdheader = (DataTable)context.Application["hdlook"];

                // Without access, everything below is skipped, and those ref parameters keep the
                // caller's values.
                if(hasaccess)
                {
                // The cached hdsetup table needs at least one row, or indexing Rows[0] throws.
                hdSettings = ((DataTable)context.Application["hdsetup"]).Rows[0];

                // Load end user info
                user = DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.email, htblusers.img, htblusers.name, htblusers.username, htblusers.userdomain, 
                                        htblusers.metrocolor, htblusers.description, htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.fax, htblusers.company, htblusers.info,
                                        htblusers.department, htblusers.username AS adusername, htblusers.userdomain AS aduserdomain
                                        FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid
                                        WHERE (htblticket.ticketid = @tid)", true, DB.NewDBParameter("@tid", context.Request["tid"]));

                // Load CC info
                ccusers = DB.ExecuteDataset(@"SELECT DISTINCT htblusers.userid, htblusers.email, htblusers.img, htblusers.name, htblusers.username, htblusers.userdomain, htblusers.metrocolor, 
                                        htblusers.description, htblusers.address, htblusers.telephone, htblusers.mobile, htblusers.fax, htblusers.company
                                        FROM htblticketuserrelation INNER JOIN htblusers ON htblticketuserrelation.userid = htblusers.userid
                                        WHERE (htblticketuserrelation.type = 1) AND htblusers.userid <> @uid AND ticketid = @p1", true, DB.NewDBParameter("@p1", context.Request["tid"])
                                        , DB.NewDBParameter("@uid", user.Rows[0]["userid"]));

                // Load note info
                string direction;
                // The direction is one of two fixed literals chosen by the user's preference, so
                // only ASC or DESC is concatenated into the SQL.
                if (User.Current().SortAscending)
                    direction = "ASC";
                else
                    direction = "DESC";
                notes = DB.ExecuteDataset(@"SELECT     htblnotes.ticketid, htblnotes.noteid, htblnotes.userid, htblnotes.note, htblnotes.date, htblnotes.notetype, htblusers.email, htblusers.img, htblusers.name, htblusers.upn, htblusers.username, htblusers.userdomain, COALESCE(htblusers.name,COALESCE(htblusers.email, htblusers.userdomain +'\'+ htblusers.username)) as Displayname, htblagents.agentid FROM         htblnotes INNER JOIN htblusers ON htblnotes.userid = htblusers.userid LEFT OUTER JOIN htblagents ON htblnotes.userid = htblagents.userid WHERE     (htblnotes.ticketid  = @tid) AND htblnotes.notetype <> 3 ORDER BY htblnotes.date " + direction, true, DB.NewDBParameter("@tid", context.Request["tid"]));
                // These four columns are filled per note in the loop: files holds that note's
                // attachment table, edited and appendage record a later edit, and dtype tags the
                // entry.
                notes.Columns.Add("files", typeof(DataTable));
                notes.Columns.Add("edited", typeof(bool));
                notes.Columns.Add("appendage", typeof(string));
                notes.Columns.Add("dtype", typeof(string));

                for (int i = 0; i < notes.Rows.Count; i++)
                {
                    // Every note starts as "1"; the CC check at the end of this iteration may
                    // change it to "-2".
                    notes.Rows[i]["dtype"] = "1";

                    // Load note attachements
                    dt = DB.ExecuteDataset(@"SELECT DISTINCT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblfiles.bithash, htblattachements.mediatype FROM htblnotes
                                                    INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid
                                                    WHERE (htblnotes.ticketid = @tid) AND htblnotes.noteid = @nid",true, DB.NewDBParameter("@tid", context.Request["tid"]), DB.NewDBParameter("@nid", notes.Rows[i]["noteid"]));

                    // A filename containing no dot gets "." plus the extension GetDefaultExtension
                    // returns for its mediatype; a name with a dot anywhere is left unchanged.
                    foreach (DataRow row in dt.Rows)
                    {
                        if (row["filename"].ToString().IndexOf('.') == -1)
                        {
                            row["filename"] = row["filename"] + "." + General.GetDefaultExtension(row["mediatype"].ToString());
                        }
                    }

                    // Each note's cell holds its own attachment table.
                    notes.Rows[i]["files"] = dt;

                    // Parse Inline pictures
                    string filteredData = "";
                    // The rewrite works on the raw note; the result goes back into the row only
                    // after FilterMailNote.
                    string data = notes.Rows[i]["note"].ToString();

                    string contentid = "";

                    int startingplace = 0;
                    int nextpos;
                    // Each pass finds the next src="cid: at or after startingplace. The marker is
                    // 9 characters long, so the content id runs from nextpos + 9 to the next
                    // double quote. Example: in <img src="cid:abc"> the match is at 5 and the
                    // quote at 17, so the id is "abc". The output keeps <img src=" (the first 5 +
                    // 5 = 10 characters), then appends the download URL and a quote, and scanning
                    // resumes at 18.
                    while ((nextpos = data.Substring(startingplace, data.Length - startingplace).IndexOf("src=\"cid:")) > -1)
                    {
                        // IndexOf ran on a substring, so the offset is made absolute here.
                        nextpos = nextpos + startingplace;
                        int endingplace = data.Substring(nextpos + 9).IndexOf('\"') + nextpos + 9;

                        try
                        {
                            // Looks up the stored file uid for this content id within this note.
                            // When no row exists, the exception is swallowed and contentid keeps
                            // its previous value, which is "" before the first successful lookup
                            // in this note.
                            contentid = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", true, DB.NewDBParameter("@p1", data.Substring(nextpos + 9, endingplace - nextpos - 9)), DB.NewDBParameter("@p2", notes.Rows[i]["noteid"])).Rows[0][0].ToString();
                        }
                        catch { }

                        filteredData += data.Substring(startingplace, nextpos + 5 - startingplace) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + contentid + "&nid=" + notes.Rows[i]["noteid"] + "\"";

                        // Skips past the original closing quote, which the quote appended above
                        // replaces.
                        startingplace = endingplace + 1;
                    }

                    // Appends the text after the last match, or the whole note when no match was
                    // found.
                    filteredData += data.Substring(startingplace, data.Length - startingplace);

                    DataTable modified;

                    string appendage = "";

                    // Takes the newest history entry of type 22 for this note, with the name of
                    // its user; any row at all marks the note as edited.
                    modified = DB.ExecuteDataset(@"SELECT TOP 1 htblusers.name, htblhistory.date
                                                                    FROM htblusers INNER JOIN htblhistory ON htblhistory.userid = htblusers.userid 
                                                                    WHERE htblhistory.typeid = 22 AND htblhistory.noteid = @p1 
                                                                    ORDER BY htblhistory.date desc", true, DB.NewDBParameter("@p1", notes.Rows[i]["noteid"]));

                    if (modified.Rows.Count > 0)
                    {
                        notes.Rows[i]["edited"] = true;
                        // The date cast throws when date is DBNull; a DBNull name becomes "".
                        String hname = modified.Rows[0]["name"].ToString();
                        DateTime htime = (DateTime)modified.Rows[0]["date"];
                        // The appendage is HTML: labels are translated with HTML encoding, and the
                        // name and the date, formatted with the current user's DateTimeFormat, are
                        // HTML-encoded.
                        appendage = "<div style=\"margin-top: 10px; margin-bottom: 0px;\"><b>" + Translator.Do("Last Edit By:", Translator.TranslationEncoding.Html) + " </b>" + HttpUtility.HtmlEncode(hname) + " " + Translator.Do("on", Translator.TranslationEncoding.Html) + " " + HttpUtility.HtmlEncode(htime.ToString(User.Current().DateTimeFormat)) + "</div>";
                    }
                    else
                        notes.Rows[i]["edited"] = false;

                    // Notes pass false to FilterMailNote, while the description later passes true.
                    notes.Rows[i]["note"] = HelpdeskActions.FilterMailNote(filteredData, false);
                    notes.Rows[i]["appendage"] = appendage;


                    // If a note is from someone other than the sender or an agent, check if the user is a CC person
                    if (notes.Rows[i]["notetype"].ToString() == "1" && notes.Rows[i]["userid"].ToString() != ticketdetails.Rows[0]["fromuserid"].ToString() && notes.Rows[i]["agentid"].ToString() == "")
                    {
                        // found stays true unless some CC user's userid equals the note's userid.
                        // So only notetype 1 notes from non-agents who are neither the requester
                        // nor a CC user end up with dtype "-2".
                        bool found = true;

                        foreach (DataRow row in ccusers.Rows)
                        {
                            if (row["userid"].ToString() == notes.Rows[i]["userid"].ToString())
                            {
                                found = false;
                                break;
                            }
                        }

                        if (found)
                            notes.Rows[i]["dtype"] = "-2";
                    }
                }

                // Load user stats
                nroftickets = int.Parse(DB.ExecuteScalar("SELECT COUNT(ticketid) FROM htblticket WHERE fromuserid = @p1",true, DB.NewDBParameter("@p1", ticketdetails.Rows[0]["fromuserid"])).ToString());
                // The count includes this ticket. First and last dates are read only when the
                // requester has more than one ticket; otherwise firstticket and lastticket keep
                // the caller's values.
                if (nroftickets > 1)
                {
                    firstticket = (DateTime)DB.ExecuteScalar("SELECT TOP 1 date FROM htblticket WHERE fromuserid = @p1 ORDER BY date ASC",true, DB.NewDBParameter("@p1", ticketdetails.Rows[0]["fromuserid"]));                    
                }
                if (nroftickets > 1)
                {
                    lastticket = (DateTime)DB.ExecuteScalar("SELECT TOP 1 date FROM htblticket WHERE fromuserid = @p1 ORDER BY date DESC",true, DB.NewDBParameter("@p1", ticketdetails.Rows[0]["fromuserid"]));
                }

                // Parse Inline pictures
                string filteredData2 = "";
                // The description gets the same cid rewrite as the notes, using the description
                // note's noteid from the ticket row for both the lookup and the link.
                string data2 = ticketdetails.Rows[0]["description"].ToString();

                string contentid2 = "";

                int startingplace2 = 0;
                int nextpos2;
                // Same 9-character marker arithmetic as the note loop, with a contentid2 that
                // carries over between matches in the same way.
                while ((nextpos2 = data2.Substring(startingplace2, data2.Length - startingplace2).IndexOf("src=\"cid:")) > -1)
                {
                    nextpos2 = nextpos2 + startingplace2;
                    int endingplace2 = data2.Substring(nextpos2 + 9).IndexOf('\"') + nextpos2 + 9;

                    try
                    {
                        contentid2 = DB.ExecuteDataset("select uid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2",true, DB.NewDBParameter("@p1", data2.Substring(nextpos2 + 9, endingplace2 - nextpos2 - 9)), DB.NewDBParameter("@p2", ticketdetails.Rows[0]["noteid"])).Rows[0][0].ToString();
                    }
                    catch { }

                    filteredData2 += data2.Substring(startingplace2, nextpos2 + 5 - startingplace2) + "HelpdeskActions.aspx?action=getattachement&fileuid=" + contentid2 + "&nid=" + ticketdetails.Rows[0]["noteid"] + "\"";

                    startingplace2 = endingplace2 + 1;
                }

                filteredData2 += data2.Substring(startingplace2, data2.Length - startingplace2);
                // The rewritten description replaces the column in the ticket row the caller
                // receives.
                ticketdetails.Rows[0]["description"] = HelpdeskActions.FilterMailNote(filteredData2, true);

                {
                    // upd gets the ticket's updated value, and updated gets the date column. A
                    // DBNull in either makes the cast throw and leaves new DateTime().
                    DateTime upd = new DateTime();
                    try
                    {
                        upd = (DateTime)ticketdetails.Rows[0]["updated"];
                    }
                    catch { }

                    updated = new DateTime();
                    try
                    {
                        updated = (DateTime)ticketdetails.Rows[0]["date"];
                    }
                    catch { }
                    
                    // lastupdater is never null on this path. It is replaced by the newest history
                    // row's user only when date is non-empty and updated differs from it; a ticket
                    // whose updated equals its date keeps the empty table.
                    lastupdater = new DataTable();

                    // Load the last user who updated the ticket
                    if (ticketdetails.Rows[0]["date"].ToString() != "" && upd != updated)
                        lastupdater = DB.ExecuteDataset(@"SELECT TOP 1 htblusers.username, htblusers.userdomain, 
                                                                htblusers.name, htblusers.userdomain AS ADdom, htblusers.username AS ADname, htblhistory.date
                                                                FROM htblusers INNER JOIN htblhistory ON htblusers.userid = htblhistory.userid
                                                                WHERE htblhistory.ticketid = @p1 ORDER BY htblhistory.date DESC",true, DB.NewDBParameter("@p1", ticketdetails.Rows[0]["ticketid"]));

                    // Load assets
                    assets = DB.ExecuteDataset(@"SELECT     htblticketasset.ticketid, htblticketasset.assetid, tblAssets.AssetUnique, tblAssets.Domain, tblAssets.Username, tblAssets.Userdomain, tblAssets.FQDN, tblAssets.IPAddress, tblAssets.IPNumeric, tblAssets.SiteID, tblAssets.Scanserver, tblAssets.OScode, tblAssets.SP, tblAssets.Description, tblAssets.Descriptionlock, tblAssets.Assettype, tblAssets.AssetTypeLock, tblAssets.AssetName, tblAssets.AssetNameLock, tblAssets.Mac, tblAssets.Firstseen, tblAssets.Lastseen, tblAssets.Lasttried, tblAssets.Lasttriggered, tblAssets.LastScheduled, tblAssets.LastActiveScan, tblAssets.LastIPScan, tblAssets.LastBriviVel, tblAssets.LastSaved, tblAssets.Uptime, tblAssets.Memory, tblAssets.NrProcessors, tblAssets.Processor, tblAssets.ServiceVersion, tblAssets.BriviVelVersion, tblAssets.lastWorkgroupScan, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16, tsysAssetTypes.AssetTypeIcon10, tsysAssetTypes.AssetTypeIcon48 FROM         htblticketasset INNER JOIN tblAssets ON htblticketasset.assetid = tblAssets.AssetID INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType WHERE     (htblticketasset.ticketid  = @tid)",true, DB.NewDBParameter("@tid", context.Request["tid"]));

                    // Load schedule
                    schedule = DB.ExecuteDataset(@"SELECT COALESCE(htblusers.name,htblusers.userdomain +'\\'+ htblusers.username) as agentname, htblschedule.createdby, htblschedule.description, htblschedule.title, 
                                                htblschedule.date, htblschedule.scheduleid, htblschedule.status, htblscheduletypes.color FROM htblschedule 
                                                LEFT OUTER JOIN htblagents on htblagents.agentid = htblschedule.createdby 
                                                LEFT OUTER JOIN htblusers on htblagents.userid = htblusers.userid 
                                                INNER JOIN htblscheduletypes ON htblschedule.typeid = htblscheduletypes.typeid WHERE ticketid=@tid AND htblschedule.deleted <> 1",true, DB.NewDBParameter("@tid", context.Request["tid"]));


                    // Agents associated with schedule items
                    agents = DB.ExecuteDataset(@"SELECT COALESCE(htblusers.name,tblADusers.Displayname) as agentname , htblschedule.scheduleid
                         FROM htblagents INNER JOIN
                         htblscheduleagents ON htblagents.agentid = htblscheduleagents.AgentID INNER JOIN
                         htblschedule ON htblscheduleagents.ScheduleID = htblschedule.scheduleid INNER JOIN
                         htblusers ON htblagents.userid = htblusers.userid LEFT OUTER JOIN
                         tblADusers ON htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain INNER JOIN
                         htblticket ON htblschedule.ticketid = htblticket.ticketid WHERE htblticket.ticketid =@tid ",true, DB.NewDBParameter("@tid", context.Request["tid"]));

                    // Load custom fields
                    try
                    {
                        // Because this is inside the try, a DBNull or non-numeric tickettypeid
                        // produces an empty customfields table instead of an exception.
                        int tickettype = int.Parse(ticketdetails.Rows[0]["tickettypeid"].ToString());
                        // Only fields with non-empty data are returned, and non-agents do not get
                        // fields marked agentonly for the ticket's type. daorder is the field's
                        // orderindex for this ticket type, or, when that is null, the orderindex
                        // of a linked field for the same type; sortorder is the secondary sort
                        // key.
                        customfields = DB.ExecuteDataset(@"SELECT htblticketcustomfield.data, htblcustomfields.name, htblcustomfields.type, htblcustomfields.labeltext, htblcustomfields.editable, htblticketcustomfield.fieldid, 
                                                    htblcustomfieldvalues.color, htblcustomfieldvalues.color2, CASE WHEN htbltickettypecustomfield.orderindex IS NULL 
                                                    THEN linkedtypes.orderindex ELSE htbltickettypecustomfield.orderindex END AS daorder
                                                    FROM         htblticketcustomfield INNER JOIN
                                                    htblcustomfields ON htblticketcustomfield.fieldid = htblcustomfields.fieldid INNER JOIN
                                                    htblticket ON htblticketcustomfield.ticketid = htblticket.ticketid LEFT OUTER JOIN
                                                    htbltickettypecustomfield ON htblticket.tickettypeid = htbltickettypecustomfield.tickettypeid AND 
                                                    htblcustomfields.fieldid = htbltickettypecustomfield.fieldid LEFT OUTER JOIN
                                                    htblcustomfieldvalues ON htblcustomfields.fieldid = htblcustomfieldvalues.fieldid AND htblticketcustomfield.data = htblcustomfieldvalues.value

                                                    LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htblcustomfieldvalues.fieldid                                                    
													LEFT OUTER JOIN htblcustomfieldvalues linkedvalues ON linkedvalues.fieldvalueid = htblcustomfieldvaluelinks.fieldvalueid
													LEFT JOIN htblcustomfields linkedfields ON linkedfields.fieldid = linkedvalues.fieldid
													LEFT OUTER JOIN htbltickettypecustomfield linkedtypes ON linkedtypes.fieldid = linkedfields.fieldid AND linkedtypes.tickettypeid=htblticket.tickettypeid

                                                    WHERE     (htblticketcustomfield.ticketid = @tid) AND (htblticketcustomfield.data <> '') AND (htblticketcustomfield.data IS NOT NULL) " + (!User.Current().IsAgent() ? "AND (htbltickettypecustomfield.agentonly = 0 OR htbltickettypecustomfield.agentonly IS NULL) " : "") + "ORDER BY daorder, sortorder",true, DB.NewDBParameter("@tickettype", tickettype), DB.NewDBParameter("@tid", context.Request["tid"]));

                        foreach (DataRow row in customfields.Rows)
                        {
                            // The queried name and labeltext are overwritten with the cached Name
                            // and LabelText entries for the field id.
                            row["name"] = Controllers.CacheController.GetItemFromCache(Enums.CacheItem.HDCustomField, Enums.TranslationAttribute.Name, row["fieldid"].ToString(), null);
                            row["labeltext"] = Controllers.CacheController.GetItemFromCache(Enums.CacheItem.HDCustomField, Enums.TranslationAttribute.LabelText, row["fieldid"].ToString(), null);
                        }
                    }
                    catch
                    {
                        // Any failure while parsing, querying or reading the cache discards
                        // partial results and leaves an empty table.
                        customfields = new DataTable();
                    }

                    // Lists only attachments of the notetype 3 description note, excluding footer
                    // attachments and deleted ones, oldest note first; the other notes'
                    // attachments sit in their own files cells.
                    files = DB.ExecuteDataset(@"SELECT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblattachements.contentid, htblattachements.deleted, 
                                            htblattachements.attachmentid, htblfiles.bithash, htblattachements.noteid, htblattachements.mediatype FROM htblnotes INNER JOIN 
                                            htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid
                                            WHERE (htblnotes.ticketid = @tid) AND htblfiles.fileid NOT IN (SELECT fileid FROM htblfooterattachements) AND htblattachements.deleted = 0 
                                            AND htblnotes.notetype = 3 ORDER BY htblnotes.date ASC",true, DB.NewDBParameter("@tid", context.Request["tid"]));
                }
            }
        }
    }
}
