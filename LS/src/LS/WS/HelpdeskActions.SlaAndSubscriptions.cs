/*
 * Handles helpdesk requests that give tickets a custom SLA deadline, clear it, recompute stored
 * resolve deadlines, serve footer attachment files and manage ticket subscribers. The request
 * handlers read fields from HttpContext.Current.Request, check the current user's rights, update
 * htblticket or htblticketsubscribers, record a history entry through HistoryController and answer
 * with a JsReturnObject serialized to JSON. MakeCustomSLA and SetSLAResolvetime share the
 * business-hours row in Application["businesshours"]. They use one of two date walks: calendar
 * days that skip excluded weekdays, or opening hours per weekday. Durations are carried as a
 * DateTime offset from 1900-01-01, so subtracting that base date recovers the TimeSpan.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.WS.Exclude;
using LS.Enums;
using LS.Exceptions;
using System.Data.SqlClient;
using System.Web.UI.WebControls.Expressions;
using System.Drawing.Imaging;
using System.Net.Mail;
using System.Web.Script.Serialization;
using System.Runtime.Caching;
using System.Net.Mime;


namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Computes one SLA deadline for a ticket and writes it to htblticket. If the ticket has no
        /// type-1 note yet, the first set of day/hour/minute values is used to set slainitial, and
        /// the second set is stored in slaresolved as a raw 1900-based duration. Otherwise the
        /// second set is used to set slaresolved, and slainitial becomes the server time. hours ==
        /// 0 selects the calendar-day walk and writes slabusiness = 0. Any other value of hours
        /// selects the opening-hours walk and writes slabusiness = 1.
        /// </summary>
        private static void MakeCustomSLA(int ticketid, string slaname, int hours, int sladay1, int slahour1, int slaminute1, int sladay2, int slahour2, int slaminute2, bool nowdate)
        {
            // The row holds, for each weekday prefix (sun..sat), a "not" flag plus opening and
            // closing times in the columns "xxx" and "xxx2".
            DataRow sla = (DataRow)HttpContext.Current.Application["businesshours"];
            // If every weekday is excluded, both walks below would add days forever without
            // consuming any time, so the method leaves the ticket unchanged.
            if (bool.Parse(sla["sunnot"].ToString()) && bool.Parse(sla["monnot"].ToString()) && bool.Parse(sla["tuenot"].ToString()) && bool.Parse(sla["wednot"].ToString()) && bool.Parse(sla["thunot"].ToString()) && bool.Parse(sla["frinot"].ToString()) && bool.Parse(sla["satnot"].ToString()))
            {
                return;
            }

            bool[] notallowed;
            string day;


            // Whether this query returns a row decides which of the two duration sets is used and
            // which SLA column receives the computed date.
            DataTable dt = DB.ExecuteDataset("SELECT TOP 1 date from htblnotes WHERE notetype = 1 AND ticketid = @p1 ORDER BY date ASC", DB.NewDBParameter("@p1", ticketid));
            // Also fetches the database server's current time so that nowdate uses the server
            // clock. Rows[0] throws if the ticket does not exist.
            DataRow dx = DB.ExecuteDataset("SELECT date, GETDATE() AS datenow FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", ticketid)).Rows[0];


            DateTime start;
            TimeSpan totSpan;
            Dictionary<HistoryItem, object> parameters;


            if (hours == 0)
            {
                // Converts days, hours and minutes into a TimeSpan through the base date. Example:
                // 1 day, 2 hours, 30 minutes gives 1440 + 120 + 30 = 1590 minutes, which is
                // 1.02:30.
                totSpan = DateTime.Parse("1900-01-01 00:00:00.000").AddMinutes((dt.Rows.Count == 0 ? slaminute1 + (slahour1 * 60) + (sladay1 * 24 * 60) : slaminute2 + (slahour2 * 60) + (sladay2 * 24 * 60))) - DateTime.Parse("1900-01-01 00:00:00.000");
                // The start is the server time when nowdate is set. Otherwise it is the ticket's
                // creation date when no note exists, or the earliest note's date when one does.
                start = (nowdate ? (DateTime)dx["datenow"] : dt.Rows.Count == 0 ? (DateTime)dx["date"] : (DateTime)dt.Rows[0]["date"]);

                // The array is indexed by (int)DayOfWeek, where Sunday is 0, so the order must
                // stay Sunday through Saturday.
                notallowed = new bool[] {
                    bool.Parse(sla["sunnot"].ToString()),
                    bool.Parse(sla["monnot"].ToString()),
                    bool.Parse(sla["tuenot"].ToString()),
                    bool.Parse(sla["wednot"].ToString()),
                    bool.Parse(sla["thunot"].ToString()),
                    bool.Parse(sla["frinot"].ToString()),
                    bool.Parse(sla["satnot"].ToString()) };

                // Whole days are consumed only on allowed days, and the final part of a day is
                // added as-is. Example: a 1.02:30 span starting Friday 10:00, with Saturday and
                // Sunday excluded, uses Friday's day and lands on Saturday 10:00. Saturday and
                // Sunday are skipped to Monday 10:00, and the remaining 2:30 gives Monday 12:30.
                while (totSpan.Ticks > 0)
                {
                    // An excluded day moves the start forward without reducing the remaining span.
                    if (notallowed[(int)start.DayOfWeek])
                    {
                        start = start.AddDays(1);
                    }
                    else if (totSpan.TotalHours >= 24)
                    {
                        totSpan = totSpan.Add(new TimeSpan(-1, 0, 0, 0));
                        start = start.AddDays(1);                        
                    }
                    else
                    {
                        // Less than a day is left, so the rest is added directly and the loop
                        // ends.
                        start = start.Add(totSpan);
                        totSpan = new TimeSpan(0, 0, 0, 0);
                    }                
                }


                // Round to next 'not not-allowed' day
                while(notallowed[(int)start.DayOfWeek])
                {
                    // The last partial add can cross midnight into an excluded day. A zero span
                    // can also start on one. Example: Friday 20:00 plus 6 hours is Saturday 02:00,
                    // which moves to Monday 02:00 when weekends are excluded.
                    start = start.AddDays(1);
                }


                // When a note exists, the computed date is the resolve deadline and resolvecalc is
                // 1. Otherwise it is the first-response deadline and resolvecalc is 0.
                if (dt.Rows.Count > 0)
                {
                    // Update Resolve Time and Name
                    DB.ExecuteNonQuery("UPDATE htblticket SET slainitial = GETDATE(), slaresolved = @p2, slaname = @p3, resolvecalc = 1, slabusiness = 0 WHERE ticketid = @id", DB.NewDBParameter("@p2", start), DB.NewDBParameter("@p3", slaname), DB.NewDBParameter("@id", ticketid));
                }
                else
                {
                    // Update First Response Time and Name
                    DB.ExecuteNonQuery("UPDATE htblticket SET slainitial = @p1, slaresolved = @p2, slaname = @p3, resolvecalc = 0, slabusiness = 0 WHERE ticketid = @id", DB.NewDBParameter("@p1", start), DB.NewDBParameter("@p2", DateTime.Parse("1900-01-01 00:00:00.000").AddMinutes(slaminute2 + (slahour2 * 60) + (sladay2 * 24 * 60))), DB.NewDBParameter("@p3", slaname), DB.NewDBParameter("@id", ticketid));
                }
            }
            else
            {
                // Same duration choice as the calendar branch, but here the time is consumed only
                // inside each day's opening hours.
                totSpan = DateTime.Parse("1900-01-01 00:00:00.000").AddMinutes((dt.Rows.Count == 0 ? slaminute1 + (slahour1 * 60) + (sladay1 * 24 * 60) : slaminute2 + (slahour2 * 60) + (sladay2 * 24 * 60))) - DateTime.Parse("1900-01-01 00:00:00.000");
                start = (nowdate ? (DateTime)dx["datenow"] : dt.Rows.Count == 0 ? (DateTime)dx["date"] : (DateTime)dt.Rows[0]["date"]);

                // Example: opening hours are 08:00 to 17:00 and 10 hours are needed from Monday
                // 07:00. Monday is clamped to 08:00, and its 9 hours leave 1 hour. Tuesday starts
                // at 00:00, is clamped to 08:00, and the result is Tuesday 09:00.
                while (totSpan.Ticks > 0)
                {
                    // Monday is the default because it is the only weekday the switch does not
                    // list.
                    day = "mon";
                    switch (start.DayOfWeek)
                    {
                        case System.DayOfWeek.Tuesday:
                            day = "tue";
                            break;
                        case System.DayOfWeek.Wednesday:
                            day = "wed";
                            break;
                        case System.DayOfWeek.Thursday:
                            day = "thu";
                            break;
                        case System.DayOfWeek.Friday:
                            day = "fri";
                            break;
                        case System.DayOfWeek.Saturday:
                            day = "sat";
                            break;
                        case System.DayOfWeek.Sunday:
                            day = "sun";
                            break;
                    }

                    // These casts require both the opening and closing columns for the day to hold
                    // DateTime values. Only their hour and minute are used.
                    DateTime t1 = (DateTime)sla[day], t2 = (DateTime)sla[day + "2"];

                    // An excluded day consumes nothing, and control falls through to the advance
                    // to the next midnight.
                    if (!bool.Parse(sla[day + "not"].ToString()))
                    {
                        // Moves a start that is before opening time up to opening time. Seconds
                        // are dropped in both branches, so each day's arithmetic runs on whole
                        // minutes.
                        if (start.Hour < t1.Hour)
                            start = new DateTime(start.Year, start.Month, start.Day, t1.Hour, (start.Minute < t1.Minute ? t1.Minute : start.Minute), 0);
                        else
                            start = new DateTime(start.Year, start.Month, start.Day, start.Hour, (start.Hour == t1.Hour && start.Minute < t1.Minute ? t1.Minute : start.Minute), 0);

                        // The closing time on the same calendar date as start.
                        DateTime stopDate = new DateTime(start.Year, start.Month, start.Day, t2.Hour, t2.Minute, 0);
                        // A start at or after closing consumes nothing from this day.
                        if (start < stopDate)
                        {
                            TimeSpan diffstop = stopDate - start;

                            // The remaining time fits before closing, so the deadline falls today.
                            if (diffstop >= totSpan)
                            {
                                start = start.Add(totSpan);
                                totSpan = new TimeSpan(0);
                                // Leaving here keeps the deadline from being moved on to the next
                                // midnight by the step after the if block.
                                break;
                            }
                            else
                                totSpan -= diffstop;
                        }
                    }

                    // The next day starts at midnight so that the clamp above moves it to that
                    // day's opening time.
                    start = start.AddDays(1);
                    start = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);                   
                }

                // Same column choice as the calendar branch, but slabusiness is 1 so that
                // SetSLAResolvetime later walks opening hours for this ticket.
                if (dt.Rows.Count > 0)
                {
                    // Update Resolve Time and Name
                    DB.ExecuteNonQuery("UPDATE htblticket SET slainitial = GETDATE(), slaresolved = @p2, slaname = @p3, resolvecalc = 1, slabusiness = 1 WHERE ticketid = @id", DB.NewDBParameter("@p2", start), DB.NewDBParameter("@p3", slaname), DB.NewDBParameter("@id", ticketid));
                }
                else
                {
                    // Update First Response Time and Name
                    DB.ExecuteNonQuery("UPDATE htblticket SET slainitial = @p1, slaresolved = @p2, slaname = @p3, resolvecalc = 0, slabusiness = 1 WHERE ticketid = @id", DB.NewDBParameter("@p1", start), DB.NewDBParameter("@p2", DateTime.Parse("1900-01-01 00:00:00.000").AddMinutes(slaminute2 + (slahour2 * 60) + (sladay2 * 24 * 60))), DB.NewDBParameter("@p3", slaname), DB.NewDBParameter("@id", ticketid));
                }
            }


            // Insert ticket history
            parameters = new Dictionary<HistoryItem, object>
            {
                { HistoryItem.AgentID, User.Current().AgentID },
                { HistoryItem.Action, slaname },
                { HistoryItem.Status, 1 }
            };

            // One history entry is written per ticket, carrying the acting agent and the
            // (HTML-encoded) SLA name.
            LS.Controllers.HistoryController.InsertHistory(HistoryType.CustomSLAadded, ticketid, parameters);
        }


        /// <summary>
        /// Request handler that applies one custom SLA to several tickets. All tickets are checked
        /// for rights first, and only if every check passes does MakeCustomSLA run for each ticket.
        /// Any parse, rights or database exception becomes an error message in the JSON reply.
        /// </summary>
        private static void CustomSLA()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int ticketid;
            JsReturnObject result = new JsReturnObject();

            try
            {
                // The name is HTML-encoded before it is stored and used in history, so the
                // database holds the encoded form.
                string slaname = HttpUtility.HtmlEncode(context.Request["slaname"]);
                // MakeCustomSLA only compares hours with zero to choose the calendar or
                // opening-hours walk.
                int hours = int.Parse(context.Request["hours"]);

                int sladay1 = int.Parse(context.Request["sladay1"]);
                int slahour1 = int.Parse(context.Request["slahour1"]);
                int slaminute1 = int.Parse(context.Request["slaminute1"]);

                int sladay2 = int.Parse(context.Request["sladay2"]);
                int slahour2 = int.Parse(context.Request["slahour2"]);
                int slaminute2 = int.Parse(context.Request["slaminute2"]);

                // A checkbox posts "on" when it is ticked. Any other value, or a missing field,
                // means false.
                bool nowdate = context.Request["nowdate"] == "on";

                var ser = new JavaScriptSerializer();
                // The field name comes from Translator.Do("Ok"). Only the dictionary keys are
                // used, as ticket ids, and the values are ignored.
                Dictionary<string, string> tickets = ser.Deserialize<Dictionary<string, string>>(context.Request[Translator.Do("Ok")]);

                StringBuilder norights = new StringBuilder();
                bool allRightsGranted = true;

                // The rights checks are skipped only when the domain is ".." and the user name is
                // "unauthenticated" (case-insensitive), both at once.
                if (User.Current().UserDomain != ".." || User.Current().UserName.ToLower() != "unauthenticated")
                {
                    foreach (var item in tickets)
                    {
                        ticketid = int.Parse(item.Key);

                        // True when the agent belongs to one of the ticket's teams with webroleid
                        // 2.
                        bool HasEditIn = DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam \n" +
                                                            "JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid \n" +
                                                            "WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3", DB.NewDBParameter("@p3", ticketid), DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;

                        // True when the agent belongs to any of the ticket's teams, whatever the
                        // role.
                        bool HasUpdateRights = DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam \n" +
                                                                "JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid \n" +
                                                                "WHERE htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3", DB.NewDBParameter("@p3", ticketid), DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;

                        // Missing edit rights are collected so that all such tickets are reported
                        // together. With edit rights, the user needs team membership plus the
                        // AlterSla permission, or else the webroleid 2 membership.
                        if (!LS.Controllers.TicketController.HasEditRights(ticketid))
                        {
                            norights.Append("#" + ticketid + ", ");
                            allRightsGranted = false;
                        }

                        else if (!(HasUpdateRights && User.Current().IsInRole(Permission.AlterSla)))
                        {
                            // This failure is thrown immediately, before any other tickets are
                            // checked.
                            if (!HasEditIn)
                                throw new CustomException("No permission to alter the sla.", "");
                        }

                    }
                }

                // The trailing ", " is trimmed from the list. Example: tickets 5 and 9 give "#5,
                // #9, ", which becomes "#5, #9".
                if (!allRightsGranted)
                    throw new CustomException("You have no edit rights to ticket: " + norights.ToString().TrimEnd(new char[] { ',', ' ' }), "");


                // This loop is reached only after every ticket passed the checks above, so a
                // rights failure leaves all tickets unchanged.
                foreach (var item in tickets)
                {
                    MakeCustomSLA(int.Parse(item.Key), slaname, hours, sladay1, slahour1, slaminute1, sladay2, slahour2, slaminute2, nowdate);
                }

            }
            catch (Exception ex)
            {
                // The exception is logged, and its message is returned to the client in Emsg.
                ErrorLogging.LogToFile(ex, "");
                result.Error = true;
                result.Emsg = ex.Message;
            }

            // The JSON reply is written on both success and error.
            p.Response.Write(result.GetJson());
        }


        /// <summary>
        /// Streams a stored helpdesk file as a download named after its footer attachment entry.
        /// Any failure, including a missing fileuid field, ends in an empty 404 response.
        /// </summary>
        private static void GetFooterAttachement()
        {
            HttpContext context = HttpContext.Current;

            try
            {
                // A missing "fileuid" field throws here, and the outer catch turns that into a
                // 404.
                string fileuid = context.Request["fileuid"].Trim();

                object ox;

                try
                {
                    // The current user's own footer attachment name is preferred.
                    ox = DB.ExecuteScalar("SELECT TOP 1 htblfooterattachements.filename FROM htblfiles INNER JOIN\n" +
                                            "htblfooterattachements ON htblfiles.fileid = htblfooterattachements.fileid\n" +
                                            "WHERE (htblfiles.uid = @p2) AND (htblfooterattachements.userid = @p1)", true, DB.NewDBParameter("@p1", User.Current().UserID), DB.NewDBParameter("@p2", fileuid));

                    if (ox == null)
                    {
                        // The fallback is an entry with no owner (userid IS NULL).
                        ox = DB.ExecuteScalar("SELECT TOP 1 htblfooterattachements.filename FROM htblfiles INNER JOIN\n" +
                                            "htblfooterattachements ON htblfiles.fileid = htblfooterattachements.fileid\n" +
                                            "WHERE (htblfiles.uid = @p2) AND (htblfooterattachements.userid IS NULL)", true, DB.NewDBParameter("@p2", fileuid));
                    }

                    if (ox == null)
                    {
                        // Without a matching entry, or if a query fails, the download is named
                        // after the uid itself.
                        ox = fileuid;
                    }

                }
                catch { ox = fileuid; }



                // The trailing backslash is trimmed so that joining with "\\" does not double the
                // separator. The file path is always built from the uid, never from the display
                // name.
                string basedir = FolderMethods.GetPath(LSFolder.HelpdeskFiles).TrimEnd(new char[] { '\\' });
                string dir = basedir + "\\" + fileuid;
                // The file must resolve inside the helpdesk folder and must exist. Otherwise the
                // thrown exception leads to the 404 branch.
                if (!IsInsideFolder(basedir, dir) || !File.Exists(dir))
                    throw new CustomException("file not found on fileserver...", "");

                context.Response.Clear();
                // For Internet Explorer browser types, the file name is percent-escaped. Other
                // browsers get the name unescaped inside quotes.
                if (context.Request.Browser.Type.ToUpper().Contains("INTERNETEXPLORER") || context.Request.Browser.Type.ToUpper().Contains("IE"))
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Uri.EscapeDataString(ox.ToString()) + "\"");
                else
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + ox + "\"");

                context.Response.ContentType = "application/octet-stream";
                // TransmitFile writes the file to the response without buffering it in memory.
                context.Response.TransmitFile(dir);
                context.Response.Flush();

            }
            catch
            {
                // Any output already buffered is discarded before the 404 is sent, and
                // Response.End stops the request.
                context.Response.Clear();
                context.Response.StatusCode = 404;
                context.Response.End();
            }
        }



        /// <summary>
        /// Turns stored SLA durations into deadlines for every row of the given table, then writes
        /// each one to slaresolved with resolvecalc = 1. Each row must provide slabusiness,
        /// slaresolvedX (a 1900-based duration), notedate and ticketid. slabusiness chooses between
        /// the calendar-day walk and the opening-hours walk, which work as in MakeCustomSLA.
        /// </summary>
        internal static void SetSLAResolvetime(DataTable tickets)
        {
            DataRow sla = (DataRow)HttpContext.Current.Application["businesshours"];
            // As in MakeCustomSLA, when every weekday is excluded the loops could never finish, so
            // no row is updated.
            if (bool.Parse(sla["sunnot"].ToString()) && bool.Parse(sla["monnot"].ToString()) && bool.Parse(sla["tuenot"].ToString()) && bool.Parse(sla["wednot"].ToString()) && bool.Parse(sla["thunot"].ToString()) && bool.Parse(sla["frinot"].ToString()) && bool.Parse(sla["satnot"].ToString()))
            {
                return;
            }

            bool[] notallowed;
            string day;

            DateTime start, mainTime;
            TimeSpan totSpan, s;


            foreach (DataRow ro in tickets.Rows)
            {
                // Reset for each row, so a value left from an earlier ticket is never written.
                mainTime = DateTime.Parse("1900-01-01 00:00:00.000");

                // Rows whose slabusiness is false use calendar days that skip excluded weekdays.
                if (!bool.Parse(ro["slabusiness"].ToString()))
                {
                    // Recovers the duration by subtracting the base date. Example: 1900-01-02
                    // 04:00 gives 1.04:00.
                    totSpan = (DateTime)ro["slaresolvedX"] - DateTime.Parse("1900-01-01 00:00:00.000");
                    // The deadline is counted from the row's notedate.
                    start = (DateTime)ro["notedate"];

                    notallowed = new bool[] {
                        bool.Parse(sla["sunnot"].ToString()),
                        bool.Parse(sla["monnot"].ToString()),
                        bool.Parse(sla["tuenot"].ToString()),
                        bool.Parse(sla["wednot"].ToString()),
                        bool.Parse(sla["thunot"].ToString()),
                        bool.Parse(sla["frinot"].ToString()),
                        bool.Parse(sla["satnot"].ToString()) };

                    while (totSpan.Ticks > 0)
                    {
                        if (notallowed[(int)start.DayOfWeek])
                        {
                            start = start.AddDays(1);
                        }
                        else if (totSpan.TotalHours >= 24)
                        {
                            totSpan = totSpan.Add(new TimeSpan(-1, 0, 0, 0));
                            start = start.AddDays(1);
                        }
                        else
                        {
                            start = start.Add(totSpan);
                            totSpan = new TimeSpan(0, 0, 0, 0);
                        }
                    }


                    // Round to next 'not not-allowed' day
                    while (notallowed[(int)start.DayOfWeek])
                    {
                        start = start.AddDays(1);
                    }
                    
                    // Example: a 1.04:00 span from Thursday 09:00, with weekends excluded, gives
                    // Friday 13:00.
                    mainTime = start;
                }
                else
                {
                    // Defaults to the base date, which makes the duration zero.
                    DateTime dtt = DateTime.Parse("1900-01-01 00:00:00.000");
                    try
                    {
                        // A value that is not a DateTime, such as DBNull, fails the cast. The
                        // exception is swallowed, and the duration stays zero.
                        dtt = (DateTime)ro["slaresolvedX"];
                    }
                    catch { }

                    s = dtt - DateTime.Parse("1900-01-01 00:00:00.000");
                    start = (DateTime)ro["notedate"];

                    // No SLA-time                    
                    if (s.Ticks == 0)
                    {
                        // With a zero duration, the deadline is the database server's current
                        // time.
                        mainTime = (DateTime)DB.ExecuteScalar("SELECT GETDATE()");
                    }
                    else
                    {
                        // This loop has no break. It ends when s reaches zero, so the deadline
                        // must be saved before start is moved on.
                        while (s.Ticks > 0)
                        {
                            day = "mon";
                            switch (start.DayOfWeek)
                            {
                                case System.DayOfWeek.Tuesday:
                                    day = "tue";
                                    break;
                                case System.DayOfWeek.Wednesday:
                                    day = "wed";
                                    break;
                                case System.DayOfWeek.Thursday:
                                    day = "thu";
                                    break;
                                case System.DayOfWeek.Friday:
                                    day = "fri";
                                    break;
                                case System.DayOfWeek.Saturday:
                                    day = "sat";
                                    break;
                                case System.DayOfWeek.Sunday:
                                    day = "sun";
                                    break;
                            }

                            DateTime t1 = (DateTime)sla[day], t2 = (DateTime)sla[day + "2"];

                            if (!bool.Parse(sla[day + "not"].ToString()))
                            {
                                if (start.Hour < t1.Hour)
                                    start = new DateTime(start.Year, start.Month, start.Day, t1.Hour, (start.Minute < t1.Minute ? t1.Minute : start.Minute), 0);
                                else
                                    start = new DateTime(start.Year, start.Month, start.Day, start.Hour, (start.Hour == t1.Hour && start.Minute < t1.Minute ? t1.Minute : start.Minute), 0);

                                DateTime stopDate = new DateTime(start.Year, start.Month, start.Day, t2.Hour, t2.Minute, 0);
                                if (start < stopDate)
                                {
                                    TimeSpan diffstop = stopDate - start;

                                    // The remaining time fits before closing. Setting s to zero
                                    // ends the loop after this pass.
                                    if (diffstop >= s)
                                    {
                                        start += s;
                                        s = new TimeSpan(0);
                                    }
                                    else
                                        s -= diffstop;
                                }
                            }

                            // Saved before start moves on to the next midnight, so the final pass
                            // keeps the deadline inside opening hours instead of the following
                            // day.
                            mainTime = start;

                            start = start.AddDays(1);
                            start = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
                        }
                    }
                }

                // Written for every row, in both modes.
                DB.ExecuteNonQuery("UPDATE htblticket SET slaresolved = @p1, resolvecalc = 1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", mainTime), DB.NewDBParameter("@p2", ro["ticketid"]));
            }
        }

        /// <summary>
        /// Request handler that clears the SLA from a list of tickets. It uses the same
        /// all-tickets-first rights check as CustomSLA, then for each ticket nulls the SLA dates,
        /// blanks the name and adds a history entry.
        /// </summary>
        private static void RemoveSLA()
        {
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject result = new JsReturnObject();

            try
            {
                // Ids arrive as "12|15|20". An empty or non-numeric part throws here, before the
                // agent check, and is reported as an error.
                var ids = context.Request["ticks"].Split(new char[] { '|' }).Select(s => int.Parse(s)).ToList();

                // Users who are not agents are refused before any ticket is examined.
                if (!User.Current().IsAgent())
                    throw new CustomException("No permission to adjust SLA.", "");

                StringBuilder norights = new StringBuilder();
                bool allRightsGranted = true;

                // Same skip rule and per-ticket checks as in CustomSLA.
                if (User.Current().UserDomain != ".." || User.Current().UserName.ToLower() != "unauthenticated")
                    foreach (var ticketid in ids)
                    {
                        bool HasEditIn = DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam \n" +
                                                            "JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid \n" +
                                                            "WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3", DB.NewDBParameter("@p3", ticketid), DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;

                        bool HasUpdateRights = DB.ExecuteDataset("SELECT htblagentteam.webroleid FROM htblagentteam \n" +
                                                                "JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid \n" +
                                                                "WHERE htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3", DB.NewDBParameter("@p3", ticketid), DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;

                        if (!LS.Controllers.TicketController.HasEditRights(ticketid))
                        {
                            norights.Append("#" + ticketid + ", ");
                            allRightsGranted = false;
                        }

                        else if (!(HasUpdateRights && User.Current().IsInRole(Permission.AlterSla)))
                        {
                            if (!HasEditIn)
                                throw new CustomException("No permission to alter the sla.", "");
                        }
                    }

                // Nothing is cleared unless every ticket has edit rights.
                if (!allRightsGranted)
                    throw new CustomException("You have no edit rights to ticket: " + norights.ToString().TrimEnd(new char[] { ',', ' ' }), "");


                // slainitial and slaresolved become NULL and slaname becomes an empty string.
                // slabusiness is left as it was.
                foreach (var ticketid in ids)
                {
                    // Update Resolve Time and Name
                    DB.ExecuteNonQuery("UPDATE htblticket SET slainitial = @p1, slaresolved = @p2, slaname = @p3, resolvecalc = 0 WHERE ticketid = @px",
                            DB.NewDBParameter("@p1", DBNull.Value),
                            DB.NewDBParameter("@p2", DBNull.Value),
                            DB.NewDBParameter("@p3", ""),
                            DB.NewDBParameter("@px", ticketid));

                    // Insert ticket history
                    Dictionary<HistoryItem, object> parameters = new Dictionary<HistoryItem, object>
                    {       
                        { HistoryItem.AgentID, User.Current().AgentID },
                        { HistoryItem.Status, 1 }
                    };

                    // A history entry is written per cleared ticket.
                    LS.Controllers.HistoryController.InsertHistory(HistoryType.SLARemoved, ticketid, parameters);
                }

            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "");
                result.Error = true;
                result.Emsg = ex.Message;
            }

            p.Response.Write(result.GetJson());
        }




        /// <summary>
        /// Request handler that subscribes one or more agents to a ticket with a given subscription
        /// type. Each new pair is inserted and gets a history entry.
        /// </summary>
        private static void AddSubscription()
        {

            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject result = new JsReturnObject();


            try
            {
                // Ticket id.
                int id = int.Parse(context.Request["id"]);

                int type = int.Parse(context.Request["type"]);

                // Agent ids arrive comma-separated. For example, "3,7" gives agents 3 and 7.
                var agentids = context.Request["agentid"].Split(new char[] { ',' }).Select(s => int.Parse(s)).ToList();


                // Without the AlterSubscribers permission nothing is inserted, and the reply still
                // reports success.
                if (User.Current().IsInRole(Permission.AlterSubscribers))
                    foreach (var agentid in agentids)
                    {
                        // An agent who is already subscribed is skipped, and the type of that
                        // existing subscription is not changed.
                        if (DB.ExecuteDataset("SELECT ticketid FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2", DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", agentid)).Rows.Count == 0)
                        {
                            DB.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)", DB.NewDBParameter("@p1", id), DB.NewDBParameter("@p2", agentid), DB.NewDBParameter("@p3", type));

                            Dictionary<HistoryItem, object> parameters = new Dictionary<HistoryItem, object>
                            {
                                { HistoryItem.AgentID2, agentid},
                                { HistoryItem.Type, type }
                            };

                            LS.Controllers.HistoryController.InsertHistory(HistoryType.SubscriberAdded, id, parameters);
                        }
                    }

                // Runs even when nothing was inserted, clearing the current user's cached
                // notification for the ticket.
                User.Current().Cache.RemoveNotificationByTicketid(id);

            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "");
                result.Error = true;
                result.Emsg = ex.Message;
            }

            p.Response.Write(result.GetJson());
        }

        /// <summary>
        /// Request handler that deletes or retypes one existing subscription, identified by its
        /// subscriberid. It requires the AlterSubscribers permission and does nothing if no
        /// subscription row is found.
        /// </summary>
        private static void Altersubscription()
        {
            DataTable dt;
            JsReturnObject result = new JsReturnObject();


            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            int id, type;
            JsHelpdeskCache cache;

            try
            {
                // In this handler, id is a subscriberid rather than a ticket id.
                id = int.Parse(context.Request["id"]);

                type = int.Parse(context.Request["type"]);

                if (User.Current().IsInRole(Permission.AlterSubscribers))
                {
                    // Reads the agent and ticket of the subscription before it is changed, so the
                    // history entry and the cache removal can still use them after a delete.
                    dt = DB.ExecuteDataset("SELECT agentid, ticketid FROM htblticketsubscribers WHERE subscriberid = @p1", DB.NewDBParameter("@p1", id));
                    if (dt.Rows.Count != 0)
                    {
                        cache = User.Current().Cache;

                        // Type 0 means remove the subscription. Any other value becomes its new
                        // type.
                        if (type == 0)
                        {
                            DB.ExecuteNonQuery("DELETE FROM htblticketsubscribers WHERE subscriberid = @p1", DB.NewDBParameter("@p1", id));

                            Dictionary<HistoryItem, object> parameters = new Dictionary<HistoryItem, object>
                            {       
                                { HistoryItem.AgentID, User.Current().AgentID },
                                { HistoryItem.AgentID2, dt.Rows[0]["agentid"] },
                                { HistoryItem.Status, 1 }
                            };

                            LS.Controllers.HistoryController.InsertHistory(HistoryType.Subscriberremoved, (int)(dt.Rows[0]["ticketid"] ?? 0), parameters);


                            // Remove notification
                            cache.RemoveNotificationByTicketid((int)dt.Rows[0]["ticketid"]);
                        }

                        else
                        {
                            // The new type is stored as given, and the history entry records it.
                            DB.ExecuteNonQuery("UPDATE htblticketsubscribers SET [type] = @p1 WHERE subscriberid = @p2", DB.NewDBParameter("@p1", type), DB.NewDBParameter("@p2", id));

                            Dictionary<HistoryItem, object> parameters = new Dictionary<HistoryItem, object>
                            {       
                                { HistoryItem.AgentID, User.Current().AgentID },
                                { HistoryItem.AgentID2, dt.Rows[0]["agentid"] },
                                { HistoryItem.Type, type },
                                { HistoryItem.Status, 1 }
                            };

                            LS.Controllers.HistoryController.InsertHistory(HistoryType.Subscribertypealtered, (int)(dt.Rows[0]["ticketid"] ?? 0), parameters);
                        }


                        // Remove client notification
                        cache.RemoveNotificationByTicketid((int)dt.Rows[0]["ticketid"]);

                    }
                }

            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "");
                result.Error = true;
                result.Emsg = ex.Message;
            }

            // The JSON reply is written whether the request succeeded, failed, or changed nothing.
            p.Response.Write(result.GetJson());
        }
    }
}
