/*
 * Serves the calendar page's asynchronous requests. Load reads the "action" request value and
 * hands off to one static handler, most of which first check that the event named by "id" is
 * visible or editable. Each handler reads its inputs from HttpContext.Current.Request and writes
 * to the htblschedule tables through DB. It also keeps the cached event dictionary from
 * EventController in step with those rows, records event info entries and ticket history, and
 * writes a result to the response (JSON, a "0"/"1" flag, or nothing). Schedule builds the event
 * feed for a time window and expands repeating series into occurrences. ChangeSchedule creates,
 * updates, copies or deletes an event from the edit form, using CalculateEventEnd for series
 * limited by an occurrence count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LS.Exceptions;
using LS.Controllers;
using LS.WS.Exclude;
using LS.Models;
using LS.Enums;
using System.Data;
using System.Web;
using System.Globalization;
using Newtonsoft.Json;
using System.Web.Script.Serialization;

namespace LS.WS
{
    /// <summary>
    /// Holds no state of its own: every member is static and takes its inputs from the current
    /// request. Load, Schedule, ChangeSchedule and EventInfo cast HttpContext.Current.Handler to
    /// System.Web.UI.Page, so those paths must run inside a page request.
    /// </summary>
    public class CalendarActions
    {

        /// <summary>
        /// Has the EventHandler shape so it can be attached to a page event; sender and e are never
        /// read. A request without an "action" value throws a NullReferenceException, because
        /// ToLower is called on it directly. An unknown action falls through to the empty default
        /// and writes nothing.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            System.Web.UI.Page page = (System.Web.UI.Page)HttpContext.Current.Handler;
            // Lowercasing makes the action name case-insensitive, which is why every case label
            // below is written in lowercase.
            string action = context.Request["action"].ToLower();
            switch (action)
            {
                case "schedule":
                    CalendarActions.Schedule();
                    break;
                // The "id" parse result is kept in success. When it fails, the visibility and
                // editability checks are skipped and a postback still reaches ChangeSchedule.
                // ChangeSchedule's own parse then fails as well, so it takes the create branch and
                // the request adds a new event.
                case "scheduleinfo":
                    int id;
                    bool success = int.TryParse(context.Request["id"], out id);
                    if (success && !LS.Controllers.EventController.IsEventVisible(id))
                    {
                        // An event that exists but is not visible to the user sends the browser
                        // back to the calendar's default page instead of showing or saving it.
                        context.Response.Redirect(General.PathPrefix() + "Calendar/default.aspx");
                        break;
                    }
                    // Only a postback changes data. A plain request for scheduleinfo leaves the
                    // page to render the form and does nothing here.
                    if (page.IsPostBack)
                    {
                        // Editability is only checked when an id was parsed, so creating a new
                        // event needs no per-event permission at this point.
                        if (success && !LS.Controllers.EventController.IsEventEditable(id))
                            break;
                        CalendarActions.ChangeSchedule();
                    }
                    break;
                case "eventresize":
                    // Resize, drop and delete change an existing row, so they require an editable
                    // event. A missing or non-numeric id makes the helper return false and the
                    // action is silently skipped.
                    if (CalendarActions.IsRequestedEventEditable(context))
                        CalendarActions.EventResize();
                    break;
                case "eventdrop":
                    if (CalendarActions.IsRequestedEventEditable(context))
                        CalendarActions.EventDrop();
                    break;
                case "deleteevent":
                    if (CalendarActions.IsRequestedEventEditable(context))
                        CalendarActions.DeleteEvent();
                    break;
                // Cloning passes iscopy = true, which sends ChangeSchedule down its insert branch
                // even when a valid id is present. No per-event check is made here.
                case "cloneevent":
                    if (page.IsPostBack)
                    {
                        CalendarActions.ChangeSchedule(true);
                    }
                    break;
                case "dragcopy":
                    // Drag-copy and event info only read the source event, so visibility is
                    // enough; the copy itself belongs to the current agent.
                    if (CalendarActions.IsRequestedEventVisible(context))
                        CalendarActions.DragCopy();
                    break;
                case "eventinfo":
                    if (CalendarActions.IsRequestedEventVisible(context))
                        CalendarActions.EventInfo();
                    break;
                case "changeeventtypefilter":
                    // The four filter actions store per-user calendar settings and touch no event,
                    // so they run without any event check.
                    CalendarActions.ChangeEventTypeFilter();
                    break;
                case "changeagentfilter":
                    CalendarActions.ChangeAgentFilter();
                    break;
                case "changeteamfilter":
                    CalendarActions.ChangeTeamFilter();
                    break;
                case "changemyeventsfilter":
                    CalendarActions.ChangeMyEventsFilter();
                    break;
                case "makemecreator":
                    // Taking over ownership needs the AlterEvents permission here. MakeMeCreator
                    // adds its own check that the user leads the creator's team.
                    if (User.Current().IsInRole(LS.Enums.Permission.AlterEvents))
                        CalendarActions.MakeMeCreator();
                    break;
                case "saveview":
                    // SaveView stores the view the user last chose.
                    CalendarActions.SaveView();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns false when "id" is missing or not an integer. Because of the short-circuit
        /// &amp;&amp;, EventController is only asked about an id that parsed.
        /// </summary>
        private static bool IsRequestedEventEditable(HttpContext context)
        {
            int eventid;
            return int.TryParse(context.Request["id"], out eventid) && EventController.IsEventEditable(eventid);
        }

        /// <summary>
        /// Same shape as IsRequestedEventEditable, but checks visibility instead of editability.
        /// </summary>
        private static bool IsRequestedEventVisible(HttpContext context)
        {
            int eventid;
            return int.TryParse(context.Request["id"], out eventid) && EventController.IsEventVisible(eventid);
        }

        /// <summary>
        /// Writes a JSON array of the events that overlap the window from "start" to "end", both
        /// given as milliseconds since the Unix epoch. The optional comma-separated "agents",
        /// "teams" and "types" id lists and a "search" text are passed to CheckFilter. The "mode"
        /// value (the client view name) can suppress occurrence generation for repeating series.
        /// </summary>
        private static void Schedule()
        {
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            var ret = new JsReturnObject();

            DateTime start;
            DateTime end;

            // A value such as "3,7" becomes [3, 7]. A missing or blank value gives an empty list,
            // which CheckFilter treats as no restriction. A non-numeric entry makes int.Parse
            // throw, and this method does not catch it.
            var agents = !string.IsNullOrWhiteSpace(context.Request["agents"]) ? context.Request["agents"].Split(',').Select(int.Parse).ToList() : new List<int>();
            var teams = !string.IsNullOrWhiteSpace(context.Request["teams"]) ? context.Request["teams"].Split(',').Select(int.Parse).ToList() : new List<int>();
            var types = !string.IsNullOrWhiteSpace(context.Request["types"]) ? context.Request["types"].Split(',').Select(int.Parse).ToList() : new List<int>();
            var search = context.Request["search"];

            //Clone dictionaries to prevent locking and concurrency issues.
            var eventsin = EventController.GetClonedCachedEvents();

            // Example: a start of 86400000 ms is 1970-01-02 00:00 UTC. ToLocalTime then shifts it
            // into the server's time zone so it can be compared with the event dates. A missing
            // start or end makes long.Parse throw.
            DateTime epoc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            start = epoc.AddMilliseconds(long.Parse(context.Request["start"])).ToLocalTime();
            end = epoc.AddMilliseconds(long.Parse(context.Request["end"])).ToLocalTime();
            // The JSON array is assembled by hand: an opening bracket, then each event's JSON
            // followed by a comma, with the last comma trimmed below.
            StringBuilder Events = new StringBuilder();
            Events.Append('[');
            var filteredevents = new List<Event>();
            // Series are visited in start order. Deleted events are skipped before any filter or
            // visibility check.
            foreach (var kvpevent in eventsin.Values.OrderBy(ev => ev.Start))
            {
                var ev = kvpevent;
                if (ev.Deleted) continue;
                if (!ev.IsRepeating)
                {
                    // This is the usual interval-overlap test. For a window Mon 00:00 to Tue
                    // 00:00, an event Sun 23:00 to Mon 01:00 passes because it starts before the
                    // window ends and ends after it starts. An event ending exactly at the window
                    // start does not pass.
                    if (ev.Start < end && ev.End > start && CalendarActions.CheckFilter(ev, search, types, agents, teams) && EventController.IsEventVisible(ev))
                        filteredevents.Add(ev);
                }
                else
                {
                    // A series qualifies when it starts before the window ends and either its
                    // RepeatEndDate is after the window start or its EndType is 1. Series with
                    // EndType 1 are therefore considered whatever their RepeatEndDate holds.
                    // Filters and visibility are tested once on the series, not on each
                    // occurrence.
                    if (ev.Start < end && (ev.RepeatEndDate > start || ev.EndType == 1) && CalendarActions.CheckFilter(ev, search, types, agents, teams) && EventController.IsEventVisible(ev))
                    {
                        List<Event> events = new List<Event>();
                        // Each generator receives the whole window and the series. For weekly,
                        // monthly and yearly series the view name in "mode" adds a pre-check that
                        // can leave the list empty.
                        switch (ev.RepeatType)
                        {
                            case Period.Daily:
                                events = EventController.GetDailyOccurences(start, end, ev);
                                break;
                            case Period.Weekly:
                                if (context.Request["mode"] == "agendaDay")
                                {
                                    // In day view a weekly series is only expanded when the
                                    // window's day is one of its WeekDays. For a Mon/Wed series
                                    // and a Tuesday window, nothing is generated.
                                    if (ev.WeekDays.Contains(start.DayOfWeek))
                                        events = EventController.GetWeeklyOccurences(start, end, ev);
                                }
                                else
                                {
                                    events = EventController.GetWeeklyOccurences(start, end, ev);
                                }
                                break;
                            case Period.Monthly:
                                if (context.Request["mode"] == "agendaDay")
                                {
                                    if (ev.ByDayOfMonth)
                                    {
                                        // In day view a by-day-of-month series is only expanded
                                        // when the window's day of the month equals DayOfMonth.
                                        if (start.Day == ev.DayOfMonth)
                                            events = EventController.GetMonthlyByMonthdayOccurences(start, end, ev);
                                    }
                                    else
                                    {
                                        // In day view a by-weekday series needs the window day to
                                        // be the series' weekday and its day number to fall in the
                                        // week band. For WeekNumber 2 that band is days 7 through
                                        // 14 inclusive; for WeekNumber 1 it is 0 through 7.
                                        if (ev.Weekday == start.DayOfWeek && start.Day >= ((ev.WeekNumber - 1) * 7) && start.Day <= (ev.WeekNumber * 7))
                                            events = EventController.GetMonthlyByWeekdayOccurences(start, end, ev);
                                    }
                                }
                                else if (context.Request["mode"] == "agendaWeek")
                                {
                                    // Week view, and any mode other than day view, picks the
                                    // monthly generator by ByDayOfMonth without a further
                                    // pre-check.
                                    if (ev.ByDayOfMonth)
                                        events = EventController.GetMonthlyByMonthdayOccurences(start, end, ev);
                                    else
                                        events = EventController.GetMonthlyByWeekdayOccurences(start, end, ev);
                                }
                                else if (ev.ByDayOfMonth)
                                    events = EventController.GetMonthlyByMonthdayOccurences(start, end, ev);
                                else
                                    events = EventController.GetMonthlyByWeekdayOccurences(start, end, ev);
                                break;
                            case Period.Yearly:
                                switch (context.Request["mode"])
                                {
                                    case "agendaDay":
                                        // In day view a yearly series is expanded when the window
                                        // day matches the month and day of the series' first start
                                        // or of its first end. A multi-day yearly event therefore
                                        // passes on its first and its last day.
                                        if ((ev.Start.Month == start.Month && ev.Start.Day == start.Day) || (ev.End.Month == start.Month && ev.End.Day == start.Day))
                                            events = EventController.GetYearlyOccurences(start, end, ev);
                                        break;
                                    case "agendaWeek":
                                        events = EventController.GetYearlyOccurences(start, end, ev);
                                        break;
                                    case "month":
                                        // In month view a yearly series is expanded only when the
                                        // window months lie within two of the series' start month.
                                        // For a June series (6), the window's start month must be
                                        // at least 4 and its end month at most 8. There is no
                                        // wrap-around across the year end.
                                        if (start.Month >= ev.Start.Month - 2 && end.Month <= ev.Start.Month + 2)
                                        {
                                            events = EventController.GetYearlyOccurences(start, end, ev);
                                        }
                                        break;
                                    default:
                                        // List view and any other mode always expand yearly
                                        // series.
                                        events = EventController.GetYearlyOccurences(start, end, ev);
                                        break;
                                }
                                break;
                        }
                        // Occurrences from every series are collected first and sorted together
                        // below, so series and single events interleave by time.
                        filteredevents.AddRange(events);
                    }
                }
            }

            // Editability is worked out for each emitted item and passed into its JSON, so the
            // client can allow or block dragging per event.
            foreach (var a in filteredevents.OrderBy(ev => ev.Start))
            {
                bool editable = EventController.IsEventEditable(a);
                string ev = EventController.GetEventJSON(a, editable);
                Events.Append(ev);
                Events.Append(',');
            }
            // With no events the builder holds only "[" (length 1), nothing is trimmed, and the
            // output is "[]". Otherwise the trailing comma is removed.
            if (Events.Length != 1)
                Events.Remove(Events.Length - 1, 1);
            Events.Append(']');
            // The JSON of ret is written instead of the array only when ret reports an error.
            page.Response.Write(ret.Error ? ret.GetJson() : Events.ToString());
        }
        
        /// <summary>
        /// Returns true when the event passes all filters. Despite the parameter name,
        /// filteredTypes lists the types to hide. filteredAgents and filteredTeams list what to
        /// show: when either is non-empty, the event must touch at least one of them. An event is
        /// never excluded for lacking a type, title or participant match when all lists and the
        /// search are empty.
        /// </summary>
        public static bool CheckFilter(Event ev, string search, List<int> filteredTypes, List<int> filteredAgents, List<int> filteredTeams)
        {
            bool result = true;

            // An event whose type id appears in filteredTypes is rejected. For example, types [2]
            // hides every event of type 2.
            if (filteredTypes.Count != 0 && filteredTypes.Contains(ev.EventType.EventTypeID))
                result = false;
            // The title is lowercased with the invariant culture before the substring test. The
            // search text is compared exactly as received.
            if (!string.IsNullOrWhiteSpace(search) && !ev.Title.ToLowerInvariant().Contains(search))
                result = false;

            bool isteamevent = false;
            bool isagentevent = false;

            // An agent participant marks the event as an agent event when that agent is listed,
            // and as a team event when the agent belongs to any listed team.
            foreach (var participant in ev.Agents.Values)
            {
                if (filteredAgents.Contains(participant.Agent.AgentID))
                    isagentevent = true;
                if (filteredTeams.Intersect(participant.Agent.Teams.Keys).Any())
                    isteamevent = true;
            }
            // A team participant marks the event as a team event when the team is listed, and as
            // an agent event when any listed agent is a member of that team. For example,
            // filteredAgents [5] matches an event whose only participant is a team that includes
            // agent 5.
            foreach (var team in ev.Teams.Values)
            {
                if (filteredTeams.Contains(team.Team.TeamID))
                    isteamevent = true;
                if (filteredAgents.Intersect(team.Team.Members.Keys).Any())
                    isagentevent = true;
            }

            // The participant test only applies when an agent or team filter is active. With both
            // lists empty, an event with no participants still passes.
            if (filteredAgents.Count != 0 || filteredTeams.Count != 0)
            {
                if (!isteamevent && !isagentevent)
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns a date on weekday dw. When nr is below 5, it is the nr-th such weekday counting
        /// from dt itself, so dt must be the first of the month to get the nr-th weekday of that
        /// month. When nr is 5 or more, it is the last such weekday of dt's month. nr is expected
        /// to be at least 1: the forward loop stops only when j equals nr, and j starts at 1 and
        /// only grows.
        /// </summary>
        public static DateTime WeekdayNumber(DateTime dt, int nr, DayOfWeek dw)
        {
            if (nr < 5)
            {
                // Trace with dt a Monday, dw Wednesday and nr 2. The first Wednesday raises j to 2
                // and moves on. The next Wednesday has j equal to nr, so the loop stops nine days
                // after dt. Hour and minute are kept unchanged.
                for (int j = 1; dt.DayOfWeek != dw || j != nr; dt = dt.AddDays(1))
                {
                    if (dt.DayOfWeek == dw)
                        j++;
                }
            }
            else
            {
                // Jumps to the last day of dt's month, keeping hour and minute with seconds set to
                // zero, then steps back one day at a time until the weekday matches.
                dt = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month), dt.Hour, dt.Minute, 0);
                for (; dt.DayOfWeek != dw; dt = dt.AddDays(-1)) { }
            }
            return dt;
        }

        /// <summary>
        /// Saves the event edit form. After validation and building the participant dictionaries,
        /// it updates the existing row when the id parses and iscopy is false. Otherwise it inserts
        /// a new row. It then stores the repeat rule and ticket link and writes the resulting Event
        /// into the shared cache. When "delete" is "true", the update branch deletes the event
        /// instead. Every failure is caught and reported through ret, and a row inserted during
        /// this call is removed again.
        /// </summary>
        private static void ChangeSchedule(bool iscopy = false)
        {
            int scheduleid = 0;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            JsReturnObject ret = new JsReturnObject();
            var success = int.TryParse(context.Request["id"], out scheduleid);
            // This is the cached event dictionary that the method writes to once the save
            // succeeds, and that the failure path cleans up under the cache lock.
            var events = EventController.GetCachedEvents();
            // Set right after the insert so the error path knows a new htblschedule row exists and
            // must be deleted.
            bool created = false;
            try
            {
                Event schedule = new Event();
                LS.Models.Agent creator;

                var agents = LS.Controllers.AgentController.GetCachedAgents();
                var teams = LS.Controllers.TeamController.GetCachedTeams();
                
                string title = context.Request["title"];
                // A missing title throws a NullReferenceException here, which the catch below
                // reports as an error. A title over 150 characters raises a CustomException with a
                // translated message.
                if (title.Length > 150)
                {
                    throw new CustomException(Tr.Do("Please enter a shorter title. (Maximum 150 characters)"), "");
                }
                General.CheckForSpecialSigns(title);
                // HTML checkboxes post "on" when ticked and nothing when not, so any other value
                // means false. The all-day flag also accepts "1".
                bool ispublic = (context.Request["public"] == "on");
                string description = context.Request["description"];
                string datefrom = context.Request["startdate"];
                string timefrom = context.Request["txtStart"];
                string dateto = context.Request["enddate"];
                string timeto = context.Request["txtEnd"];
                // A missing or non-numeric "type" or "reminder" makes int.Parse throw, and the
                // outer catch turns that into an error response.
                int type = int.Parse(context.Request["type"]);
                bool alllday = context.Request["alllday"] == "on" || context.Request["alllday"] == "1";
                DateTime startdate = System.DateTime.Now;
                DateTime enddate = System.DateTime.Now;

                // These default to now and are only replaced for timed events. For all-day events
                // both branches later overwrite the times with 00:00 and 23:59:59, so the current
                // clock time never reaches the saved row.
                var trimmedTimeFrom = DateTime.Now;
                var trimmedTimeTo = DateTime.Now;

                // A missing ticket id becomes 0, meaning no ticket. A value of -1 is handled near
                // the end of the method as a request to unlink the ticket.
                int ticketid = int.Parse(!string.IsNullOrWhiteSpace(context.Request["ticketid"]) ? context.Request["ticketid"] : "0");
                int oldticketid = 0;
                int reminder = int.Parse(context.Request["reminder"]);
                
                string color = "";
                string weekdays = "";
                bool isadeletecall = (context.Request["delete"] == "true");
                bool repeating = (context.Request["repeat"] ?? "") == "on";
                List<DayOfWeek> listofdays = new List<DayOfWeek>();
                bool sendreminder = false;

                var allEventInfo = new List<EventInfo>();
                
                // At least one agent or team is required unless the event is public or this is a
                // delete. An empty JSON object "{}" counts as nothing selected.
                if (string.IsNullOrWhiteSpace(context.Request["agents"]) || context.Request["agents"] == "{}")
                {
                    if (string.IsNullOrWhiteSpace(context.Request["teams"]) || context.Request["teams"] == "{}")
                    {
                        if (!ispublic && context.Request["delete"] != "true")
                        {
                            throw new CustomException("No members selected.", "");
                        }
                    }
                }

#region agents

                var agentsdict = new Dictionary<Int32, LS.Models.EventAgent>();
                // Json.NET reads whole numbers inside an object-typed dictionary as long, hence
                // the double cast (int)(long) below. A JSON null yields a null dictionary, which
                // leaves agentsdict empty. An id missing from the cached agents throws
                // KeyNotFoundException, and a repeated id makes Add throw.
                var requestedAgentsDict =  JsonConvert.DeserializeObject<Dictionary<int, Dictionary<string, object>>>(context.Request["agents"]); // [{"id":11,"editAllowed":true}]
                if (requestedAgentsDict != null)
                {
                    foreach (var agentDict in requestedAgentsDict.Values)
                    {
                        var id = (int) (long) agentDict["id"];
                        var eventagent = new LS.Models.EventAgent(agents[id], Utils.FixDbNull<bool>(agentDict["editAllowed"]));
                        agentsdict.Add(id, eventagent);
                    }
                }

#endregion

#region teams

                // Teams are read the same way as agents. An unknown team id or a duplicate entry
                // throws and becomes an error response.
                var teamsdict = new Dictionary<Int32, LS.Models.EventTeam>();
                var requestedTeamsDict = JsonConvert.DeserializeObject<Dictionary<int, Dictionary<string, object>>>(context.Request["teams"]);
                if (requestedTeamsDict != null)
                {
                    foreach (var teamDict in requestedTeamsDict.Values)
                    {
                        var id = (int) (long)teamDict["id"];
                        var eventteam = new LS.Models.EventTeam(teams[id], Utils.FixDbNull<bool>(teamDict["editAllowed"]));
                        teamsdict.Add(id, eventteam);
                    }
                }

#endregion

                // A delete skips all date parsing. The dates stay at the current time and the
                // color stays empty; only the echoed response rows use them.
                if (!isadeletecall)
                {
#region calculations

                    // Builds a seven-character mask from the weekday1 to weekday7 checkboxes, with
                    // index 0 for Monday and index 6 for Sunday. For example, only weekday1 and
                    // weekday3 ticked gives "1010000", which becomes Monday and Wednesday below.
                    for (int i = 1; i < 8; i++)
                        weekdays += (context.Request["weekday" + i] ?? "0") == "on" ? "1" : "0";

                    // Repeating event and dates will then be shown incorrectly.
                    if (repeating && context.Request["repeattype"] == "2" && weekdays == "0000000")
                        throw new CustomException("Please select at least one weekday.", "");
                    if (weekdays[0] == '1') listofdays.Add(DayOfWeek.Monday);
                    if (weekdays[1] == '1') listofdays.Add(DayOfWeek.Tuesday);
                    if (weekdays[2] == '1') listofdays.Add(DayOfWeek.Wednesday);
                    if (weekdays[3] == '1') listofdays.Add(DayOfWeek.Thursday);
                    if (weekdays[4] == '1') listofdays.Add(DayOfWeek.Friday);
                    if (weekdays[5] == '1') listofdays.Add(DayOfWeek.Saturday);
                    if (weekdays[6] == '1') listofdays.Add(DayOfWeek.Sunday);

                    // The user's date format has "MM" and "dd" relaxed to "M" and "d". Exact
                    // parsing then accepts both one-digit and two-digit months and days, so
                    // "5-3-…" and "05-03-…" both parse under a "dd-MM-yyyy" setting.
                    if (!DateTime.TryParseExact(datefrom, ((WebUser)context.Session["Webuser"]).DateFormat.Replace("MM", "M").Replace("dd", "d"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out startdate))
                        throw new CustomException("Invalid start date.", "");
                    if (!DateTime.TryParseExact(dateto, ((WebUser)context.Session["Webuser"]).DateFormat.Replace("MM", "M").Replace("dd", "d"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out enddate))
                        throw new CustomException("Invalid end date.", "");

                    // Times are only parsed for timed events. For all-day events the time fields
                    // are ignored even when present.
                    if (!alllday)
                    {
                        if (!DateTime.TryParse(timefrom, out trimmedTimeFrom))
                            throw new CustomException("Invalid start hour.", "");
                        if (!DateTime.TryParse(timeto, out trimmedTimeTo))
                            throw new CustomException("Invalid end hour.", "");
                    }

                    // Combines the parsed date with the parsed hour and minute and drops seconds,
                    // so every timed start and end has whole-minute precision.
                    startdate = new DateTime(startdate.Year, startdate.Month, startdate.Day, trimmedTimeFrom.Hour, trimmedTimeFrom.Minute, 0);
                    enddate = new DateTime(enddate.Year, enddate.Month, enddate.Day, trimmedTimeTo.Hour, trimmedTimeTo.Minute, 0);
                    // The color comes from the event type. An unknown type id leaves no rows,
                    // Rows[0] throws, and the save fails.
                    color = DB.ExecuteDataset("SELECT color FROM htblscheduletypes WHERE typeid=@p1",
                        DB.NewDBParameter("@p1", type)).Rows[0][0].ToString();

                    if (!alllday)
                    {
                        // Timed events shorter than 15 minutes are stretched to exactly 15. Start
                        // 10:00 and end 10:05 gives a 5-minute difference, so 10 minutes are added
                        // and the end becomes 10:15. An end of 09:50 gives -10, so 25 are added,
                        // also reaching 10:15. A timed event therefore never fails the later
                        // end-before-start check.
                        TimeSpan timediff = enddate - startdate;
                        if (timediff.TotalMinutes < 15)
                        {
                            double oldtotalminutes = 15.0;
                            TimeSpan temp = enddate - startdate;
                            enddate = enddate.AddMinutes(oldtotalminutes - temp.TotalMinutes);
                        }
                    }
#endregion
                }

                // The update branch runs only for a real edit. A copy, or a request without a
                // parsable id, goes to the insert branch.
                if (!iscopy && success)
                {
#region update

                    // The cached Event object is reused and mutated below, and its existing
                    // Creator is kept as the creator for the response.
                    schedule = EventController.GetCachedEvent(scheduleid);
                    creator = schedule.Creator;

                    DataTable table;
                    if (isadeletecall)
                    {
                        // The ticket and title are read before the delete so the history entry can
                        // name them. Any failure while reading them or writing history is
                        // swallowed so the deletion still goes ahead.
                        table = DB.ExecuteDataset("SELECT ticketid, title FROM htblschedule WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));
                        try
                        {
                            if (table.Rows[0]["ticketid"] != DBNull.Value)
                                oldticketid = (int)table.Rows[0]["ticketid"];
                            var variables = new Dictionary<HistoryItem, object>
                            {
                                {HistoryItem.Action, table.Rows[0]["title"]},
                                {HistoryItem.Status, 1},
                                {HistoryItem.ScheduleID, scheduleid}
                            };
                            HistoryController.InsertHistory(HistoryType.TaskRemoved, oldticketid > 0 ? oldticketid : 0, variables);
                        }
                        catch { }

                        // A Deleted info entry is recorded and dismissed for the acting agent,
                        // then the entry is attached to the cached event before EventController
                        // removes it.
                        var info = EventReminderController.InsertEventInfo(EventInfoType.Deleted, scheduleid, User.Current().UserID);

                        EventReminderController.DismissEventInfo(scheduleid, User.Current().AgentID);
                        schedule.EventInfo.Add(info);
                        EventController.DeleteEvent(scheduleid);
                        sendreminder = true;

                        // A delete adds an empty first row, so every response row appended at the
                        // end of the method sits one position later than for a save.
                        ret.AddedRows.Add(new[] { "" });
                    }
                    else
                    {
                        if (alllday)
                        {
                            // All-day events span 00:00:00.000 to 23:59:59.059 of their days,
                            // keeping the parsed DateTimeKind.
                            startdate = new DateTime(startdate.Year, startdate.Month, startdate.Day, 0, 0, 0, 0, startdate.Kind);
                            enddate = new DateTime(enddate.Year, enddate.Month, enddate.Day, 23, 59, 59, 59, enddate.Kind);
                        }
                        if (enddate < startdate)
                            throw new CustomException("End date needs to be later than start date.", "");
                        // The event must be shorter than its repeat period. repeattype 1 is daily,
                        // 2 weekly, 3 monthly and 4 yearly, matching the cases in
                        // CalculateEventEnd. A weekly event from Monday 09:00 to the next Monday
                        // 09:00 fails, because start plus 7 days is not earlier than the end.
                        if (repeating)
                        {
                            if (context.Request["repeattype"] == "1" && startdate.AddDays(1) <= enddate)
                                throw new CustomException(Tr.Do("Event is too long to repeat daily."), "");
                            if (context.Request["repeattype"] == "2" && startdate.AddDays(7) <= enddate)
                                throw new CustomException(Tr.Do("Event is too long to repeat weekly."), "");
                            if (context.Request["repeattype"] == "3" && startdate.AddMonths(1) <= enddate)
                                throw new CustomException(Tr.Do("Event is too long to repeat monthly."), "");
                            if (context.Request["repeattype"] == "4" && startdate.AddYears(1) <= enddate)
                                throw new CustomException(Tr.Do("Event is too long to repeat yearly."), "");
                        }

                        try
                        {
                            // A NULL ticket column makes the cast throw, and the empty catch then
                            // leaves oldticketid at 0.
                            oldticketid = (int)DB.ExecuteScalar("SELECT ticketid FROM htblschedule WHERE scheduleid = @p1",
                                DB.NewDBParameter("@p1", scheduleid));
                        }
                        catch { }

                        // The previous values are read before the UPDATE below. Change detection
                        // compares against this row, so moving the read after the update would
                        // report no changes. A missing schedule row makes Rows[0] throw.
                        DataRow olddata = DB.ExecuteDataset(
                            @"SELECT * FROM htblschedule LEFT JOIN htblschedulerepeat ON htblschedule.scheduleid = htblschedulerepeat.scheduleid
                                                                WHERE htblschedule.scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid)).Rows[0];

                        // The ticket link is not written here; it is handled after the repeat
                        // rule, where unlinking and relinking also record history.
                        DB.ExecuteNonQuery(
                            "UPDATE htblschedule SET title=@p1, description=@p2, [date]=@p4, enddate=@p5, typeid=@p6, allday=@p7, reminder = @p12, [public] = @public, alteredby = @alteredby WHERE scheduleid=@p3",
                            DB.NewDBParameter("@p1", title),
                            DB.NewDBParameter("@p2", description),
                            DB.NewDBParameter("@p3", scheduleid),
                            DB.NewDBParameter("@p4", startdate),
                            DB.NewDBParameter("@p5", enddate),
                            DB.NewDBParameter("@p6", type),
                            DB.NewDBParameter("@p7", alllday ? 1 : 0),
                            DB.NewDBParameter("@p12", reminder),
                            DB.NewDBParameter("@public", ispublic),
                            DB.NewDBParameter("@alteredby", User.Current().UserID));

                        // Collects one entry for each kind of change. Each entry becomes an
                        // EventInfo record for this event below.
                        List<EventInfoType> infotype = new List<EventInfoType>();

                        // Values are compared as strings, so a NULL description in the database
                        // ("" after ToString) equals an empty submitted description.
                        if (description != olddata["description"].ToString())
                            infotype.Add(EventInfoType.AlteredDescription);
                        if (title != olddata["title"].ToString())
                            infotype.Add(EventInfoType.AlteredTitle);
                        if (type.ToString() != olddata["typeid"].ToString())
                            infotype.Add(EventInfoType.AlteredType);

                        #region check agents
                        // Loads the agent ids stored before this save. They must be read before
                        // the agent rows are deleted further down, because they are used again to
                        // detect added and removed agents.
                        var selectedagents = iscopy || !success ? new List<int>() : new List<int>(DB.ExecuteDataset(@"SELECT agentid FROM htblscheduleagents WHERE scheduleid = @scheduleid", DB.NewDBParameter("@scheduleid", scheduleid)).AsEnumerable().Select(row => row.Field<int>("agentid")));
                        // Compares the stored and submitted agent sets. Different counts mark a
                        // change straight away. Otherwise each direction is checked. For example,
                        // stored [1,2] against submitted {2,3} has equal counts, but 3 is not
                        // stored, so AlteredAgents is added once.
                        if (selectedagents.Count != agentsdict.Count)
                            infotype.Add(EventInfoType.AlteredAgents);
                        else
                        {
                            foreach (var participant in agentsdict.Values)
                            {
                                if (!selectedagents.Contains(participant.Agent.AgentID) && !infotype.Contains(EventInfoType.AlteredAgents))
                                { infotype.Add(EventInfoType.AlteredAgents); break; }
                            }
                            if (!infotype.Contains(EventInfoType.AlteredAgents))
                            {
                                foreach (int i in selectedagents)
                                {
                                    if (!agentsdict.ContainsKey(i))
                                    { infotype.Add(EventInfoType.AlteredAgents); break; }
                                }
                            }
                        }
                        #endregion
                        
                        #region check teams
                        // Teams are compared the same way as agents, using the team rows read
                        // before they are replaced.
                        var selectedteams = iscopy || !success ? new List<int>() : new List<int>(DB.ExecuteDataset(@"SELECT teamid FROM htblscheduleteams WHERE scheduleid = @scheduleid", DB.NewDBParameter("@scheduleid", scheduleid)).AsEnumerable().Select(row => row.Field<int>("teamid")));
                        if (selectedteams.Count != teamsdict.Count)
                            infotype.Add(EventInfoType.AlteredTeams);
                        else
                        {
                            foreach (var participant in teamsdict.Values)
                            {
                                if (!selectedteams.Contains(participant.Team.TeamID) && !infotype.Contains(EventInfoType.AlteredTeams))
                                { infotype.Add(EventInfoType.AlteredTeams); break; }
                            }
                            if (!infotype.Contains(EventInfoType.AlteredTeams))
                            {
                                foreach (int i in selectedteams)
                                {
                                    if (!teamsdict.ContainsKey(i))
                                    { infotype.Add(EventInfoType.AlteredTeams); break; }
                                }
                            }
                        }
                        #endregion

                        // Seconds and milliseconds are stripped from both the new and the stored
                        // dates. This makes the comparison minute-precise, so the all-day end
                        // 23:59:59.059 and a stored 23:59:59 both become 23:59:00 and count as
                        // unchanged.
                        startdate = startdate.AddSeconds(-startdate.Second);
                        startdate = startdate.AddMilliseconds(-startdate.Millisecond);
                        DateTime olddate = (DateTime)olddata["date"];
                        olddate = olddate.AddSeconds(-olddate.Second);
                        olddate = olddate.AddMilliseconds(-olddate.Millisecond);

                        enddate = enddate.AddSeconds(-enddate.Second);
                        enddate = enddate.AddMilliseconds(-enddate.Millisecond);
                        DateTime oldenddate = (DateTime)olddata["enddate"];
                        oldenddate = oldenddate.AddSeconds(-oldenddate.Second);
                        oldenddate = oldenddate.AddMilliseconds(-oldenddate.Millisecond);

                        if (startdate != olddate || enddate != oldenddate || alllday != (bool)olddata["allday"])
                            infotype.Add(EventInfoType.DateAltered);

                        // addedvalues gains one entry per EventInfo built in this block and the
                        // agent loops below. Its count decides whether the infos are written at
                        // all.
                        var i2 = 1;
                        var addedvalues = new List<String>();
                        var dbparam = new List<IDbDataParameter>();
                        var eventInfo = new List<EventInfo>();

                        // Each change kind becomes an EventInfo with no target agent, timestamped
                        // with the database clock.
                        foreach (var type1 in infotype)
                        {
                            addedvalues.Add(string.Concat("(@null,@t", i2, ",@scheduleid,@userid)"));
                            dbparam.Add(DB.NewDBParameter("@t" + i2++, (int) type1));
                            var info = new EventInfo(type1, scheduleid, User.Current().UserID, null, DB.GetDBDate(), null);
                            eventInfo.Add(info);
                        }
                        
                        // Team participation is replaced wholesale: all rows for the event are
                        // deleted, then one row is inserted per submitted team with its edit flag.
                        DB.ExecuteNonQuery("DELETE FROM htblscheduleteams WHERE scheduleid = @scheduleid", DB.NewDBParameter("@scheduleid", scheduleid));
                        foreach (var participant in teamsdict.Values)
                        {
                            DB.ExecuteNonQuery(
                                "INSERT INTO htblscheduleteams (scheduleid, TeamID, EditAllowed) VALUES (@scheduleid, @teamid, @editAllowed)",
                                DB.NewDBParameter("@scheduleid", scheduleid),
                                DB.NewDBParameter("@teamid", participant.Team.TeamID),
                                DB.NewDBParameter("@editAllowed", participant.CanEditEvent));
                        }

                        // Agent rows are replaced the same way. Each agent's nextreminder starts
                        // at the event start.
                        DB.ExecuteNonQuery("DELETE FROM htblscheduleagents WHERE scheduleid = @scheduleid", DB.NewDBParameter("@scheduleid", scheduleid));
                        var i1 = 1;
                        foreach (var participant in agentsdict.Values)
                        {
                            DB.ExecuteNonQuery(
                                "INSERT INTO htblscheduleagents (scheduleid, agentid, nextreminder, editAllowed) VALUES (@scheduleid, @agentid, @nextreminder, @editAllowed)",
                                DB.NewDBParameter("@scheduleid", scheduleid),
                                DB.NewDBParameter("@agentid", participant.Agent.AgentID),
                                DB.NewDBParameter("@nextreminder", startdate),
                                DB.NewDBParameter("@editAllowed", participant.CanEditEvent));
                            // Agents who are new to the event, other than the acting agent, get an
                            // AddedToEvent entry. The check uses selectedagents, which still holds
                            // the pre-save list.
                            if (participant.Agent.AgentID != User.Current().AgentID && !selectedagents.Contains(participant.Agent.AgentID))
                            {
                                addedvalues.Add(String.Concat("(@a", i1, ",@addedToEvent,@scheduleid,@userid)"));
                                dbparam.Add(DB.NewDBParameter("@a" + i1++, participant.Agent.AgentID));
                                var info = new EventInfo(EventInfoType.AddedToEvent, scheduleid, User.Current().UserID, null, DB.GetDBDate(), participant.Agent);
                                eventInfo.Add(info);
                            }
                        }

                        // Agents who were stored before but are no longer submitted, other than
                        // the acting agent, get a RemovedFromEvent entry.
                        foreach (var a in selectedagents)
                        {
                            if (!agentsdict.ContainsKey(a) && a != User.Current().AgentID)
                            {
                                addedvalues.Add(String.Concat("(@a", i1, ",@removedFromEvent,@scheduleid,@userid)"));
                                dbparam.Add(DB.NewDBParameter("@a" + i1++, a));
                                var agent = AgentController.GetCachedAgent(a);
                                var info = new EventInfo(EventInfoType.RemovedFromEvent, scheduleid, User.Current().UserID, null, DB.GetDBDate(), agent);
                                eventInfo.Add(info);
                            }
                        }
                        
                        // Each collected info is stored and also added to allEventInfo, which is
                        // later attached to the cached event. After every insert the event's info
                        // is dismissed for the acting agent, and sendreminder is set so the client
                        // knows notifications were produced.
                        if (addedvalues.Count > 0)
                        {
                            foreach (var i in eventInfo)
                            {
                                var newinfo = EventReminderController.InsertEventInfo(i.Type, i.EventID, i.UserID, i.Agent);
                                allEventInfo.Add(newinfo);

                                EventReminderController.DismissEventInfo(scheduleid, User.Current().AgentID);
                                sendreminder = true;
                            }
                        }

                        // A ticket that was linked before the save receives an EditedTask history
                        // entry, since this branch only runs for an existing event.
                        if (oldticketid > 0)
                        {
                            var variables = new Dictionary<HistoryItem, object>
                            {
                                {HistoryItem.Action, scheduleid},
                                {HistoryItem.Status, 1},
                                {HistoryItem.ScheduleID, scheduleid}
                            };
                            HistoryController.InsertHistory(iscopy || !success ? HistoryType.TaskAdded : HistoryType.EditedTask, oldticketid, variables);
                        }

                        // When the event now starts in the future, its reminder rows are removed.
                        // Every cached per-agent reminder entry on the event is set to null so
                        // reminders are worked out again.
                        if (startdate > DateTime.Now)
                        {
                            DB.ExecuteNonQuery("DELETE FROM htbleventreminders WHERE eventid = @eventid", DB.NewDBParameter("@eventid", scheduleid));
                            foreach (var agent in AgentController.GetClonedCachedAgents().Values.ToList())
                            {
                                if (schedule.ReminderPerAgent.ContainsKey(agent.AgentID))
                                    schedule.ReminderPerAgent[agent.AgentID] = null;
                            }
                        }
                    }
#endregion
                }
                else
                {
#region copy or create

                    // A new or copied event is owned by the acting agent. An agent missing from
                    // the cached agents throws and becomes an error response.
                    creator = agents[User.Current().AgentID];
                    if (alllday)
                    {
                        startdate = new DateTime(startdate.Year, startdate.Month, startdate.Day, 0, 0, 0, 0, startdate.Kind);
                        enddate = new DateTime(enddate.Year, enddate.Month, enddate.Day, 23, 59, 59, 59, enddate.Kind);
                    }
                    if (enddate < startdate)
                        throw new CustomException("End date needs to be later than start date.", "");
                    if (repeating)
                    {
                        if (context.Request["repeattype"] == "1" && startdate.AddDays(1) <= enddate)
                            throw new CustomException(Tr.Do("Event is too long to repeat daily."), "");
                        if (context.Request["repeattype"] == "2" && startdate.AddDays(7) <= enddate)
                            throw new CustomException(Tr.Do("Event is too long to repeat weekly."), "");
                        if (context.Request["repeattype"] == "3" && startdate.AddMonths(1) <= enddate)
                            throw new CustomException(Tr.Do("Event is too long to repeat Monthly."), "");
                        if (context.Request["repeattype"] == "4" && startdate.AddYears(1) <= enddate)
                            throw new CustomException(Tr.Do("Event is too long to repeat Yearly."), "");
                    }

                    // The new id comes back through the out parameter into scheduleid. Everything
                    // after this point uses the new id, including the cache key and the cleanup on
                    // failure.
                    DB.ExecuteInsert("INSERT htblschedule (title, description, createdBy, ticketid, [date], enddate, typeid, allday, reminder, [public], processed) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p11, @public, 1)", out scheduleid,
                                    DB.NewDBParameter("@p1", title),
                                    DB.NewDBParameter("@p2", description),
                                    DB.NewDBParameter("@p3", User.Current().AgentID),
                                    DB.NewDBParameter("@p4", ticketid),
                                    DB.NewDBParameter("@p5", startdate),
                                    DB.NewDBParameter("@p6", enddate),
                                    DB.NewDBParameter("@p7", type),
                                    DB.NewDBParameter("@p8", alllday),
                                    DB.NewDBParameter("@p11", reminder),
                                    DB.NewDBParameter("@public", ispublic));
                    created = true;

                    // Creation is recorded once, followed by an AddedToEvent entry for each
                    // participant other than the acting agent. Any of these sets sendreminder.
                    var eventInformation = EventReminderController.InsertEventInfo(EventInfoType.Created, scheduleid, User.Current().UserID);
                    allEventInfo.Add(eventInformation);
                    sendreminder = true;

                    // The new event's team and agent rows are inserted here; the insert branch has
                    // no old rows to delete first.
                    foreach (var participant in teamsdict.Values)
                    {
                        DB.ExecuteNonQuery(
                            "INSERT INTO htblscheduleteams (scheduleid, TeamID, EditAllowed) VALUES (@scheduleid, @teamid, @editAllowed)",
                            DB.NewDBParameter("@scheduleid", scheduleid),
                            DB.NewDBParameter("@teamid", participant.Team.TeamID),
                            DB.NewDBParameter("@editAllowed", participant.CanEditEvent));
                    }
                    foreach (var ev in agentsdict.Values)
                    {
                        DB.ExecuteNonQuery(
                            "INSERT INTO htblscheduleagents (scheduleid, agentid, nextreminder, editAllowed) VALUES (@scheduleid, @agentid, @nextreminder,@editAllowed)",
                            DB.NewDBParameter("@scheduleid", scheduleid),
                            DB.NewDBParameter("@agentid", ev.Agent.AgentID),
                            DB.NewDBParameter("@nextreminder", startdate),
                            DB.NewDBParameter("@editAllowed", ev.CanEditEvent));

                        if (ev.Agent.AgentID != User.Current().AgentID)
                        {
                            eventInformation = EventReminderController.InsertEventInfo(EventInfoType.AddedToEvent, scheduleid, User.Current().UserID, ev.Agent);
                            allEventInfo.Add(eventInformation);
                            sendreminder = true;
                        }
                    }
#endregion
                }
                #region repeat
                
                // The ticket subject is looked up even when ticketid is 0. A Ticket object is only
                // built for a non-zero id, so the unlink value -1 also produces one.
                string ticketsubject =
                    (string)
                    DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @ticketid",
                                     DB.NewDBParameter("@ticketid", ticketid));
                Models.Ticket ticket = null;
                if (ticketid != 0)
                    ticket = new Models.Ticket(ticketid, ticketsubject);
                if (!isadeletecall)
                {
                    // The event type is taken from the cached types by id. An id not in the cache
                    // throws and fails the save.
                    EventType eventtype = EventTypeController.GetClonedCachedEventTypes()[type];
                    if (repeating)
                    {
                        // Each missing repeat field falls back to a default, for example an
                        // interval of 15 when "amount" is absent. A non-numeric value makes
                        // int.Parse throw.
                        int repeattype = int.Parse(context.Request["repeattype"] ?? "1");
                        int amount = int.Parse(context.Request["amount"] ?? "15");
                        int ends = int.Parse(context.Request["ends"] ?? "1");
                        bool repeatbyday = int.Parse(context.Request["repeatby"] ?? "0") == 1;
                        int monthday = int.Parse(context.Request["monthday"] ?? "1");
                        int monthweekday = int.Parse(context.Request["monthweekday"] ?? "1");
                        int monthweekdayday = int.Parse(context.Request["monthweekdayday"] ?? "1");
                        int occurrences = int.Parse(context.Request["occurrences"] ?? "1");
                        DateTime enddate2 = DateTime.MinValue;
                        // When "ends" is "2", the series is limited by count and its last date is
                        // computed by CalculateEventEnd. That method needs at least one weekday
                        // for weekly series, which the "0000000" check above ensures.
                        if (context.Request["ends"] == "2") //ends after
                        {
                            enddate2 = CalculateEventEnd(startdate, enddate, repeattype, occurrences, amount, monthday, monthweekdayday,
                                                         monthweekday, repeatbyday, listofdays);
                        }
                        else if (DateTime.TryParseExact(context.Request["repeatenddate"], ((WebUser)context.Session["Webuser"]).DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out enddate2))
                        {
                          // event ends on specific date
                          enddate2 = enddate2.AddHours(23).AddMinutes(59).AddSeconds(59);
                        } else { // no end date specified
                          // When neither a count nor a parsable date is given, RepeatEndDate
                          // becomes now. Schedule ignores RepeatEndDate for series whose EndType
                          // is 1.
                          enddate2 = DateTime.Now;
                        }
                        // On update this fills in the cached object fetched earlier; on create or
                        // copy it fills in the new Event made at the top of the method.
                        schedule.EventID = scheduleid;
                        schedule.Title = title;
                        schedule.Start = startdate;
                        schedule.End = enddate;
                        schedule.Description = description;
                        schedule.IsAllDay = alllday;
                        schedule.Ticket = ticket;
                        schedule.Subject = "subject";
                        schedule.EventType = eventtype;
                        schedule.IsPublic = ispublic;
                        schedule.IsRepeating = repeating;
                        schedule.Agents = agentsdict;
                        schedule.Teams = teamsdict;
                        schedule.Creator = creator;
                        schedule.RepeatType = (Period)repeattype;
                        schedule.Occurences = occurrences;
                        schedule.EndType = ends;
                        schedule.RepeatEndDate = enddate2;
                        schedule.Amount = amount;
                        schedule.WeekDays = listofdays;
                        schedule.ByDayOfMonth = repeatbyday;
                        schedule.DayOfMonth = monthday;
                        schedule.WeekNumber = monthweekday;
                        schedule.Weekday = (DayOfWeek) monthweekdayday;
                        schedule.ReminderTime = reminder;
                        schedule.Deleted = false;
                        schedule.EventInfo.AddRange(allEventInfo);
                        //update repeating
                        DataTable dt = DB.ExecuteDataset("SELECT * FROM htblschedulerepeat WHERE scheduleid = @scheduleID",
                                                         DB.NewDBParameter("@scheduleID", scheduleid));
                        //existing event that is repeating
                        if (dt.Rows.Count > 0)
                        {
                            // Stored repeat values are compared field by field, and the row is
                            // rewritten only if one differs.
                            bool hasdatachanged = false;
                            DataRow r = dt.Rows[0];
                            if (repeattype != (int)r["repeattype"])
                                hasdatachanged = true;
                            if (amount != (int)r["amount"])
                                hasdatachanged = true;
                            if (occurrences != (int)r["occurrences"])
                                hasdatachanged = true;
                            if (ends != (int)r["ends"])
                                hasdatachanged = true;
                            // The "day" column holds either the month day or the week number
                            // followed by the weekday digit. For example, monthweekday 2 and
                            // monthweekdayday 3 are stored as "23" and compared as the integer 23.
                            if ((repeatbyday && monthday != (int)r["day"]) || (!repeatbyday && (int.Parse(monthweekday + "" + monthweekdayday) != (int)r["day"])))
                                hasdatachanged = true;
                            if (weekdays != (string)r["weekdays"])
                                hasdatachanged = true;
                            if (repeatbyday != (bool)r["dayofmonth"])
                                hasdatachanged = true;
                            if (hasdatachanged)
                            {
                                DB.ExecuteNonQuery(
                                    "UPDATE htblschedulerepeat SET repeattype = @repeattype, amount = @amount, dayofmonth = @dayofmonth, [day] = @day, ends = @ends, occurrences = @occurrences, weekdays = @weekdays, enddate = @enddate WHERE scheduleid = @scheduleid",
                                    DB.NewDBParameter("@scheduleid", scheduleid),
                                    DB.NewDBParameter("@repeattype", repeattype),
                                    DB.NewDBParameter("@amount", amount),
                                    DB.NewDBParameter("@dayofmonth", repeatbyday),
                                    DB.NewDBParameter("@day",
                                                      repeatbyday
                                                          ? monthday.ToString()
                                                          : monthweekday + "" + monthweekdayday),
                                    DB.NewDBParameter("@ends", ends),
                                    DB.NewDBParameter("@occurrences", occurrences),
                                    DB.NewDBParameter("@weekdays", weekdays),
                                    DB.NewDBParameter("@enddate", enddate2));
                                // After a rule change, the next reminder becomes the next
                                // occurrence minus ReminderTime minutes. An occurrence at 10:00
                                // with a 15-minute reminder gives 09:45. With no upcoming
                                // occurrence, NULL is stored, and cached per-agent reminders get
                                // DateTime.MinValue.
                                var newdate = EventController.GetUpcommingOccurence(schedule);
                                DateTime? reminderDate = null;
                                if (newdate != null)
                                    reminderDate = newdate.Value.AddMinutes(-schedule.ReminderTime);
                                DB.ExecuteNonQuery("UPDATE htbleventreminders SET NextReminder=@nextReminder WHERE eventid = @eventid",
                                    DB.NewDBParameter("@eventid", scheduleid),
                                    DB.NewDBParameter("@nextReminder", reminderDate.HasValue ? reminderDate.GetValueOrDefault() : DBNull.Value));
                                foreach (var agent in AgentController.GetClonedCachedAgents().Values.ToList())
                                {
                                    if (schedule.ReminderPerAgent.ContainsKey(agent.AgentID) && schedule.ReminderPerAgent[agent.AgentID] != null)
                                        schedule.ReminderPerAgent[agent.AgentID].NextReminder = reminderDate ?? DateTime.MinValue;
                                }
                            }
                        }
                        else
                        {
                            DB.ExecuteNonQuery(
                                "INSERT htblschedulerepeat (scheduleid, repeattype, amount, dayofmonth, [day], ends, occurrences, weekdays, enddate) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)",
                                DB.NewDBParameter("@p1", scheduleid),
                                DB.NewDBParameter("@p2", repeattype),
                                DB.NewDBParameter("@p3", amount),
                                DB.NewDBParameter("@p4", repeatbyday),
                                DB.NewDBParameter("@p5",
                                                  repeatbyday
                                                      ? monthday.ToString()
                                                      : (monthweekday + "" + monthweekdayday)),
                                DB.NewDBParameter("@p6", ends),
                                DB.NewDBParameter("@p7", occurrences),
                                DB.NewDBParameter("@p8", weekdays),
                                DB.NewDBParameter("@p9", enddate2));
                            // For a newly repeating event, NextReminder is set to the upcoming
                            // occurrence exactly as returned, with no ReminderTime subtracted. The
                            // same value goes into the cached per-agent reminders.
                            var newdate = EventController.GetUpcommingOccurence(schedule);
                            DB.ExecuteNonQuery("UPDATE htbleventreminders SET NextReminder=@nextReminder WHERE eventid = @eventid",
                                DB.NewDBParameter("@eventid", scheduleid),
                                DB.NewDBParameter("@nextReminder", newdate.HasValue ? newdate.GetValueOrDefault() : DBNull.Value));
                            foreach (var agent in AgentController.GetClonedCachedAgents().Values.ToList())
                            {
                                if (schedule.ReminderPerAgent.ContainsKey(agent.AgentID) && schedule.ReminderPerAgent[agent.AgentID] != null)
                                    schedule.ReminderPerAgent[agent.AgentID].NextReminder = newdate ?? DateTime.MinValue;
                            }
                        }
                    }
                    else //uncheck repeating
                    {
                        // Turning repetition off removes any stored rule. The cached object
                        // receives only the basic fields.
                        DB.ExecuteNonQuery("DELETE FROM htblschedulerepeat WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));
                        schedule.EventID = scheduleid;
                        schedule.Title = title;
                        schedule.Start = startdate;
                        schedule.End = enddate;
                        schedule.Description = description;
                        schedule.IsAllDay = alllday;
                        schedule.Ticket = ticket;
                        schedule.Subject = "subject";
                        schedule.EventType = eventtype;
                        schedule.IsPublic = ispublic;
                        schedule.IsRepeating = repeating;
                        schedule.Agents = agentsdict;
                        schedule.Teams = teamsdict;
                        schedule.Creator = creator;
                        schedule.ReminderTime = reminder;
                        schedule.Deleted = false;
                        schedule.EventInfo.AddRange(allEventInfo);
                    }
                    // Adds the event to the shared cache, or replaces its entry, so the next
                    // Schedule feed shows the saved state.
                    events[scheduleid] = schedule;
                    #endregion
                    // For a positive ticket id, any different positive ticket linked before is
                    // unlinked first, with a TaskRemovedFromTicket entry on that old ticket. The
                    // new link is then stored and TaskAdded is recorded. A freshly created event
                    // already carries the same ticket id from its insert, so only TaskAdded is
                    // recorded.
                    if (ticketid > 0)
                    {
                        DataTable oldticketdata = DB.ExecuteDataset("SELECT ticketid FROM htblschedule WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));
                        if (oldticketdata.Rows.Count > 0 && int.Parse(oldticketdata.Rows[0][0].ToString()) > 0 && int.Parse(oldticketdata.Rows[0][0].ToString()) != ticketid)
                        {
                            DB.ExecuteNonQuery("UPDATE htblschedule SET ticketid = 0 WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));
                            var variables1 = new Dictionary<HistoryItem, object>
                            {
                                {HistoryItem.Action, title},
                                {HistoryItem.Status, 1},
                                {HistoryItem.ScheduleID, scheduleid}
                            };
                            HistoryController.InsertHistory(HistoryType.TaskRemovedFromTicket, (int)(oldticketdata.Rows[0][0] ?? 0), variables1);
                        }
                        DB.ExecuteNonQuery("UPDATE htblschedule SET ticketid = @p2 WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid), DB.NewDBParameter("@p2", ticketid));
                        var variables = new Dictionary<HistoryItem, object>
                        {
                            {HistoryItem.Action, title},
                            {HistoryItem.Status, 1},
                            {HistoryItem.ScheduleID, scheduleid}
                        };
                        HistoryController.InsertHistory(HistoryType.TaskAdded, ticketid, variables);
                    }
                    else if (ticketid == -1) // unlink
                    {
                        // The value -1 unlinks. A previously linked positive ticket gets a
                        // TaskRemovedFromTicket entry, and the event's ticketid is set to 0.
                        DataTable oldticketdata = DB.ExecuteDataset("SELECT ticketid FROM htblschedule WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));
                        if (oldticketdata.Rows.Count > 0 && int.Parse(oldticketdata.Rows[0][0].ToString()) > 0)
                        {
                            var variables = new Dictionary<HistoryItem, object>
                            {
                                {HistoryItem.Action, title},
                                {HistoryItem.Status, 1},
                                {HistoryItem.ScheduleID, scheduleid}
                            };
                            HistoryController.InsertHistory(HistoryType.TaskRemovedFromTicket, (int)(oldticketdata.Rows[0][0] ?? 0), variables);
                        }
                        DB.ExecuteNonQuery("UPDATE htblschedule SET ticketid = @p2 WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid), DB.NewDBParameter("@p2", 0));
                    }
                }
                else
                {
                    // For a delete, this records another TaskRemoved entry with ticket 0 and the
                    // submitted title, then calls DeleteEvent for the id once more.
                    HistoryController.InsertHistory(HistoryType.TaskRemoved, 0, new Dictionary<HistoryItem, object>
                    {
                        {HistoryItem.Action, title},
                        {HistoryItem.Status, 1},
                        {HistoryItem.ScheduleID, scheduleid}
                    });

                    EventController.DeleteEvent(scheduleid);
                }
                // The client reads these rows by position: title, description, id, start, end,
                // color, all-day flag, agent names, raw agents JSON, raw teams JSON, creator name
                // (or "System"), creator id (or -1), type, and the notification flag. Text fields
                // are JavaScript-escaped. The dates use the server culture's default format.
                ret.AddedRows.Add(new[] { HttpUtility.JavaScriptStringEncode(title) });
                ret.AddedRows.Add(new[] { HttpUtility.JavaScriptStringEncode(description) });
                ret.AddedRows.Add(new[] { scheduleid.ToString() });
                ret.AddedRows.Add(new[] { startdate.ToString() });
                ret.AddedRows.Add(new[] { enddate.ToString() });
                ret.AddedRows.Add(new[] { HttpUtility.JavaScriptStringEncode(color) });
                ret.AddedRows.Add(new[] { alllday ? "1" : "0" });
                ret.AddedRows.Add(new[] { HttpUtility.JavaScriptStringEncode(String.Join(",", agentsdict.Select(participant => participant.Value.Agent.Client.Name).ToList())) });
                ret.AddedRows.Add(new[] { HttpUtility.JavaScriptStringEncode(context.Request["agents"]) });
                ret.AddedRows.Add(new[] { HttpUtility.JavaScriptStringEncode(context.Request["teams"]) });
                ret.AddedRows.Add(new[] { HttpUtility.JavaScriptStringEncode(creator != null ? creator.Client.Name : "System") });
                ret.AddedRows.Add(new[] { creator != null ? creator.AgentID.ToString() : "-1" });
                ret.AddedRows.Add(new[] { type.ToString() });
                ret.AddedRows.Add(new[] { sendreminder.ToString() });
            }
            catch (Exception ex)
            {
                // CustomException messages are meant for the user and are not logged. The exact
                // type comparison means any other exception, including a subclass, is also written
                // to the error log. Either way its message is returned to the client.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Emsg = ex.Message;
                ret.Error = true;
            }

            // Undoes a failed insert by deleting the new schedule row and its history rows. The
            // cache entry is removed under the shared events lock so concurrent readers never see
            // a half-saved event.
            if (ret.Error && created)
            {
                DB.ExecuteNonQuery("DELETE FROM htblschedule WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));
                DB.ExecuteNonQuery("DELETE FROM htblhistory WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));

                lock (CacheController.GetFromCache(CacheItem.Events_lock))
                {
                    if (events.ContainsKey(scheduleid))
                        events.Remove(scheduleid);
                }
            }

            page.Response.Write(ret.GetJson());
        }
        
        /// <summary>
        /// Returns the date of the last occurrence of a series with a fixed number of occurrences,
        /// carrying the first occurrence's end time of day. amount is the interval between repeats
        /// in days, weeks, months or years. An unknown repeatType leaves the date at start.
        /// </summary>
        private static DateTime CalculateEventEnd(DateTime start, DateTime end, int repeatType, int occurrences, int amount, int monthday, int weekday, int weeknumber, bool bydayofmonth, List<DayOfWeek> listofdays)
        {
            int i;
            DateTime d;
            DateTime dt = d = start;
            switch (repeatType)
            {
                case 1: //Daily
                    // Daily trace: occurrences 3 and amount 2 add 2 days twice, so the last
                    // occurrence falls 4 days after start.
                    for (i = 1; i < occurrences; i++)
                        dt = dt.AddDays(amount);
                    d = dt;
                    break;

                case 2: //Weekly
                    // Weekly: walks each day of a week from EventController.GetStartOfWeek and
                    // counts days that are selected and not before start. It then jumps amount
                    // weeks from that week's start. With a Monday-based week, a Wednesday start,
                    // days Mon and Fri and 3 occurrences, it counts that Friday, then next Monday
                    // and Friday, and stops on the second Friday. listofdays must not be empty, or
                    // the count never rises.
                    dt = EventController.GetStartOfWeek(start);
                    i = 0;

                    while (i < occurrences)
                    {
                        DateTime temp = dt;
                        for (int j = 0; j < 7; j++)
                        {
                            if (listofdays.Contains(dt.DayOfWeek) && dt >= start)
                                i++;
                            // Once the count is reached, dt stops advancing for the rest of the
                            // week, so it stays on the final occurrence.
                            if (i < occurrences)
                                dt = dt.AddDays(1);
                        }
                        if (i < occurrences)
                            dt = EventController.GetStartOfWeek(temp).AddDays(amount * 7);
                    }
                    d = dt;
                    break;

                case 3: //Monthly
                    i = 1;
                    if (bydayofmonth)
                    {
                        // By day of month, the first occurrence is chosen as follows. A monthday
                        // later than the start's day falls in the start month, clamped to the
                        // month's length. An earlier monthday falls amount months later. An equal
                        // day is the start itself.
                        if (start.Day < monthday)
                        {
                            dt = new DateTime(start.Year, start.Month, Math.Min(monthday, DateTime.DaysInMonth(start.Year, start.Month)), start.Hour, start.Minute,
                                              start.Second);
                        }
                        else if (start.Day > monthday)
                        {
                            DateTime temp = start.AddMonths(amount);
                            if (DateTime.DaysInMonth(temp.Year, temp.Month) >= monthday)
                                dt = new DateTime(temp.Year, temp.Month, monthday, temp.Hour, temp.Minute, temp.Second);
                            else
                                dt = new DateTime(temp.Year, temp.Month, DateTime.DaysInMonth(temp.Year, temp.Month), temp.Hour, temp.Minute, temp.Second);
                        }
                        else
                        {
                            dt = start;
                        }
                        // Each further occurrence adds amount months and clamps to the month's
                        // length, always returning to monthday when possible. With monthday 31, a
                        // 30-day month gives day 30 and the next 31-day month gives day 31 again.
                        while (i < occurrences)
                        {
                            i++;
                            DateTime temp = dt.AddMonths(amount);
                            if (DateTime.DaysInMonth(temp.Year, temp.Month) >= monthday)
                                dt = new DateTime(temp.Year, temp.Month, monthday, temp.Hour, temp.Minute, temp.Second);
                            else
                                dt = new DateTime(temp.Year, temp.Month, DateTime.DaysInMonth(temp.Year, temp.Month), temp.Hour, temp.Minute, temp.Second);
                        }
                    }
                    else
                    {
                        // The submitted weekday 7 becomes 0, which is DayOfWeek.Sunday. Values 1
                        // to 6 cast directly to Monday through Saturday.
                        int day = weekday == 7 ? 0 : weekday;
                        DateTime a = EventController.GetWeekdayOfMonth(start, weeknumber, (DayOfWeek)day);
                        // If the matching weekday in the start month falls before start, the first
                        // occurrence moves amount months ahead. Each further occurrence is
                        // recomputed from the previous one plus amount months.
                        if (a < start)
                            dt = EventController.GetWeekdayOfMonth(start.AddMonths(amount), weeknumber, (DayOfWeek)day);
                        else if (a > start)
                            dt = a;
                        else
                            dt = start;
                        while (i < occurrences)
                        {
                            i++;
                            dt = EventController.GetWeekdayOfMonth(dt.AddMonths(amount), weeknumber, (DayOfWeek)day);
                        }
                    }
                    d = dt;
                    break;

                case 4: //Yearly
                    i = 1;
                    // Yearly: each further occurrence adds amount years. Occurrences 3 and amount
                    // 1 lead to two years after start.
                    while (i < occurrences)
                    {
                        i++;
                        dt = dt.AddYears(amount);
                    }
                    d = dt;
                    break;
            }

            // Only the date part comes from the computed occurrence. The time is the original
            // end's hour and minute with seconds set to zero.
            return new DateTime(d.Year, d.Month, d.Day, end.Hour, end.Minute, 0);
        }

        /// <summary>
        /// Lengthens or shortens an event by the client-reported "days" and "minutes" added to its
        /// stored end date, then updates the row and the cached event. An end at 10:00 with days 0
        /// and minutes 30 becomes 10:30. It writes "1" when the new end's end of day is still now
        /// or later, and "0" otherwise.
        /// </summary>
        private static void EventResize()
        {
            int scheduleid;
            HttpContext context = HttpContext.Current;
            scheduleid = int.Parse(context.Request["id"]);
            int days = int.Parse(context.Request["days"]);
            int minutes = int.Parse(context.Request["minutes"]);
            DateTime dtlastreminder;
            int ticketid = 0;
            // Participants are read first so each one except the acting agent can be notified of
            // the date change.
            List<int> usersingroup = new List<int>(DB.ExecuteDataset("SELECT agentid FROM htblscheduleagents WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid)).AsEnumerable().Select(af => af.Field<int>("agentid")));
            //Select enddate, ticketid and reminder        
            DataTable data = DB.ExecuteDataset("SELECT enddate, ticketid, reminder FROM htblschedule WHERE scheduleid=@p1", DB.NewDBParameter("@p1", scheduleid));
            dtlastreminder = (DateTime)data.Rows[0]["enddate"];
            // A NULL ticket column makes int.Parse fail, and the empty catch leaves ticketid at 0,
            // meaning no ticket history.
            try { ticketid = int.Parse(data.Rows[0]["ticketid"].ToString()); }
            catch { }

            dtlastreminder = dtlastreminder.AddDays(days);
            dtlastreminder = dtlastreminder.AddMinutes(minutes);
            DB.ExecuteNonQuery("UPDATE htblschedule SET enddate=@p1 WHERE scheduleid=@scheduleid",
                DB.NewDBParameter("@p1", dtlastreminder),
                DB.NewDBParameter("@scheduleid", scheduleid));

            Event ev = EventController.GetCachedEvent(scheduleid);
            // The cached event is changed in place so the next feed matches the database without a
            // reload.
            ev.End = dtlastreminder;

            foreach (var aid in usersingroup)
            {
                if (aid != User.Current().AgentID)
                {
                    var agent = AgentController.GetCachedAgent(aid);
                    var eventinfo = EventReminderController.InsertEventInfo(EventInfoType.DateAltered, scheduleid, User.Current().UserID, agent);
                    ev.EventInfo.Add(eventinfo);
                }
            }
            // After the others are notified, the event's info is dismissed for the acting agent.
            EventReminderController.DismissEventInfo(scheduleid, User.Current().AgentID);
            
            if (ticketid != 0)
            {
                var variables = new Dictionary<HistoryItem, object>
                {
                    {HistoryItem.Status, 1},
                    {HistoryItem.ScheduleID, scheduleid}
                };
                HistoryController.InsertHistory(HistoryType.EditedTask, ticketid, variables);
            }
            context.Response.Write(General.EndOfDay(dtlastreminder) < DateTime.Now ? "0" : "1");
        }

        /// <summary>
        /// Moves an event by the same days and minutes applied to both start and end, keeping its
        /// length, and stores the all-day flag the client reports. It writes "1" or "0" depending
        /// on whether the new end's end of day has passed.
        /// </summary>
        private static void EventDrop()
        {
            int scheduleid;
            Event ev;
            HttpContext context = HttpContext.Current;
            scheduleid = int.Parse(context.Request["id"]);
            int days = int.Parse(context.Request["days"]);
            int minutes = int.Parse(context.Request["minutes"]);
            bool allday = int.Parse(context.Request["allday"]) == 1;
            DataTable dt;
            DateTime dtlastreminder;
            DateTime dtend;
            int ticketid = 0;
            List<int> usersingroup = new List<int>(DB.ExecuteDataset("SELECT agentid FROM htblscheduleagents WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid)).AsEnumerable().Select(af => af.Field<int>("agentid")));
            //Select date and enddate and ticketid      
            dt = DB.ExecuteDataset("SELECT [date], enddate, ticketid, reminder FROM htblschedule WHERE scheduleid=@p1", DB.NewDBParameter("@p1", scheduleid));
            // The variable dtlastreminder holds the new start and dtend holds the new end.
            dtlastreminder = ((DateTime)dt.Rows[0]["date"]).AddDays(days);
            dtlastreminder = dtlastreminder.AddMinutes(minutes);
            dtend = ((DateTime)dt.Rows[0]["enddate"]).AddDays(days);
            dtend = dtend.AddMinutes(minutes);
            try { ticketid = int.Parse(dt.Rows[0]["ticketid"].ToString()); }
            catch { }

            DB.ExecuteNonQuery("UPDATE htblschedule SET date=@p1, enddate=@p2, allday=@p3 WHERE scheduleid=@p4",
                DB.NewDBParameter("@p1", dtlastreminder),
                DB.NewDBParameter("@p2", dtend),
                DB.NewDBParameter("@p3", allday),
                DB.NewDBParameter("@p4", scheduleid));


            ev = EventController.GetCachedEvent(scheduleid);
            ev.Start = dtlastreminder;
            ev.End = dtend;
            ev.IsAllDay = allday;

            foreach (var aid in usersingroup)
            {
                if (aid != User.Current().AgentID)
                {
                    var agent = AgentController.GetCachedAgent(aid);
                    var eventinfo = EventReminderController.InsertEventInfo(EventInfoType.DateAltered, scheduleid, User.Current().UserID, agent);
                    ev.EventInfo.Add(eventinfo);
                }
            }
            EventReminderController.DismissEventInfo(scheduleid, User.Current().AgentID);
            
            if (ticketid != 0)
            {
                var variables = new Dictionary<HistoryItem, object>
                {
                    {HistoryItem.AgentID, User.Current().AgentID},
                    {HistoryItem.Status, 1},
                    {HistoryItem.ScheduleID, scheduleid}
                };
                HistoryController.InsertHistory(HistoryType.EditedTask, ticketid, variables);
            }
            // When the moved event starts in the future, its reminder rows are deleted and the
            // cached per-agent reminder entries are set to null.
            if (dtlastreminder > DateTime.Now)
            {
                DB.ExecuteNonQuery("DELETE FROM htbleventreminders WHERE eventid = @eventid", DB.NewDBParameter("@eventid", scheduleid));
                foreach (var agent in AgentController.GetClonedCachedAgents().Values.ToList())
                {
                    if (ev.ReminderPerAgent.ContainsKey(agent.AgentID))
                        ev.ReminderPerAgent[agent.AgentID] = null;
                }
            }
            int reminder = -1;
            // When the stored reminder is a number other than -1, each agent's next reminder
            // becomes the new start minus that many minutes, and their status is reset to 0. A
            // 14:00 start with a 30-minute reminder gives 13:30.
            if (int.TryParse(dt.Rows[0]["reminder"].ToString(), out reminder) && reminder != -1)
            {
                DB.ExecuteNonQuery("UPDATE htblscheduleagents SET nextreminder = @p1, status = 0 WHERE scheduleid = @p2",
                                    DB.NewDBParameter("@p1", dtlastreminder.AddMinutes((int)dt.Rows[0]["reminder"] * -1)),
                                    DB.NewDBParameter("@p2", scheduleid));
            }
            // The flag is based on the moved event's end, not its start.
            context.Response.Write(General.EndOfDay(dtend) < DateTime.Now ? "0" : "1");
        }

        /// <summary>
        /// Deletes an event after recording a Deleted info entry for each participant except the
        /// acting agent. The entries are attached to the cached event before it is removed. Ticket
        /// history is written only when the stored ticket id is neither NULL nor 0.
        /// </summary>
        private static void DeleteEvent()
        {
            HttpContext context = HttpContext.Current;
            int scheduleid = int.Parse(context.Request["id"]);

            Event ev = EventController.GetCachedEvent(scheduleid);
            List<int> usersingroup = new List<int>(DB.ExecuteDataset("SELECT agentid FROM htblscheduleagents WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid)).AsEnumerable().Select(af => af.Field<int>("agentid")));
            var table = DB.ExecuteDataset("SELECT ticketid, title FROM htblschedule WHERE scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));

            foreach (var aid in usersingroup)
            {
                if (aid != User.Current().AgentID)
                {
                    var agent = AgentController.GetCachedAgent(aid);
                    var eventinfo = EventReminderController.InsertEventInfo(EventInfoType.Deleted, scheduleid, User.Current().UserID, agent);
                    ev.EventInfo.Add(eventinfo);
                }
            }
            EventReminderController.DismissEventInfo(scheduleid, User.Current().AgentID);

            if (table.Rows.Count != 0 && table.Rows[0]["ticketid"] != DBNull.Value && table.Rows[0]["ticketid"].ToString() != "0")
            {
                var variables = new Dictionary<HistoryItem, object>
                {
                    {HistoryItem.AgentID, User.Current().AgentID},
                    {HistoryItem.Action, table.Rows[0]["title"]},
                    {HistoryItem.Status, 1},
                    {HistoryItem.ScheduleID, scheduleid}
                };
                HistoryController.InsertHistory(HistoryType.TaskRemoved, (int)(table.Rows[0]["ticketid"] ?? 0), variables);
            }

            // Runs last so that the cached event still exists while the notification entries are
            // attached to it.
            EventController.DeleteEvent(scheduleid);
        }

        /// <summary>
        /// Copies an event to a new position shifted by "days" and "minutes", with the client's
        /// all-day flag. The copy has the same title, description, type, visibility, reminder,
        /// ticket, agents and teams, but belongs to the acting agent. It is cached as
        /// non-repeating. Here dtend holds the copy's start and dtlastreminder its end.
        /// </summary>
        private static void DragCopy()
        {
            int scheduleid;
            HttpContext context = HttpContext.Current;
            scheduleid = int.Parse(context.Request["id"]);
            int days = int.Parse(context.Request["days"]);
            int minutes = int.Parse(context.Request["minutes"]);
            bool allday = int.Parse(context.Request["allday"]) == 1;
            DataRow dw;
            DateTime dtlastreminder;
            DateTime dtend;
            int ticketid = 0;
            dw = DB.ExecuteDataset("SELECT * FROM htblschedule WHERE scheduleid=@p1", DB.NewDBParameter("@p1", scheduleid)).Rows[0];
            dtend = ((DateTime)dw["date"]).AddDays(days);
            dtend = dtend.AddMinutes(minutes);
            dtlastreminder = ((DateTime)dw["enddate"]).AddDays(days);
            dtlastreminder = dtlastreminder.AddMinutes(minutes);
            try { ticketid = int.Parse(dw["ticketid"].ToString()); }
            catch { }
            int newscheduleid;
            // The new row's id comes back in newscheduleid. The source scheduleid is still used
            // below to read the participants to copy.
            DB.ExecuteInsert("INSERT htblschedule (createdby, ticketid, date, enddate, title, description, typeid, allday, [public], reminder, processed) VALUES (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p10,@p11, 1)",
                              out newscheduleid,
                              DB.NewDBParameter("@p1", User.Current().AgentID),
                              DB.NewDBParameter("@p2", ticketid),
                              DB.NewDBParameter("@p3", dtend),
                              DB.NewDBParameter("@p4", dtlastreminder),
                              DB.NewDBParameter("@p5", dw["title"]),
                              DB.NewDBParameter("@p6", dw["description"]),
                              DB.NewDBParameter("@p7", dw["typeid"]),
                              DB.NewDBParameter("@p8", allday),
                              DB.NewDBParameter("@p10", dw["public"]),
                              DB.NewDBParameter("@p11", dw["reminder"]));
            DataTable dt = DB.ExecuteDataset("SELECT * FROM htblscheduleagents WHERE htblscheduleagents.scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));

            var agents = LS.Controllers.AgentController.GetCachedAgents();
            var agentsdict = new Dictionary<Int32, LS.Models.EventAgent>();
            foreach (DataRow dr in dt.Rows)
            {
                int newagentid;
                // Each copied agent keeps its edit permission and gets a next reminder equal to
                // the copy's start.
                DB.ExecuteInsert("INSERT INTO htblscheduleagents (scheduleid, agentid, nextreminder, editAllowed) VALUES (@scheduleid, @agentid, @nextreminder, @editAllowed)", out newagentid,
                    DB.NewDBParameter("@scheduleid", newscheduleid),
                    DB.NewDBParameter("@agentid", dr["AgentID"]),                    
                    DB.NewDBParameter("@nextreminder", dtend),
                    DB.NewDBParameter("@editAllowed", dr["editAllowed"]));
                var newagentid2 = (int)dr["AgentID"];
                var eventagent2 = new LS.Models.EventAgent(agents[newagentid2], Utils.FixDbNull<bool>(dr["editAllowed"]));
                agentsdict.Add(newagentid2, eventagent2);
            }

            // dt is reused for the source team rows. They are read twice, once to insert the
            // copies and once to build the cached dictionary. DataRow column lookup ignores case,
            // so "teamid" and "TeamID" reach the same column.
            dt = DB.ExecuteDataset("SELECT * FROM htblscheduleteams WHERE htblscheduleteams.scheduleid = @p1", DB.NewDBParameter("@p1", scheduleid));
            foreach (DataRow dr in dt.Rows)
            {
                DB.ExecuteNonQuery(
                    "INSERT INTO htblscheduleteams (scheduleid, TeamID, EditAllowed) VALUES (@scheduleid, @teamid, @editAllowed)",
                    DB.NewDBParameter("@scheduleid", newscheduleid),
                    DB.NewDBParameter("@teamid", dr["TeamID"]),
                    DB.NewDBParameter("@editAllowed", dr["EditAllowed"]));
            }

            var teams = LS.Controllers.TeamController.GetCachedTeams();
            var teamsdict = new Dictionary<Int32, LS.Models.EventTeam>();
            foreach (DataRow dr in dt.Rows)
            {
                var id = (int)dr["teamid"];
                var eventteam = new LS.Models.EventTeam(teams[id], Utils.FixDbNull<bool>(dr["editAllowed"]));
                teamsdict.Add(id, eventteam);
            }

            // A linked ticket gets a TaskAdded history entry attributed to the acting agent.
            if (ticketid != 0)
            {
                var variables = new Dictionary<HistoryItem, object>
                {
                    {HistoryItem.AgentID, User.Current().AgentID},
                    {HistoryItem.Status, 1},
                    {HistoryItem.ScheduleID, scheduleid}
                };
                HistoryController.InsertHistory(HistoryType.TaskAdded, ticketid, variables);
            }

            Dictionary<int, Event> events = (Dictionary<int, Event>)CacheController.GetFromCache(CacheItem.Event);
            LS.Models.Agent final = agents[User.Current().AgentID];
            string ticketsubject = (string)DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketid));
            // A Ticket object is built even when ticketid is 0.
            Models.Ticket ticket = new Models.Ticket(ticketid, ticketsubject);
            EventType eventtype = EventTypeController.GetClonedCachedEventTypes()[(int)dw["typeid"]];
            var schedule = new Event(newscheduleid, Utils.FixDbNull<string>(dw["title"]), dtend, dtlastreminder, Utils.FixDbNull<string>(dw["description"]), allday,
                                    ticket, "subject", eventtype, Utils.FixDbNull<bool>(dw["public"]), false, agentsdict, teamsdict, final, Utils.FixDbNull<int>(dw["reminder"]), false);

            var eventinfo = EventReminderController.InsertEventInfo(EventInfoType.Created, newscheduleid, User.Current().UserID);
            schedule.EventInfo.Add(eventinfo);
            // The copy is added to the cached event dictionary under its new id, with a Created
            // info entry already attached.
            events[newscheduleid] = schedule;

            context.Response.Write(General.EndOfDay(dtlastreminder) < DateTime.Now ? "0" : "1");
        }

        /// <summary>
        /// Returns one row of ten strings: id, status, title, description, ticket id, ticket
        /// subject, all-day flag, start, end and a comma-separated list of participant names. The
        /// left join leaves the subject empty when there is no ticket. Only the names are
        /// JavaScript-escaped.
        /// </summary>
        private static void EventInfo()
        {
            HttpContext context = HttpContext.Current;
            var page = (System.Web.UI.Page)HttpContext.Current.Handler;
            JsReturnObject ret = new JsReturnObject();
            try
            {
                DataRow event_row = DB.ExecuteDataset(@"SELECT htblschedule.*, htblticket.subject FROM htblschedule LEFT OUTER JOIN htblticket ON htblticket.ticketid = htblschedule.ticketid WHERE htblschedule.scheduleid = @p1", DB.NewDBParameter("@p1", context.Request["id"])).Rows[0];
                DataTable agents = DB.ExecuteDataset(@"SELECT htblscheduleagents.agentid, htblusers.name FROM htblscheduleagents 
                                                            INNER JOIN htblagents ON htblagents.agentid = htblscheduleagents.agentid
                                                            INNER JOIN htblusers on htblusers.userid = htblagents.userid
                                                            WHERE htblscheduleagents.scheduleid = @scheduleid", DB.NewDBParameter("@scheduleid", context.Request["id"]));
                // Any failure, including a missing row that makes Rows[0] throw, is caught and
                // reported through ret in the same way as in ChangeSchedule.
                ret.AddedRows.Add(new[] { event_row["scheduleid"].ToString(), event_row["status"].ToString(), event_row["title"].ToString(), event_row["description"].ToString(),
                                            event_row["ticketid"].ToString(), event_row["subject"].ToString(), event_row["allday"].ToString(), event_row["date"].ToString(), event_row["enddate"].ToString(), HttpUtility.JavaScriptStringEncode(String.Join(", ", agents.AsEnumerable().Select(row => row.Field<string>("name")).ToList())) });
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex);
                }
                ret.Error = true;
                ret.Emsg = ex.Message;
            }
            page.Response.Write(ret.GetJson());
        }

        private static void ChangeEventTypeFilter()
        {
            // The raw "ids" string is passed on unchanged for the current user; any parsing is
            // left to CalendarController. The agent and team filter handlers below work the same
            // way.
            string s = HttpContext.Current.Request["ids"];
            CalendarController.ChangeEventTypeFilter(User.Current().UserID, s);
        }

        private static void ChangeAgentFilter()
        {
            string s = HttpContext.Current.Request["ids"];
            CalendarController.ChangeAgentFilter(User.Current().UserID, s);
        }

        private static void ChangeTeamFilter()
        {
            string s = HttpContext.Current.Request["ids"];
            CalendarController.ChangeTeamFilter(User.Current().UserID, s);
        }

        private static void ChangeMyEventsFilter()
        {
            // bool.Parse accepts "true" or "false" in any letter case. Any other value, or a
            // missing one, throws and is not caught here.
            bool b = bool.Parse(HttpContext.Current.Request["MyEventsOnly"]);
            CalendarController.ChangeMyEventsFilter(User.Current().UserID, b);
        }

        /// <summary>
        /// Makes the acting agent the event's creator. This requires the event to be in the cache
        /// and the user to lead the current creator's team, and does nothing if the user already
        /// owns it.
        /// </summary>
        private static void MakeMeCreator()
        {
            int eventid = int.Parse(HttpContext.Current.Request["eventid"]);
            var ev = EventController.GetCachedEvent(eventid);
            if (ev != null && EventController.IsTeamleadOfCreator(ev.EventID))
            {
                if (ev.Creator == null || ev.Creator.AgentID != User.Current().AgentID)
                {
                    EventController.SetCreator(eventid, User.Current().AgentID);
                    // The event is fetched again after SetCreator. Its info list is cleared and
                    // replaced by a single AlteredOwner entry, which is then dismissed for the
                    // acting agent.
                    var newEv = EventController.GetCachedEvent(eventid);
                    var info = EventReminderController.InsertEventInfo(EventInfoType.AlteredOwner, eventid, User.Current().UserID);
                    newEv.EventInfo.Clear();
                    newEv.EventInfo.Add(info);
                    EventReminderController.DismissEventInfo(eventid, User.Current().AgentID);
                }
            }
        }

        private static void SaveView()
        {
            HttpContext context = HttpContext.Current;
            // Maps the view name to a stored number: agendaDay 1, month 3, list 4. agendaWeek and
            // any unknown or missing value become 2.
            int val = 2;
            switch (context.Request["view"]) //valid views: agendaDay agendaWeek month list
            {
                case "agendaDay":
                    val = 1;
                    break;
                case "month":
                    val = 3;
                    break;
                case "list":
                    val = 4;
                    break;
            }
            // The database is written only when the stored view differs. The in-memory user is
            // updated as well so later reads in the session match.
            if (User.Current().CalendarView != val)
            {
                DB.ExecuteNonQuery("UPDATE htblusers SET calendarview = @calendarview WHERE userid = @userid", 
                    DB.NewDBParameter("@calendarview", val), DB.NewDBParameter("@userid", User.Current().UserID));
                User.Current().CalendarView = val;
            }
        }
    }
} 
