/*
 * Computes SLA deadlines for helpdesk tickets and stores them, counts business minutes between two
 * times, rewrites mail notes by linking ticket numbers and folding quoted reply text, stores a
 * ticket filter from request values in the user's tabs, and moves ticket SLA deadlines on request.
 * SetTicketsSLA and getMinutesInBusinessHours both read a business-hours row whose per-day columns
 * are a start time, an end time (suffix "2") and a "not" flag for non-working days. FilterMailNote
 * calls AddTicketIDLink, which walks the HTML tree and passes text to ReplaceInPartialString; both
 * share a ref counter that caps the number of links made. ChangeSLA writes to the slainitial or
 * slaresolved column depending on the resolvecalc flag that SetTicketsSLA stores.
 */
#region Imports


using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Web.Script.Serialization;

#endregion

namespace LS.WS {
   public partial class HelpdeskActions {

      #region SLA
      /// <summary>
      /// For each open ticket, picks the first matching enabled SLA and derives a deadline by
      /// adding the SLA duration to a start time, skipping non-working days or time outside
      /// business hours, then writes the result back to both the row and htblticket. With usenow
      /// the start is the database's current time; otherwise it is the ticket date, or the answer
      /// date once answered.
      /// </summary>
      internal static void SetTicketsSLA(DataTable tickets,bool usenow= false) {
         var businesshours = (DataRow)HttpContext.Current.Application["businesshours"];
         // Everything is skipped when every day is flagged as non-working; the day-skipping loops
         // below would never end in that case.
         if (!(bool.Parse(businesshours["sunnot"].ToString()) && bool.Parse(businesshours["monnot"].ToString())
            && bool.Parse(businesshours["tuenot"].ToString()) && bool.Parse(businesshours["wednot"].ToString())
            && bool.Parse(businesshours["thunot"].ToString()) && bool.Parse(businesshours["frinot"].ToString())
            && bool.Parse(businesshours["satnot"].ToString()))) {
            foreach (DataRow ticket in tickets.Rows) {
               // Tickets with state "1" are treated as closed and keep their stored SLA values.
               if (ticket["ticketstateid"].ToString() != "1") {   //not closed
                  // Each criterion table either matches the ticket or has no row for the SLA (the
                  // LEFT JOIN gives NULL), so an SLA with no criteria matches every ticket.
                  // Company and department use LIKE; the lowest sortorder wins. GETDATE() is read
                  // here so "now" comes from the database clock.
                  DataTable SLA = DB.ExecuteDataset(@"SELECT TOP 1 htblsla.slaid, htblsla.name, htblsla.hours, htblsla.initial, htblsla.resolved, GETDATE() AS datenow                                   
                                        FROM htblsla 
                                        LEFT JOIN htblslatickettypes ON htblsla.slaid = htblslatickettypes.slaid 
                                        LEFT JOIN htblsladepartments ON htblsla.slaid = htblsladepartments.slaid 
                                        LEFT JOIN htblslacompanies ON htblsla.slaid = htblslacompanies.slaid 
                                        LEFT JOIN htblslausers ON htblsla.slaid = htblslausers.slaid 
                                        LEFT JOIN htblslapriorities ON htblsla.slaid = htblslapriorities.slaid 
                                        LEFT JOIN htblslasource ON htblsla.slaid = htblslasource.slaid 
                                        WHERE (htblslasource.sourceid = @p1 OR htblslasource.sourceid IS NULL) AND (htblslapriorities.priority = @p2 OR htblslapriorities.priority IS NULL) AND 
                                        (htblslausers.userid = @p3 OR htblslausers.userid IS NULL) AND (htblslacompanies.company LIKE @p4 OR htblslacompanies.company IS NULL) AND 
                                        (htblsladepartments.department LIKE @p5 OR htblsladepartments.department IS NULL) AND (htblslatickettypes.tickettypeid = @p6 OR htblslatickettypes.tickettypeid IS NULL)
                                        AND htblsla.enabled = 1 ORDER BY sortorder ASC", DB.NewDBParameter("@p1", ticket["sourceid"]),
                     DB.NewDBParameter("@p2", ticket["priority"]), DB.NewDBParameter("@p3", ticket["fromuserid"]), DB.NewDBParameter("@p4", ticket["company"]),
                     DB.NewDBParameter("@p5", ticket["department"]), DB.NewDBParameter("@p6", ticket["tickettypeid"]));
                  // A ticket counts as answered when it has a note of type 1 written by a user
                  // other than the ticket's sender.
                  DataTable answered = DB.ExecuteDataset(@"SELECT TOP 1 htblnotes.date FROM htblnotes JOIN htblticket ON htblnotes.ticketid = htblticket.ticketid AND 
                                                            htblnotes.userid <> htblticket.fromuserid WHERE (htblnotes.notetype = 1) AND htblnotes.ticketid = @p1", DB.NewDBParameter("@p1", ticket["ticketid"]));
                  if (SLA.Rows.Count > 0) {

                     // SLA durations are stored as datetimes counted from 1900-01-01, so
                     // subtracting that base gives the span; for example 1900-01-02 04:00 gives 28
                     // hours. Unanswered tickets use the initial duration, answered ones the
                     // resolved duration.
                     TimeSpan time = (answered.Rows.Count == 0 ? (DateTime)SLA.Rows[0]["initial"] : (DateTime)SLA.Rows[0]["resolved"]) - DateTime.Parse("1900-01-01 00:00:00.000");
                     var dateNow = usenow ? (DateTime)SLA.Rows[0]["datenow"] : (answered.Rows.Count == 0 ? (DateTime)ticket["date"] : (DateTime)answered.Rows[0]["date"]);
                     // An hours value of "0" counts the duration in whole calendar days, skipping
                     // only non-working days; any other value counts only time inside each day's
                     // opening hours.
                     if (SLA.Rows[0]["hours"].ToString() == "0") {   //total, not business hours
                        bool[] nots = new bool[7];
                        nots[0] = bool.Parse(businesshours["sunnot"].ToString());
                        nots[1] = bool.Parse(businesshours["monnot"].ToString());
                        nots[2] = bool.Parse(businesshours["tuenot"].ToString());
                        nots[3] = bool.Parse(businesshours["wednot"].ToString());
                        nots[4] = bool.Parse(businesshours["thunot"].ToString());
                        nots[5] = bool.Parse(businesshours["frinot"].ToString());
                        nots[6] = bool.Parse(businesshours["satnot"].ToString());
                        // firstday becomes true after the first day handled, working or not, so
                        // only a start on a non-working day jumps to the next day's start; later
                        // non-working days are skipped by a full day and keep the time of day.
                        Boolean firstday = false;

                        // Trace: start Monday 10:00, 28 hours, Monday and Tuesday working: first
                        // pass removes 24 hours and moves to Tuesday 10:00, second pass adds the
                        // remaining 4 hours, giving Tuesday 14:00.
                        while (time.Ticks > 0) {
                           if (nots[(int)dateNow.DayOfWeek])   //day without working hours
                           {
                              if (!firstday) {   //the first day -> skip the rest of the day when ticket is created
                                 TimeSpan timeleft = General.EndOfDay(dateNow) - dateNow;
                                 DateTime en = dateNow.AddMinutes(timeleft.TotalMinutes);
                                 // The two extra seconds take the time past General.EndOfDay so
                                 // the next pass sees the following day.
                                 dateNow = en.AddSeconds(2);   //so it's the next day       
                                 firstday = true;
                              } else {
                                 dateNow = dateNow.AddDays(1);   //skip the whole day
                              }
                              continue;
                           } else {
                              if (time.TotalHours >= 24) {  //time is more than a day, remove this day and go to next day
                                 time = time.Add(new TimeSpan(-1, 0, 0, 0));
                                 dateNow = dateNow.AddDays(1);
                              } else {  //add time
                                 dateNow += time;
                                 time = new TimeSpan(0, 0, 0, 0);
                              }
                              firstday = true;
                              continue;
                           }
                        }
                        // A deadline that lands on a non-working day is moved forward a day at a
                        // time, keeping its time of day, until it reaches a working day.
                        while (nots[(int)dateNow.DayOfWeek]) {   //go to next day until we are at a working day again
                           dateNow = dateNow.AddDays(1);
                        }
                        // Answered tickets get a computed resolve deadline and the current
                        // database time as initial; unanswered ones get a computed initial
                        // deadline and the raw 1900-based resolved value.
                        if (answered.Rows.Count > 0) {
                           ticket["slaresolved"] = dateNow;
                           ticket["slainitial"] = (DateTime)SLA.Rows[0]["datenow"];
                        } else {
                           ticket["slainitial"] = dateNow;
                           ticket["slaresolved"] = (DateTime)SLA.Rows[0]["resolved"];
                        }
                     } else {   //business hours                     
                        while (time.Ticks > 0) {
                           // Monday is the default key because the switch lists every other day.
                           string day = "mon";
                           switch (dateNow.DayOfWeek) {
                              case DayOfWeek.Tuesday: day = "tue"; break;
                              case DayOfWeek.Wednesday: day = "wed"; break;
                              case DayOfWeek.Thursday: day = "thu"; break;
                              case DayOfWeek.Friday: day = "fri"; break;
                              case DayOfWeek.Saturday: day = "sat"; break;
                              case DayOfWeek.Sunday: day = "sun"; break;
                           }
                           //there is a day in business hours (not a weekend)
                           DateTime fromTime = (DateTime)businesshours[day];
                           DateTime tillTime = (DateTime)businesshours[day + "2"];
                           // The cast here needs a stored boolean, while the guard above parses
                           // the value's text.
                           if (!((bool)businesshours[day + "not"])) {
                              //fix to first hour of work day or time of date inserted
                              int h = dateNow.Hour < fromTime.Hour ? fromTime.Hour : dateNow.Hour;
                              int m = dateNow.Hour < fromTime.Hour ? fromTime.Minute : (dateNow.Hour == fromTime.Hour && dateNow.Minute < fromTime.Minute ? fromTime.Minute : dateNow.Minute);
                              dateNow = new DateTime(dateNow.Year, dateNow.Month, dateNow.Day, h, m, 0);
                              DateTime end = new DateTime(dateNow.Year, dateNow.Month, dateNow.Day, tillTime.Hour, tillTime.Minute, 0);
                              // Trace with hours 09:00–17:00, start Monday 16:00 and 3 hours:
                              // Monday gives 1 hour, leaving 2; the next pass starts Tuesday
                              // 00:00, is moved to 09:00, and ends at 11:00.
                              if (dateNow < end) {
                                 var inBetween = end - dateNow;
                                 if (inBetween >= time) {
                                    dateNow = dateNow + time;
                                    time = new TimeSpan(0);
                                 } else {
                                    time -= inBetween;
                                 }
                              }

                           }
                           // Moving to midnight of the next day lets the clamp above reset the
                           // time to that day's opening; a start past closing time adds nothing
                           // for that day.
                           if (time.Ticks > 0) {  //go to next day
                              dateNow = dateNow.AddDays(1);
                              dateNow = new DateTime(dateNow.Year, dateNow.Month, dateNow.Day, 0, 0, 0);
                           }
                        }
                        if (answered.Rows.Count > 0) {
                           ticket["slaresolved"] = dateNow;
                           ticket["slainitial"] = (DateTime)SLA.Rows[0]["datenow"];
                        } else {
                           ticket["slainitial"] = dateNow;
                           ticket["slaresolved"] = (DateTime)SLA.Rows[0]["resolved"];
                        }
                     }
                     // Empty deadline values are stored as 1900-01-01. slabusiness records whether
                     // business hours were used and resolvecalc whether the resolve deadline was
                     // the one computed; ChangeSLA reads resolvecalc.
                     ticket["slaname"] = SLA.Rows[0]["name"];
                     DB.ExecuteNonQuery("UPDATE htblticket SET slainitial = @p1, slaresolved = @p2, slaname = @p3, resolvecalc = @p5, slabusiness = @p4 WHERE ticketid = @px",
                        DB.NewDBParameter("@p1", ticket["slainitial"].ToString() == "" ? DateTime.Parse("1900-01-01 00:00:00.000") : ticket["slainitial"]),
                        DB.NewDBParameter("@p2", ticket["slaresolved"].ToString() == "" ? DateTime.Parse("1900-01-01 00:00:00.000") : ticket["slaresolved"]),
                        DB.NewDBParameter("@p3", ticket["slaname"]), DB.NewDBParameter("@p4", SLA.Rows[0]["hours"].ToString() == "0" ? 0 : 1), DB.NewDBParameter("@px", ticket["ticketid"]), DB.NewDBParameter("@p5", answered.Rows.Count > 0 ? 1 : 0));
                  }
               }
            }
         }
      }

      /// <summary>
      /// Returns the minutes between the two times that fall inside each day's opening hours,
      /// adding up one day per pass; it returns 0 when startDate is not before endDate. Trace with
      /// hours 09:00–17:00: Monday 16:00 to Tuesday 10:00 gives 60 minutes on Monday plus
      /// 09:00–10:00 on Tuesday, 120 in all.
      /// </summary>
      internal static double getMinutesInBusinessHours(DateTime startDate, DateTime endDate, DataRow businesshours) {
         double calcBusinessHours = 0;

         while (startDate < endDate) {
            string day = "mon";
            switch (startDate.DayOfWeek) {
               case DayOfWeek.Tuesday: day = "tue"; break;
               case DayOfWeek.Wednesday: day = "wed"; break;
               case DayOfWeek.Thursday: day = "thu"; break;
               case DayOfWeek.Friday: day = "fri"; break;
               case DayOfWeek.Saturday: day = "sat"; break;
               case DayOfWeek.Sunday: day = "sun"; break;
            }

            DateTime fromTime = (DateTime)businesshours[day];
            DateTime tillTime = (DateTime)businesshours[day + "2"];
            bool businessHours = !bool.Parse(businesshours[day + "not"].ToString());

            if (businessHours) {
               // Clamps the day's start to the opening time, as in SetTicketsSLA.
               if (startDate.Hour < fromTime.Hour)
                  startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, fromTime.Hour, fromTime.Minute, 0);
               else
                  startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, startDate.Hour, startDate.Hour == fromTime.Hour && startDate.Minute < fromTime.Minute ? fromTime.Minute : startDate.Minute, 0);

               // On the end date the closing time is cut back to endDate's hour and minute when
               // that is earlier, so only the part up to endDate is counted.
               if (startDate.Year == endDate.Year && startDate.Month == endDate.Month && startDate.Day == endDate.Day) {
                  if (endDate.Hour < tillTime.Hour)
                     tillTime = new DateTime(tillTime.Year, tillTime.Month, tillTime.Day, endDate.Hour, endDate.Minute, 0);
                  else
                     tillTime = new DateTime(tillTime.Year, tillTime.Month, tillTime.Day, tillTime.Hour, endDate.Hour == tillTime.Hour && endDate.Minute < tillTime.Minute ? endDate.Minute : tillTime.Minute, 0);
               }

               var end = new DateTime(startDate.Year, startDate.Month, startDate.Day, tillTime.Hour, tillTime.Minute, 0);
               TimeSpan businessMinutes = end - startDate;
               // A negative span (start after closing, or end before opening) adds nothing.
               if (businessMinutes.Ticks > 0)
                  calcBusinessHours += businessMinutes.TotalMinutes;
            }
            // Later days start at midnight, and the clamp above then moves them to opening time.
            startDate = startDate.AddDays(1);
            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
         }

         return calcBusinessHours;
      }
      #endregion

      /// <summary>
      /// Optionally turns "#number" text into links to existing tickets, then, unless the note is a
      /// description, finds where quoted reply text begins and wraps everything from there on in a
      /// collapsible block.
      /// </summary>
      internal static string FilterMailNote(string note, bool isDescription = false) {
         var regex = new List<string>();
         Match match;
         var context = HttpContext.Current;
         // Ticket linking depends on the autoticketlink setting; the HTML is parsed so that only
         // text nodes are changed and existing markup stays intact.
         if (Utils.FixDbNull<Boolean>(((DataTable)HttpContext.Current.Application["hdsetup"]).Rows[0]["autoticketlink"])) {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(note);
			// Counter shared by the recursive linking calls; linking stops once it passes 200.
			int teller = 0;
            AddTicketIDLink(doc.DocumentNode,ref teller);
            note = doc.DocumentNode.InnerHtml;
         }
         if (!isDescription) {
            // The pattern list is built once and cached in application state; a copy is used so
            // the cached list is not shared with this call.
            if (context.Application["filtermailregex"] != null) {
               regex = new List<string>((List<string>)context.Application["filtermailregex"]);
            } else {
               // The email prefix becomes part of a pattern that matches the ticket subject tag in
               // quoted external mails.
               string prefix = DB.ExecuteScalar("SELECT TOP 1 emailprefix FROM htblemailsetup").ToString();
               DataTable mails = DB.ExecuteDataset("SELECT displayname FROM htblemailaccounts");
               regex.Add("<hr(\\n|.)*?>");  //Regex for hr-tag
               regex.Add(@"From:\s[-0-9a-zA-Z.+_]+\@[-0-9a-zA-Z.+_]+\.[a-zA-Z]{2,4}(\n|.)*Date:\s\w\w\w, \d\d? \w\w\w \d\d\d\d \d\d?\:\d\d\:\d\d \+\d\d\d\d(\n|.)*?"); //Regex for From: blabla@gmail.com  & Date: blabla <AGENT TICKET>
               regex.Add(@"Date:\s\w\w\w, \d\d? \w\w\w \d\d\d\d \d\d?\:\d\d\:\d\d \+\d\d\d\d(\n|.)*?From:\s[-0-9a-zA-Z.+_]+\@[-0-9a-zA-Z.+_]+\.[a-zA-Z]{2,4}(\n|.)*?To:\s[-0-9a-zA-Z.+_]+\@[-0-9a-zA-Z.+_]+\.[a-zA-Z]{2,4}(\n|.)*?Subject:\s.*?\[\[" + prefix + @" Ticket #([0-9]+)\]\](\n|.)*?"); //Regex for From: blabla@gmail.com  & Date: blabla <EXT TICKET>
               regex.Add(@"On\s...,(?:.|\r|\n)*?<[-0-9a-zA-Z.+_]+\@[-0-9a-zA-Z.+_]+\.[a-zA-Z]{2,4}>\swrote:(\n|.)*"); //Regex for On Fri, bla bla <bla@bla.com> wrote:
               regex.Add("---------- Forwarded message ----------");

               regex.Add(@"From:\s+[-0-9a-zA-Z.+_&]+\s\[mailto:[-0-9a-zA-Z.+_]+\@[-0-9a-zA-Z.+_]+\.[a-zA-Z]{2,4}\]\]?");
               //From: name [mailto:address]  

               foreach (DataRow mail in mails.Rows) {
                  regex.Add(@"From:\s" + Regex.Escape(mail["displayname"].ToString()) + @"\s\[mailto:[-0-9a-zA-Z.+_]+\@[-0-9a-zA-Z.+_]+\.[a-zA-Z]{2,4}\](\n|.)*?Sent:\s\d\d\s[a-zA-Z]{3,9}\s\d\d\d\d\s\d\d\:\d\d\s\w\w");
                  regex.Add(@"From:\s" + Regex.Escape(mail["displayname"].ToString()) + @"\s\[mailto:[-0-9a-zA-Z.+_]+\@[-0-9a-zA-Z.+_]+\.[a-zA-Z]{2,4}\](\n|.)*?Sent:\s[a-zA-Z]{3,9},\s[a-zA-Z]{3,9}\s\d\d,\s\d\d\d\d\s\d\d\:\d\d\s\w\w");
                  //Regex for "From: ticket [alert@domain.com]  Sent: maandag 20 augustus 2012 20:24" || "From: ticket [alert@domain.com]  Sent: Monday, August 20, 2012 8:26 PM"
               }
               regex.Add(@"(<[^>]*>)?From:(</[^>]*>)?\s[-0-9a-zA-Z.+_&]+[^\n<>]*\<[-0-9a-zA-Z.+_]+\@[-0-9a-zA-Z.+_]+\.[a-zA-Z]{2,4}\>\]?\r?\n(<[^>]*>)?Date:(</[^>]*>)?\s[a-zA-Z]{3,9},\s\d\d?\s[a-zA-Z]{3,9}\s\d\d\d?\d?\s\d\d?:\d\d?:\d\d?[^\n]*\n");
               //Regex for From: name <address> \r\n Date: woensdag 3 november 2010 10:32:13\r\n //und Date: Monday, October 25, 2010 9:56:56 AM\n
               regex.Add(@"(<[^>]*>)?From:(</[^>]*>)?\s[^\[]*\s\[mailto:[-0-9a-zA-Z.+_]+\@[-0-9a-zA-Z.+_]+\.[a-zA-Z]{2,4}\]\r\n(<[^>]*>)?Sent:(</[^>]*>)?\s[^\r?\n]*\r?\n(<[^>]*>)?To:(</[^>]*>)?\s[^\r?\n]*\r?\n(<[^>]*>)?Subject:(</[^>]*>)?\s?");
               //Regex for From: name [mailto:address] Sent: Friday, April 15, 2011 11:37 AM To: address Subject: RE: 
               context.Application["filtermailregex"] = new List<string>(regex);
            }
            // Patterns are tried in list order and only the first one that matches is used, so
            // earlier patterns take precedence even if a later one would match earlier in the
            // text.
            foreach (string pattern in regex) {
               match = Regex.Match(note, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
               if (match.Success) {
                  // Text before the match stays visible; the matched part and everything after it
                  // go into the expandable div that starts collapsed (data-expanded 0).
                  note = note.Substring(0, match.Index) + "<div><div class=\"expandablenotediv\"><span class=\"expandablenotespan\" data-expanded=\"0\"><img alt=\"expand\" src=\"" + General.PathPrefix() + "images/expand.gif\" width=\"9\" height=\"9\"/>&nbsp;------------------------------------------------------------------------------------------------------------------------</span><div>" + note.Substring(match.Index, note.Length - match.Index) + "</div></div></div>";
                  break;
               }
            }
         }
         return note;
      }

      /// <summary>
      /// Visits leaf nodes from the last child to the first and rewrites the HTML of those longer
      /// than one character that are not directly inside an anchor, so existing links are not
      /// linked again.
      /// </summary>
      private static void AddTicketIDLink(HtmlAgilityPack.HtmlNode node, ref int teller) {
         if (teller > 200)
            return;
         if (!node.HasChildNodes) {
            if (node.ParentNode == null || node.ParentNode.Name != "a") {
               if (node.InnerHtml.Length > 1) {
				  node.InnerHtml = ReplaceInPartialString(node.InnerHtml,ref teller);	
			   }
            }
         } else {
            for (int i = node.ChildNodes.Count - 1; i >= 0; i--) {
               AddTicketIDLink(node.ChildNodes[i],ref teller);
            }
         }
      }

      /// <summary>
      /// Replaces at most one ticket reference per part in each pass, then recurses on the changed
      /// part to handle the rest, counting each link in teller.
      /// </summary>
      private static string ReplaceInPartialString(string note, ref int teller) {
         if (teller > 200)
            return note;
         var context = HttpContext.Current;
         // The capture group keeps existing anchor elements in the split result as their own
         // parts, so they can be skipped below; empty parts are dropped.
         string[] parts = Regex.Split(note, @"(<a[\s\S]+?>[\s\S]+?<\/a>)").Where(l => l != string.Empty).ToArray();
         for (int i = 0; i < parts.Length; i++) { //loop trough parts string that are no tags
            if (parts[i].Length > 3 && parts[i].Substring(0, 2) == "<a" && parts[i][parts[i].Length - 1] == '>') { // don't parse <A> 
               continue;
            }
            // Matches "#" followed by digits with no letter or "&" on either side, which keeps
            // HTML entities such as "&#39;" out. Longer matches are tried first; for example in
            // "see #12 and #345", "#345" is tried before "#12".
            foreach (var m in Regex.Matches(parts[i], @"(?<![a-zA-Z&])#\d*\b(?![a-zA-Z&])").Cast<Match>().ToList().OrderByDescending(m => m.ToString().Length).Select(x => new Tuple<string, int>(x.Value, x.Index)).ToArray()) { // loop trough matches, longest first
               var teller2 = 0;
               // A bare "#" also matches the pattern; the empty-suffix check and the parse reject
               // it. Only numbers that exist as ticket ids become links.
               if (!string.IsNullOrEmpty(m.Item1.Substring(1)) && int.TryParse(m.Item1.Substring(1), out teller2) && DB.ExecuteDataset(@"SELECT ticketid FROM htblticket WHERE ticketid = @ticketid",
                  DB.NewDBParameter("@ticketid", teller2)).Rows.Count > 0) { // check if ticket id exist
                  // The link is absolute, built from the current request's scheme, host and port.
                  parts[i] = parts[i].Substring(0, m.Item2) + "<a href=\"http" +
                             (context.Request.IsSecureConnection ? "s" : "") + "://" + context.Request.Url.Host + ":" + context.Request.Url.Port + General.PathPrefix() + @"helpdesk/Ticket.aspx?tid=" +
                              teller2 + "\">#" + teller2 + "</a>" + parts[i].Substring(m.Item2 + m.Item1.Length); //build and insert Link
				 teller = teller + 1;
				 // The indexes of the remaining matches no longer fit the changed text, so the
				 // part is searched again recursively and the loop stops; the new anchor comes out
				 // of the split as its own part and is skipped.
				 parts[i] = ReplaceInPartialString(parts[i],ref teller);	 
                  break;
               }
            }
         }
         return String.Join("", parts);
      }


      #region Helpdesk webmethod calls

      /// <summary>
      /// Builds a filter row from the request and stores it in the current user's tabs under the id
      /// given in "fid", replacing any earlier entry with that id.
      /// </summary>
      private static void CreateSessionTicketFilter() {
         var context = HttpContext.Current;
         DataRow r;
         Dictionary<string, string>[] ss;
         var serializer = new JavaScriptSerializer();
         // Slots: 0 status, 1 type, 2 priority, 3 team, 4 source, 5 client, 6 agent. If any
         // deserialization throws, the slots not yet assigned keep their empty dictionaries.
         ss = new Dictionary<string, string>[7];
         for (var i = 0; i < 7; i++)
            ss[i] = new Dictionary<string, string>();
         try {
            ss[0] = serializer.Deserialize<Dictionary<string, string>>(context.Request["statusfilters"]);
            ss[1] = serializer.Deserialize<Dictionary<string, string>>(context.Request["typefilters"]);
            ss[2] = serializer.Deserialize<Dictionary<string, string>>(context.Request["priorityfilters"]);
            ss[3] = serializer.Deserialize<Dictionary<string, string>>(context.Request["teamfilters"]);
            ss[6] = serializer.Deserialize<Dictionary<string, string>>(context.Request["agentfilters"]);
            ss[5] = serializer.Deserialize<Dictionary<string, string>>(context.Request["clientfilters"]);
            ss[4] = serializer.Deserialize<Dictionary<string, string>>(context.Request["sourcefilters"]);
         } catch { }
         // The tabs dictionary is read and written under the user's TabsLock.
         lock (User.Current().TabsLock) {
            Dictionary<Int32, DataRow> tabs = User.Current().Tabs;
            // The query is used for its column layout; the extra columns hold the page, the item
            // filters and the tab order.
            DataTable rt = DB.ExecuteDataset(@"SELECT * FROM htblcustomticketfilters WHERE filterid = 0");
            rt.Columns.Add("page");
            rt.Columns.Add("filters", typeof(DataTable));
            rt.Columns.Add("sortorder", typeof(int));
            r = rt.NewRow();
            r["title"] = "";
            // Agent and client keys are stored as one "//"-joined string rather than in the
            // filters table.
            r["agents"] = String.Join("//", ss[6].Select(x => x.Key).ToArray());
            r["clients"] = String.Join("//", ss[5].Select(x => x.Key).ToArray());
            r["flagged"] = context.Request["flagged"] ?? "-1";
            r["datefrom"] = General.GetSaveDate((context.Request["datefrom"] ?? "").Replace(" ", ""), true);
            r["dateto"] = General.GetSaveDate((context.Request["dateto"] ?? "").Replace(" ", ""), true);
            r["spam"] = context.Request["isspam"] == "1";
            r["slaovertime"] = context.Request["slaovertime"] == "1";
            r["assigned"] = context.Request["assigned"] == "1";
            r["unassigned"] = context.Request["unassigned"] == "1";
            r["related"] = context.Request["related"] == "1";
            r["subscribed"] = context.Request["subscribed"] == "1";
            r["unanswered"] = context.Request["unanswered"] == "1";
            r["top"] = context.Request["top"];
            // An empty page value becomes "1"; a missing one stays null.
            r["page"] = context.Request["page"] == "" ? "1" : context.Request["page"];
            r["order"] = context.Request["order"];
            var tdd = 0;
            int.TryParse(context.Request["sort"], out tdd);
            r["sort"] = tdd;
            r["search"] = "";
            r["agentinit"] = context.Request["agentinit"] == "1";
            // A tab that already exists keeps its sortorder; a new one gets 0.
            r["sortorder"] = tabs.ContainsKey(int.Parse(context.Request["fid"])) ? (int)tabs[int.Parse(context.Request["fid"])]["sortorder"] : 0;
            var dt = new DataTable();
            dt.Columns.Add("type");
            dt.Columns.Add("itemid");
            // Only slots 0–4 go into the filters table, each row tagged with its slot number as
            // type; empty keys are skipped.
            for (var i = 0; i < 5; i++)
               foreach (var x in ss[i].Select(x => x.Key).ToArray()) {
                  if (x != "") {
                     DataRow row = dt.NewRow();
                     row["type"] = i.ToString();
                     row["itemid"] = x;
                     dt.Rows.Add(row);
                  }
               }
            r["filters"] = dt;
            tabs[int.Parse(context.Request["fid"])] = r;
         }
      }


      #endregion WebMethod

      #region ChangeTicket

      #region Change SLA
      /// <summary>
      /// Sets a new SLA deadline (database now plus the requested days, hours and minutes) on each
      /// ticket listed in the request, after permission checks, and writes a JSON result that
      /// carries the error message on failure.
      /// </summary>
      private static void ChangeSLA() {
         Page page = (Page)HttpContext.Current.Handler;
         var context = HttpContext.Current;
         int id;
         LS.WS.Exclude.JsReturnObject json = new LS.WS.Exclude.JsReturnObject();
         try {
            int days = Int32.Parse(context.Request["sladay"]);
            int hours = Int32.Parse(context.Request["slahour"]);
            int minutes = Int32.Parse(context.Request["slaminute"]);
            var serializer = new JavaScriptSerializer();
            var ids = serializer.Deserialize<Dictionary<string, string>>(context.Request[Strings.UCaseFirst(Strings.UCaseFirst(Tr.Do("Alter", Tr.TranslationEncoding.None)))]);
            var failedIds = new StringBuilder();
            var changepass = true;
            // Permission checks only run when this user test is true.
            if (User.Current().UserDomain != ".." || User.Current().UserName.ToLower() != "unauthenticated") {
               foreach (var idp in ids) {
                  id = Int32.Parse(idp.Key);
                  bool teamticket = DB.ExecuteDataset(@"SELECT htblagentteam.webroleid FROM htblagentteam 
                                            JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid 
                                            WHERE htblagentteam.webroleid = 2 AND htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3", DB.NewDBParameter("@p3", id),
                     DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;
                  bool teammember = DB.ExecuteDataset(@"SELECT htblagentteam.webroleid FROM htblagentteam 
                                                         JOIN htblticketteam On htblticketteam.teamid = htblagentteam.teamid 
                                                         WHERE htblagentteam.agentid = @p2 AND htblticketteam.ticketid = @p3", DB.NewDBParameter("@p3", id),
                     DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0;
                  // Tickets without edit rights are collected rather than stopping the loop, so
                  // the error lists every one of them.
                  if (!LS.Controllers.TicketController.HasEditRights(id)) {  //id not found in my tickets
                     failedIds.Append(@"#" + id + ", ");
                     changepass = false;
                  } else if (teammember && User.Current().IsInRole(Enums.Permission.AlterSla)) {
                  } else {
                     if (!teamticket)
                        throw new Exceptions.CustomException("No permission to alter the sla.");
                  }
               }
            }
            // Any ticket without edit rights stops the request before anything is updated.
            if (!changepass)
               throw new Exceptions.CustomException("You have no edit rights to ticket: " + failedIds.ToString().TrimEnd(',', ' '));
            foreach (var idp in ids) {
               DataRow ticket = DB.ExecuteDataset("SELECT slainitial, slaresolved, resolvecalc, GETDATE() AS datenow from htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", idp.Key)).Rows[0];
               // resolvecalc tells which deadline SetTicketsSLA computed, so the same one is
               // moved. Example: 1 day, 2 hours and 30 minutes give 30 + 120 + 1440 = 1590 minutes
               // after the database's current time.
               if (Boolean.Parse(ticket["resolvecalc"].ToString())) {
                  DB.ExecuteNonQuery(@"UPDATE htblticket SET slaresolved = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", ((DateTime)ticket["datenow"]).AddMinutes(minutes + hours * 60 + days * 60 * 24))
                  , DB.NewDBParameter("@p2", idp.Key));
               } else {
                  DB.ExecuteNonQuery(@"UPDATE htblticket SET slainitial = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", ((DateTime)ticket["datenow"]).AddMinutes(minutes + hours * 60 + days * 60 * 24))
                  , DB.NewDBParameter("@p2", idp.Key));
               }
               // The history entry records the same new deadline that was written.
               var parameters = new Dictionary<Enums.HistoryItem, Object>() {
                  {Enums.HistoryItem.AgentID, User.Current().AgentID},
                  {Enums.HistoryItem.NewValue, ((DateTime)ticket["datenow"]).AddMinutes(minutes + hours*60 + days*60*24)},
                  {Enums.HistoryItem.Status, 1}
               };
               Controllers.HistoryController.InsertHistory(Enums.HistoryType.TicketSLAtimeincreased, Int32.Parse(idp.Key), parameters);
            }
         } catch (Exception e) {
            ErrorLogging.LogToFile(e);
            json.Error = true;
            json.Emsg = e.Message;
         }
         // A response is written in every case, with the error fields set only on failure.
         page.Response.Write(json.GetJson());
      }
      #endregion

      #endregion

   }
}
