/*
 * Loads calendar events from the schedule tables, turns each row into an Event with its assigned
 * agents, teams, linked ticket and per-agent reminder data, and keeps them in a shared cache
 * dictionary that is guarded by a separate lock object. Rows reach the cache either all at once
 * through GetAllEvents or in batches through RefreshCachedEvents, which picks up only rows whose
 * Processed flag is 0 and then sets it to 1. GetCachedEvent reads the cache and runs one refresh
 * when an id is missing. Visibility and edit checks compare an event's creator, assignees, teams
 * and teamleads with User.Current(). Repeating events are expanded into dated clones inside a view
 * window, or searched for the next or previous occurrence, with GetFirstOccurence, GetStartOfWeek
 * and GetWeekdayOfMonth as shared helpers; an EndType of 1 removes the RepeatEndDate bound from
 * every such loop.
 */
using System.Collections.Generic;
using HtmlAgilityPack;
using System.Linq;
using System.Web;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using LS.Models;
using LS.Enums;
using System;

namespace LS.Controllers
{
    /// <summary>
    /// Every member is static, so all callers share the one cache entry and lock object held by
    /// CacheController.
    /// </summary>
    public class EventController
    {
        /// <summary>
        /// Returns one row per schedule entry that has no row in htblschedulerepeat, so these rows
        /// and those of LoadAllRepeatingEvents never share a scheduleid. The LEFT JOIN keeps
        /// entries without a matching ticket row, with subject as DBNull. ticketEvent is 1 only
        /// when ticketid is neither 0 nor null.
        /// </summary>
        public static DataTable LoadAllRegularEvents()
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT htblschedule.scheduleid, htblschedule.date, htblschedule.title, htblschedule.ticketid, htblschedule.description, htblschedule.createdBy,
                                                htblschedule.enddate, htblschedule.typeid, htblticket.subject, htblschedule.allday, htblschedule.status, htblschedule.[public], htblschedule.reminder,
                                                CASE WHEN GETDATE() < htblschedule.enddate THEN 1 ELSE 0 END AS passed, htblschedule.deleted,
                                                CASE WHEN htblschedule.ticketid <> 0 AND htblschedule.ticketid IS NOT NULL THEN 1 ELSE 0 END AS ticketEvent
                                                FROM htblschedule 
                                                LEFT JOIN htblticket ON htblschedule.ticketid = htblticket.ticketid 
                                                WHERE htblschedule.scheduleid NOT IN (SELECT scheduleid FROM htblschedulerepeat) 
                                                ORDER BY htblschedule.date", true);
        }

        /// <summary>
        /// The inner join to htblschedulerepeat limits the result to repeating entries. The repeat
        /// table's end date is aliased repeatenddate so that it does not collide with
        /// htblschedule.enddate, which CreateRepeatingEvent reads as the end of the first
        /// occurrence.
        /// </summary>
        internal static DataTable LoadAllRepeatingEvents()
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT htblschedule.scheduleid, htblschedule.date, htblschedule.title, htblschedule.ticketid, htblschedule.createdby, htblschedule.description, htblschedule.createdBy,
                                                htblschedule.enddate, htblschedule.typeid, htblticket.subject, htblschedule.allday, htblschedule.status, htblschedule.[public], htblschedule.reminder, htblschedule.deleted,
                                                htblschedulerepeat.repeattype, htblschedulerepeat.amount, htblschedulerepeat.dayofmonth, 
                                                htblschedulerepeat.ends, htblschedulerepeat.occurrences, htblschedulerepeat.weekdays, htblschedulerepeat.day, htblschedulerepeat.enddate AS repeatenddate,
                                                CASE WHEN GETDATE() < htblschedulerepeat.enddate THEN 1 ELSE 0 END AS passed,
                                                CASE WHEN htblschedulerepeat.ends = 1 OR GETDATE() < htblschedulerepeat.enddate THEN 1 ELSE 0 END AS ticketEvent
                                                FROM htblschedule 
                                                JOIN htblschedulerepeat ON htblschedulerepeat.scheduleid = htblschedule.scheduleid 
                                                LEFT JOIN htblticket ON htblschedule.ticketid = htblticket.ticketid 
                                                ORDER BY htblschedule.date", true);
        }

        /// <summary>
        /// Returns the agents assigned to one schedule entry, joined through htblagents to
        /// htblusers for the display name, with a per-agent editAllowed flag. CreateEvent and
        /// CreateRepeatingEvent call this once per event they build.
        /// </summary>
        internal static DataTable LoadEventAgents(int scheduleID)
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT htblscheduleagents.agentid, htblusers.name, htblscheduleagents.editAllowed FROM htblscheduleagents 
                                                                JOIN htblagents ON htblagents.agentid = htblscheduleagents.agentid
                                                                JOIN htblusers on htblusers.userid = htblagents.userid
                                                                WHERE htblscheduleagents.scheduleid = @scheduleid", true, DB.NewDBParameter("@scheduleid", scheduleID));
        }

        /// <summary>
        /// Team counterpart of LoadEventAgents: one row per assigned team with its name and its
        /// EditAllowed flag. The flag is read back as editAllowed, relying on case-insensitive
        /// column lookup in DataRow.
        /// </summary>
        internal static DataTable LoadEventTeams(int scheduleID)
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT htblscheduleteams.teamid, htblteams.teamname, htblscheduleteams.EditAllowed FROM htblscheduleteams 
                                                            JOIN htblteams ON htblteams.teamid = htblscheduleteams.TeamID
                                                            WHERE htblscheduleteams.scheduleid = @scheduleid",
                true, DB.NewDBParameter("@scheduleid", scheduleID));
        }

        /// <summary>
        /// Same columns and filter as LoadAllRegularEvents, limited to rows with Processed = 0.
        /// This is the feed that RefreshCachedEvents consumes.
        /// </summary>
        internal static DataTable LoadNewRegularEvents()
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT htblschedule.scheduleid, htblschedule.date, htblschedule.title, htblschedule.ticketid, htblschedule.description, htblschedule.createdBy,
                                                htblschedule.enddate, htblschedule.typeid, htblticket.subject, htblschedule.allday, htblschedule.status, htblschedule.[public], htblschedule.reminder,
                                                CASE WHEN GETDATE() < htblschedule.enddate THEN 1 ELSE 0 END AS passed, htblschedule.deleted,
                                                CASE WHEN htblschedule.ticketid <> 0 AND htblschedule.ticketid IS NOT NULL THEN 1 ELSE 0 END AS ticketEvent
                                                FROM htblschedule 
                                                LEFT JOIN htblticket ON htblschedule.ticketid = htblticket.ticketid 
                                                WHERE htblschedule.scheduleid NOT IN (SELECT scheduleid FROM htblschedulerepeat) 
                                                AND htblschedule.Processed = 0
                                                ORDER BY htblschedule.date", true);
        }

        /// <summary>
        /// Repeating counterpart of LoadNewRegularEvents, also limited to Processed = 0 and read by
        /// RefreshCachedEvents.
        /// </summary>
        internal static DataTable LoadNewRepeatingEvents()
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT htblschedule.scheduleid, htblschedule.date, htblschedule.title, htblschedule.ticketid, htblschedule.createdby, htblschedule.description, htblschedule.createdBy,
                                                htblschedule.enddate, htblschedule.typeid, htblticket.subject, htblschedule.allday, htblschedule.status, htblschedule.[public], htblschedule.reminder, htblschedule.deleted,
                                                htblschedulerepeat.repeattype, htblschedulerepeat.amount, htblschedulerepeat.dayofmonth, 
                                                htblschedulerepeat.ends, htblschedulerepeat.occurrences, htblschedulerepeat.weekdays, htblschedulerepeat.day, htblschedulerepeat.enddate AS repeatenddate,
                                                CASE WHEN GETDATE() < htblschedulerepeat.enddate THEN 1 ELSE 0 END AS passed,
                                                CASE WHEN htblschedulerepeat.ends = 1 OR GETDATE() < htblschedulerepeat.enddate THEN 1 ELSE 0 END AS ticketEvent
                                                FROM htblschedule 
                                                JOIN htblschedulerepeat ON htblschedulerepeat.scheduleid = htblschedule.scheduleid 
                                                LEFT JOIN htblticket ON htblschedule.ticketid = htblticket.ticketid 
                                                WHERE htblschedule.Processed = 0
                                                ORDER BY htblschedule.date", true);
        }

        /// <summary>
        /// Marks every schedule row as processed. After this call, LoadNewRegularEvents and
        /// LoadNewRepeatingEvents return only rows that are later inserted or reset with Processed
        /// = 0.
        /// </summary>
        internal static void SetAllProcessed()
        {
            DB.ExecuteNonQuery("UPDATE htblschedule SET processed = 1");
        }

        /// <summary>
        /// Flags a single row as processed. RefreshCachedEvents calls it right after caching that
        /// row, so a later refresh does not build the row again.
        /// </summary>
        private static void SetProcessed(int scheduleID)
        {
            DB.ExecuteNonQuery("UPDATE htblschedule SET processed = 1 WHERE scheduleid=@scheduleid", DB.NewDBParameter("@scheduleid", scheduleID));
        }

        /// <summary>
        /// Soft-deletes by setting the deleted flag instead of removing the row. The UPDATE leaves
        /// Processed untouched, so no refresh would reload the row; the cached Event is therefore
        /// changed directly here to keep cache and database in step.
        /// </summary>
        public static void DeleteEvent(int id)
        {
            DB.ExecuteNonQuery("UPDATE htblschedule SET deleted=1 WHERE scheduleid=@id", DB.NewDBParameter("@id", id));
            // The cache dictionary is read and changed here without taking the Events_lock object.
            var events = (Dictionary<int, Event>)CacheController.GetFromCache(CacheItem.Event);
            if (events.ContainsKey(id))
                events[id].Deleted = true;
            // Reminder dismissal uses the current user's AgentID, so it runs only when the request
            // carries session state.
            if (HttpContext.Current.Session != null)
                EventReminderController.DismissReminder(id, User.Current().AgentID, null);
        }

        /// <summary>
        /// Copies every cached event with Clone() while holding the events lock and returns them in
        /// a new dictionary, so a caller can change the result without touching cache entries.
        /// Returns an empty dictionary when the cache has no events entry.
        /// </summary>
        public static Dictionary<int, Event> GetClonedCachedEvents()
        {
            var events = (Dictionary<int, Event>)CacheController.GetFromCache(CacheItem.Event);
            var result = new Dictionary<int, Event>();
            if (events != null)
            {
                lock (CacheController.GetFromCache(CacheItem.Events_lock))
                {
                    foreach (var cachedAsset in events.Values)
                        result.Add(cachedAsset.EventID, cachedAsset.Clone());
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the live cached dictionary rather than a copy, so callers that add to it or
        /// change its events affect the cache. When the cache holds no entry, the fresh empty
        /// dictionary that is returned is not stored in the cache.
        /// </summary>
        public static Dictionary<int, Event> GetCachedEvents()
        {
            return (Dictionary<int, Event>)CacheController.GetFromCache(CacheItem.Event) ?? new Dictionary<int, Event>();
        }

        /// <summary>
        /// Looks an id up in the cache. On a miss it runs RefreshCachedEvents to pull in
        /// unprocessed rows and tries once more, returning null if the id is still absent. The lock
        /// is held during the refresh; the lock statements inside RefreshCachedEvents take the same
        /// monitor again, which C# allows on the same thread.
        /// </summary>
        public static Event GetCachedEvent(int id)
        {
            lock (CacheController.GetFromCache(CacheItem.Events_lock))
            {
                var assets = GetCachedEvents();
                if (assets.ContainsKey(id))
                    return assets[id];
                else
                {
                    RefreshCachedEvents();
                    assets = GetCachedEvents();
                    if (assets.ContainsKey(id))
                        return assets[id];
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// Builds a non-repeating Event from one schedule row. Each call runs two more queries, one
        /// for assigned agents and one for assigned teams, and resolves agents, teams and the event
        /// type from their caches. Every agentid and teamid returned must exist in those cached
        /// dictionaries, because the indexers throw KeyNotFoundException otherwise.
        /// </summary>
        internal static Event CreateEvent(DataRow data, Dictionary<int, EventReminder> remindersPerAgent, List<EventInfo> eventInfoPerAgent)
        {
            var agents = AgentController.GetCachedAgents();
            Agent creator = null;
            // A DBNull createdby becomes an empty string through ToString(), TryParse fails and
            // creator stays null; a numeric value such as 12 is then cast and looked up in the
            // agent cache.
            if (Int32.TryParse(data["createdby"].ToString(), out int result))
                creator = agents[(int)data["createdby"]];
            var eventType = EventTypeController.GetCachedEventType(Utils.FixDbNull<int>(data["typeid"]));
            
            // Assigned agents are keyed by agentid. A duplicate agentid in the result would make
            // Add throw, but the query's DISTINCT covers identical rows.
            var dtEventAgents = LoadEventAgents(Utils.FixDbNull<int>(data["scheduleid"]));
            var assignedAgents = new Dictionary<int, EventAgent>();
            foreach (DataRow dr in dtEventAgents.Rows)
            {
                var agentID = (int)dr["agentid"];
                var ea = new EventAgent(agents[agentID], Utils.FixDbNull<bool>(dr["editAllowed"]));
                assignedAgents.Add(agentID, ea);
            }

            var teams = TeamController.GetCachedTeams();

            var dtEventTeams = LoadEventTeams(Utils.FixDbNull<int>(data["scheduleid"]));
            var assignedTeams = new Dictionary<int, EventTeam>();
            foreach(DataRow dr in dtEventTeams.Rows)
            {
                var teamID = (int)dr["teamid"];
                var et = new EventTeam(teams[teamID], Utils.FixDbNull<bool>(dr["editAllowed"]));
                assignedTeams.Add(teamID, et);
            }

            Ticket ticket = null;
            // A Ticket is created only when both ticketid and subject are present. Because the
            // ticket table is LEFT JOINed, an id with no matching ticket row gives a null subject,
            // and then no Ticket is created.
            if (data["ticketid"] != DBNull.Value && data["subject"] != DBNull.Value)
                ticket = new Ticket((int)data["ticketid"], (string)data["subject"]);

            // Positional arguments must match the Event constructor. The eleventh argument is
            // false here and true in CreateRepeatingEvent; apart from that, the first fourteen
            // arguments are built the same way in both methods.
            return new Event(Utils.FixDbNull<int>(data["scheduleid"]),
                Utils.FixDbNull<string>(data["title"]),
                Utils.FixDbNull<DateTime>(data["date"]),
                Utils.FixDbNull<DateTime>(data["enddate"]),
                Utils.FixDbNull<string>(data["description"]),
                Utils.FixDbNull<bool>(data["allday"]),
                ticket,
                Utils.FixDbNull<string>(data["subject"]),
                eventType,
                Utils.FixDbNull<bool>(data["public"]),
                false,
                assignedAgents,
                assignedTeams,
                creator,
                Utils.FixDbNull<int>(data["reminder"]),
                Utils.FixDbNull<bool>(data["deleted"]),
                remindersPerAgent,
                eventInfoPerAgent);
        }

        /// <summary>
        /// Builds a repeating Event. It follows CreateEvent for the creator, agents, teams and
        /// ticket, then decodes the repeat columns. The event type is read by indexing the cached
        /// type dictionary directly, so an unknown typeid throws KeyNotFoundException instead of
        /// passing a missing type on.
        /// </summary>
        internal static Event CreateRepeatingEvent(DataRow data, Dictionary<int, EventReminder> remindersPerAgent, List<EventInfo> eventInfoPerAgent)
        {
            var agents = AgentController.GetCachedAgents();
            Agent creator = null;
            if (Int32.TryParse(data["createdby"].ToString(), out int result))
                creator = agents[(int)data["createdby"]];
            var eventType = EventTypeController.GetCachedEventTypes()[Utils.FixDbNull<int>(data["typeid"])];
            
            var dtEventAgents = LoadEventAgents(Utils.FixDbNull<int>(data["scheduleid"]));
            var assignedAgents = new Dictionary<int, EventAgent>();
            foreach (DataRow dr in dtEventAgents.Rows)
            {
                var agentID = (int)dr["agentid"];
                var ea = new EventAgent(agents[agentID], Utils.FixDbNull<bool>(dr["editAllowed"]));
                assignedAgents.Add(agentID, ea);
            }

            var teams = TeamController.GetCachedTeams();

            var dtEventTeams = LoadEventTeams(Utils.FixDbNull<int>(data["scheduleid"]));
            var assignedTeams = new Dictionary<int, EventTeam>();
            foreach (DataRow dr in dtEventTeams.Rows)
            {
                var teamID = (int)dr["teamid"];
                var et = new EventTeam(teams[teamID], Utils.FixDbNull<bool>(dr["editAllowed"]));
                assignedTeams.Add(teamID, et);
            }

            // weekdays holds one character per day, Monday first, where '1' means the event
            // repeats on that day; for example "1010100" gives Monday, Wednesday and Friday. The
            // string must be at least seven characters long, because each position is indexed
            // directly.
            var weekdays = new List<DayOfWeek>();
            if (data["weekdays"].ToString()[0] == '1')
                weekdays.Add(DayOfWeek.Monday);
            if (data["weekdays"].ToString()[1] == '1')
                weekdays.Add(DayOfWeek.Tuesday);
            if (data["weekdays"].ToString()[2] == '1')
                weekdays.Add(DayOfWeek.Wednesday);
            if (data["weekdays"].ToString()[3] == '1')
                weekdays.Add(DayOfWeek.Thursday);
            if (data["weekdays"].ToString()[4] == '1')
                weekdays.Add(DayOfWeek.Friday);
            if (data["weekdays"].ToString()[5] == '1')
                weekdays.Add(DayOfWeek.Saturday);
            if (data["weekdays"].ToString()[6] == '1')
                weekdays.Add(DayOfWeek.Sunday);
            
            var repeatType = Utils.FixDbNull<Period>(data["repeattype"]);
            DayOfWeek weekday = DayOfWeek.Monday;
            int weekNumber = 0;
            // Only monthly rules that are not tied to a day of the month decode day as two digits:
            // the first is the week number and the second a DayOfWeek value, where 0 is Sunday.
            // For example "31" means the third Monday. All other rules keep the defaults of Monday
            // and week 0; GetWeekdayOfMonth treats week 0 as week 1.
            if (repeatType == Period.Monthly && (bool)data["dayofmonth"] == false)
            {
                weekday = (DayOfWeek)int.Parse(data["day"].ToString()[1].ToString());
                weekNumber = int.Parse(data["day"].ToString()[0].ToString());
            }

            Ticket ticket = null;
            if (data["ticketid"] != DBNull.Value && data["subject"] != DBNull.Value)
                ticket = new Ticket((int)data["ticketid"], (string)data["subject"]);

            // The argument order after creator (repeat type, occurrences, ends, repeat end date,
            // amount, weekdays, by-day-of-month flag, day, week number, weekday) must match the
            // repeating overload of the Event constructor.
            return new Event(Utils.FixDbNull<int>(data["scheduleid"]),
                Utils.FixDbNull<string>(data["title"]),
                Utils.FixDbNull<DateTime>(data["date"]),
                Utils.FixDbNull<DateTime>(data["enddate"]),
                Utils.FixDbNull<string>(data["description"]),
                Utils.FixDbNull<bool>(data["allday"]),
                ticket,
                Utils.FixDbNull<string>(data["subject"]),
                eventType,
                Utils.FixDbNull<bool>(data["public"]),
                true,
                assignedAgents,
                assignedTeams,
                creator,
                repeatType,
                Utils.FixDbNull<int>(data["occurrences"]),
                Utils.FixDbNull<int>(data["ends"]),
                Utils.FixDbNull<DateTime>(data["repeatenddate"]),
                Utils.FixDbNull<int>(data["amount"]),
                weekdays,
                Utils.FixDbNull<bool>(data["dayofmonth"]),
                Utils.FixDbNull<int>(data["day"]),
                Utils.FixDbNull<int>(weekNumber),
                Utils.FixDbNull<DayOfWeek>(weekday),
                Utils.FixDbNull<int>(data["reminder"]),
                Utils.FixDbNull<bool>(data["deleted"]),
                remindersPerAgent,
                eventInfoPerAgent);
        }

        /// <summary>
        /// Get all events.
        /// </summary>
        internal static Dictionary<int, Event> GetAllEvents()
        {
            // Merges both query results into one dictionary, keeping the regular event if an id
            // appears in both; the two queries already exclude each other's ids. Neither the cache
            // nor the Processed flags are touched here.
            var regularEvents = GetEvents(LoadAllRegularEvents());
            var repeatingEvents = GetRepeatingEvents(LoadAllRepeatingEvents());
            foreach (var id in repeatingEvents.Keys)
            {
                if (!regularEvents.ContainsKey(id))
                    regularEvents.Add(id, repeatingEvents[id]);
            }
            return regularEvents;
        }

        /// <summary>
        /// For each row, fetches the per-agent reminders and event info before building the event.
        /// If the table holds two rows with the same scheduleid, the first one wins and the second
        /// is built and then discarded.
        /// </summary>
        internal static Dictionary<int, Event> GetEvents(DataTable data)
        {
            var events = new Dictionary<int, Event>();
            foreach (DataRow row in data.Rows)
            {
                var remindersPerAgent = EventReminderController.GetRemindersPerAgent((int)row["scheduleid"]);
                var eventInfoPerAgent = EventReminderController.GetEventInfo((int)row["scheduleid"]);
                var ev = CreateEvent(row, remindersPerAgent, eventInfoPerAgent);
                if (!events.ContainsKey(ev.EventID))
                    events.Add(ev.EventID, ev);
            }
            return events;
        }

        /// <summary>
        /// Repeating counterpart of GetEvents, with the same first-row-wins rule for duplicate
        /// scheduleid values.
        /// </summary>
        internal static Dictionary<int, Event> GetRepeatingEvents(DataTable data)
        {
            var events = new Dictionary<int, Event>();
            foreach (DataRow row in data.Rows)
            {
                var remindersPerAgent = EventReminderController.GetRemindersPerAgent((int)row["scheduleid"]);
                var eventInfoPerAgent = EventReminderController.GetEventInfo((int)row["scheduleid"]);
                var ev = CreateRepeatingEvent(row, remindersPerAgent, eventInfoPerAgent);
                if (!events.ContainsKey(ev.EventID))
                    events.Add(ev.EventID, ev);
            }
            return events;
        }

        /// <summary>
        /// Visible when the current agent is the creator, is assigned directly, is a member of an
        /// assigned team, leads any team that an assigned agent belongs to, leads an assigned team,
        /// or when the event is public. Every check runs even after an earlier one has matched. For
        /// example, a teamlead of an assigned agent's team sees a private event that they are not
        /// part of.
        /// </summary>
        public static bool IsEventVisible(Event ev)
        {
            var isCreator = false;
            if (ev.Creator != null)
                isCreator = ev.Creator.AgentID == User.Current().AgentID;
            var isParticipant = false;
            var isTeamlead = false;
            var isPublic = ev.IsPublic;
            
            if (ev.Agents.ContainsKey(User.Current().AgentID))
                isParticipant = true;
                
            foreach (var asset in ev.Teams.Values)
            {
                if (asset.Team.Members.ContainsKey(User.Current().AgentID))
                    isParticipant = true;
            }

            foreach (var asset in ev.Agents.Values)
            {
                foreach(var team in asset.Agent.Teams.Values)
                {
                    if (team.Teamleads.ContainsKey(User.Current().AgentID))
                        isTeamlead = true;
                }
            }

            foreach (var asset in ev.Teams.Values)
            {
                if (asset.Team.Teamleads.ContainsKey(User.Current().AgentID))
                    isTeamlead = true;
            }

            return isCreator || isParticipant || isTeamlead || isPublic;
        }

        /// <summary>
        /// True when the current agent leads any team of the event's creator, and false when the
        /// event has no creator. The event is taken from the cache, which may trigger a refresh.
        /// </summary>
        public static bool IsTeamleadOfCreator(int id)
        {
            var ev = GetCachedEvent(id);
            var isTeamlead = false;
            var creator = ev.Creator;
            if (creator != null)
            {
                foreach (var team in creator.Teams.Values)
                {
                    if (team.Teamleads.ContainsKey(User.Current().AgentID))
                        isTeamlead = true;
                }
            }
            return isTeamlead;
        }

        /// <summary>
        /// Checks only directly assigned agents: the current agent must lead a team that one of
        /// them belongs to. Members of assigned teams are not considered.
        /// </summary>
        public static bool IsTeamleadOfParticipant(int id)
        {
            var ev = GetCachedEvent(id);
            var isTeamlead = false;
            foreach (var asset in ev.Agents.Values)
            {
                foreach (var team in asset.Agent.Teams.Values)
                {
                    if (team.Teamleads.ContainsKey(User.Current().AgentID))
                        isTeamlead = true;
                }
            }
            return isTeamlead;
        }

        /// <summary>
        /// Applies the same visibility rules as the Event overload to a cached event, and returns
        /// false when the id cannot be found even after a refresh. The teamlead of participants
        /// comes from IsTeamleadOfParticipant, and the team member and team lead checks share one
        /// loop.
        /// </summary>
        public static bool IsEventVisible(int id)
        {
            var ev = GetCachedEvent(id);
            if (ev != null)
            {
                var isCreator = false;
                if (ev.Creator != null)
                    isCreator = ev.Creator.AgentID == User.Current().AgentID;
                var isParticipant = false;
                var isTeamlead = IsTeamleadOfParticipant(id);
                var isPublic = ev.IsPublic;

                if (ev.Agents.ContainsKey(User.Current().AgentID))
                    isParticipant = true;

                foreach (var asset in ev.Teams.Values)
                {
                    if (asset.Team.Members.ContainsKey(User.Current().AgentID))
                        isParticipant = true;
                    if (asset.Team.Teamleads.ContainsKey(User.Current().AgentID))
                        isTeamlead = true;
                }

                return isCreator || isParticipant || isTeamlead || isPublic;
            }
            return false;
        }

        /// <summary>
        /// Editing needs the AlterEvents permission and, in addition, either being the creator or
        /// holding an assignment with CanEditEvent set, directly or through membership of an
        /// assigned team. For example, a member of a team with edit rights but without the
        /// permission gets false, and teamleads gain no edit right from this method.
        /// </summary>
        public static bool IsEventEditable(Event ev)
        {
            var canEditEvent = false;
            var isCreator = false;
            if (ev.Creator != null)
                isCreator = ev.Creator.AgentID == User.Current().AgentID;
            canEditEvent = false;
            var hasPermission = User.Current().IsInRole(Permission.AlterEvents);
            foreach (var asset in ev.Agents.Values)
            {
                if (asset.Agent.AgentID == User.Current().AgentID && asset.CanEditEvent)
                    canEditEvent = true;
            }
            foreach (var asset in ev.Teams.Values)
            {
                if (asset.Team.Members.ContainsKey(User.Current().AgentID) && asset.CanEditEvent)
                    canEditEvent = true;
            }
            return (isCreator || canEditEvent) && hasPermission;
        }

        /// <summary>
        /// Same rule as the Event overload, applied to a cached event; returns false when the id is
        /// unknown after a refresh.
        /// </summary>
        public static bool IsEventEditable(int id)
        {
            var ev = GetCachedEvent(id);
            if (ev != null)
            {
                var isCreator = false;
                if (ev.Creator != null)
                    isCreator = ev.Creator.AgentID == User.Current().AgentID;
                var canEditEvent = false;
                var hasPermission = User.Current().IsInRole(Permission.AlterEvents);
                foreach (var asset in ev.Agents.Values)
                {
                    if (asset.Agent.AgentID == User.Current().AgentID && asset.CanEditEvent)
                        canEditEvent = true;
                }
                foreach (var asset in ev.Teams.Values)
                {
                    if (asset.Team.Members.ContainsKey(User.Current().AgentID) && asset.CanEditEvent)
                        canEditEvent = true;
                }
                return (isCreator || canEditEvent) && hasPermission;
            }
            return false;
        }

        /// <summary>
        /// Builds the JSON object for one event by string concatenation. Free text goes through
        /// JavaScriptStringEncode so that quotes and backslashes cannot break the literal. Agent
        /// ids and names are comma-separated lists of active agents only, and team ids and names
        /// cover every assigned team. Start and End use DateTime.ToString(), so their format
        /// follows the current culture.
        /// </summary>
        internal static string GetEventJSON(Event ev, bool hasEditPermission)
        {
            var eventAgents = "";
            var eventAgentNames = "";
            if (ev.Agents != null)
            {
                foreach (var asset in ev.Agents.Values)
                {
                    if (asset.Agent.Active)
                    {
                        eventAgents += asset.Agent.AgentID;
                        eventAgents += ",";
                        eventAgentNames += asset.Agent.Client.Name;
                        eventAgentNames += ",";
                    }
                }
                // Trim removes the trailing comma left by the loop; for active agents 4 and 9 the
                // list "4,9," becomes "4,9". An event with no active agents gives an empty string.
                eventAgents = eventAgents.Trim(',');
                eventAgentNames = eventAgentNames.Trim(',');
            }

            var eventTeams = "";
            var eventTeamNames = "";
            if (ev.Teams != null)
            {
                foreach (var asset in ev.Teams.Values)
                {
                    eventTeams += asset.Team.TeamID;
                    eventTeams += ",";
                    eventTeamNames += asset.Team.Name;
                    eventTeamNames += ",";
                }
                eventTeams = eventTeams.Trim(',');
                eventTeamNames = eventTeamNames.Trim(',');
            }

            // The ticket subject is sent only when the event has a ticket and the current user can
            // access it; otherwise the field is empty, while ticketid is still sent.
            var hasTicketAccess = "";
            if (ev.Ticket != null && TicketController.HasTicketAccess(ev.Ticket.TicketID))
                hasTicketAccess = HttpUtility.JavaScriptStringEncode(ev.Subject);
           
            // editable and canedit both carry hasEditPermission. Booleans are lowered to true and
            // false so the values are valid JSON literals.
            return @"{
                            ""id"": " + ev.EventID + @",
                            ""title"": """ + HttpUtility.JavaScriptStringEncode(ev.Title) + @""",
                            ""start"": """ + HttpUtility.JavaScriptStringEncode(ev.Start.ToString()) + @""",
                            ""agentids"": """ + string.Join(",", eventAgents) + @""",
                            ""agents"": """ + HttpUtility.JavaScriptStringEncode(string.Join(",", eventAgentNames)) + @""",
                            ""description"": """ + HttpUtility.JavaScriptStringEncode(ev.Description) + @""",
                            ""end"": """ + HttpUtility.JavaScriptStringEncode(ev.End.ToString()) + @""",
                            ""allDay"": " + ev.IsAllDay.ToString().ToLowerInvariant() + @",
                            ""color"": """ + HttpUtility.JavaScriptStringEncode(ev.EventType.Color.Trim()) + @""",
                            ""ticketid"": """ + (ev.Ticket != null ? ev.Ticket.TicketID.ToString() : "") + @""",
                            ""subject"": """ + hasTicketAccess + @""",
                            ""typeid"": " + ev.EventType.EventTypeID + @",
                            ""editable"" : " + hasEditPermission.ToString().ToLowerInvariant() + @",
                            ""canedit"": " + hasEditPermission.ToString().ToLowerInvariant() + @",
                            ""repeat"": " + ev.IsRepeating.ToString().ToLowerInvariant() + @",
                            ""summary"": """ + ev.GetRepeatSummary() + @""",
                            ""teamids"": """ + eventTeams + @""",
                            ""teams"": """ + HttpUtility.JavaScriptStringEncode(string.Join(",", eventTeamNames)) + @"""}";
        }

        /// <summary>
        /// Steps from the first occurrence in Amount-day strides and returns a clone for each
        /// occurrence whose span overlaps [viewStart, viewEnd) and that starts before
        /// RepeatEndDate, unless EndType is 1. Amount 0 returns an empty list because the date
        /// would never advance. Example: a Monday 9:00 to 10:00 event with Amount 2, viewed over
        /// eight days from that Monday, yields Monday, Wednesday, Friday and Sunday.
        /// </summary>
        internal static List<Event> GetDailyOccurences(DateTime viewStart, DateTime viewEnd, Event ev)
        {
            if (ev == null || ev.Amount == 0)
                return new List<Event>();
            DateTime arrEvDate, arrEvEndDate;
            var newEvents = new List<Event>();
            arrEvDate = ev.Start;
            arrEvEndDate = ev.End;
            // The original duration is reapplied to every occurrence, so a 90-minute event stays
            // 90 minutes long.
            var tsEventSpan = ev.End - ev.Start;
            while (arrEvDate < viewEnd)
            {
                // Stepping starts at ev.Start rather than at viewStart, so occurrences before the
                // window are walked through and skipped; the work grows with the distance between
                // the start and the view.
                if (arrEvDate < viewEnd && arrEvEndDate > viewStart)
                {
                    if (arrEvDate < ev.RepeatEndDate || ev.EndType == 1)
                    {
                        var newEvent = ev.Clone();
                        newEvent.Start = arrEvDate;
                        newEvent.End = arrEvEndDate;
                        newEvents.Add(newEvent);
                    }
                }
                arrEvDate = arrEvDate.AddDays(ev.Amount);
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            return newEvents;
        }

        /// <summary>
        /// Walks week blocks that begin on the Sunday on or before ev.Start, tests each of the
        /// seven days against WeekDays, the view window and the end bound, and skips days earlier
        /// than ev.Start. Example: a Wednesday start with Monday and Wednesday selected and Amount
        /// 2 yields only Wednesday in the first week, then Monday and Wednesday two weeks later.
        /// </summary>
        internal static List<Event> GetWeeklyOccurences(DateTime viewStart, DateTime viewEnd, Event ev)
        {
            DateTime arrEvDate, arrEvEndDate;
            TimeSpan tsEventSpan;
            var newEvents = new List<Event>();
            arrEvDate = GetStartOfWeek(ev.Start);
            tsEventSpan = ev.End - ev.Start;
            arrEvEndDate = arrEvDate.Add(tsEventSpan);
            while (arrEvDate < viewEnd)
            {
                // The inner loop moves arrEvDate seven days ahead, so the week start is kept in
                // dtTemp to compute the next block as exactly Amount weeks later.
                var dtTemp = arrEvDate;
                for (var i = 0; i < 7; i++)
                {
                    if (ev.WeekDays.Contains(arrEvDate.DayOfWeek) && arrEvDate < viewEnd && arrEvEndDate > viewStart)
                    {
                        if (arrEvDate < ev.RepeatEndDate || ev.EndType == 1)
                        {
                            if (arrEvDate >= ev.Start)
                            {
                                var newEvent = ev.Clone();
                                newEvent.Start = arrEvDate;
                                newEvent.End = arrEvEndDate;
                                newEvents.Add(newEvent);
                            }

                        }
                    }

                    arrEvDate = arrEvDate.AddDays(1);
                    arrEvEndDate = arrEvDate.Add(tsEventSpan);
                }

                arrEvDate = GetStartOfWeek(dtTemp).AddDays(ev.Amount * 7);
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            return newEvents;
        }

        /// <summary>
        /// Finds the nth weekday in the start month. If it falls before ev.Start, the first
        /// occurrence is the nth weekday Amount months later; otherwise it is that day itself. Each
        /// following occurrence is the nth weekday of the month Amount months on. The time of day
        /// comes from ev.Start, because AddMonths keeps the time.
        /// </summary>
        internal static List<Event> GetMonthlyByWeekdayOccurences(DateTime viewStart, DateTime viewEnd, Event ev)
        {
            DateTime arrEvDate, arrEvEndDate;
            TimeSpan tsEventSpan;
            var newEvents = new List<Event>();
            tsEventSpan = ev.End - ev.Start;
            var firstDayMonth = GetWeekdayOfMonth(ev.Start, ev.WeekNumber, ev.Weekday);
            if (firstDayMonth < ev.Start)
            {
                arrEvDate = GetWeekdayOfMonth(ev.Start.AddMonths(ev.Amount), ev.WeekNumber, ev.Weekday);
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            else if (firstDayMonth > ev.Start)
            {
                arrEvDate = firstDayMonth;
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            else
            {
                arrEvDate = ev.Start;
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            while (arrEvDate < viewEnd)
            {
                if (arrEvDate < viewEnd && arrEvEndDate > viewStart)
                {
                    if (arrEvDate < ev.RepeatEndDate || ev.EndType == 1)
                    {
                        var newEvent = ev.Clone();
                        newEvent.Start = arrEvDate;
                        newEvent.End = arrEvEndDate;
                        newEvents.Add(newEvent);
                    }
                }
                // The nth weekday is recomputed in each target month rather than derived from the
                // previous date, so the occurrence does not drift; the third Monday stays the
                // third Monday.
                arrEvDate = GetWeekdayOfMonth(arrEvDate.AddMonths(ev.Amount), ev.WeekNumber, ev.Weekday);
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            return newEvents;
        }

        /// <summary>
        /// Occurrences fall on DayOfMonth, clamped to the length of shorter months. Each step
        /// recomputes from DayOfMonth, not from the clamped date, so a rule for the 31st gives the
        /// 30th in a 30-day month and the 31st again in the next 31-day month.
        /// </summary>
        internal static List<Event> GetMonthlyByMonthdayOccurences(DateTime viewStart, DateTime viewEnd, Event ev)
        {
            DateTime arrEvDate, arrEvEndDate;
            TimeSpan tsEventSpan;
            var newEvents = new List<Event>();
            tsEventSpan = ev.End - ev.Start;
            // If the start day lies before DayOfMonth, the first occurrence is in the same month.
            // If it lies after, the first occurrence is Amount months later. If the days are
            // equal, the first occurrence is the start itself.
            if (ev.Start.Day < ev.DayOfMonth)
            {
                arrEvDate = new DateTime(ev.Start.Year, ev.Start.Month, Math.Min(ev.DayOfMonth, DateTime.DaysInMonth(ev.Start.Year, ev.Start.Month)), ev.Start.Hour, ev.Start.Minute, ev.Start.Second);
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            else if (ev.Start.Day > ev.DayOfMonth)
            {
                var nextMonth = ev.Start.AddMonths(ev.Amount);
                if (DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month) >= ev.DayOfMonth)
                    arrEvDate = new DateTime(nextMonth.Year, nextMonth.Month, ev.DayOfMonth, nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
                else
                    arrEvDate = new DateTime(nextMonth.Year, nextMonth.Month, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month), nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            else
            {
                arrEvDate = ev.Start;
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            while (arrEvDate < viewEnd)
            {
                if (arrEvDate < viewEnd && arrEvEndDate > viewStart)
                {
                    if (arrEvDate < ev.RepeatEndDate || ev.EndType == 1)
                    {
                        var newEvent = ev.Clone();
                        newEvent.Start = arrEvDate;
                        newEvent.End = arrEvEndDate;
                        newEvents.Add(newEvent);
                    }
                }
                var nextMonth = arrEvDate.AddMonths(ev.Amount);
                if (DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month) >= ev.DayOfMonth)
                {
                    arrEvDate = new DateTime(nextMonth.Year, nextMonth.Month, ev.DayOfMonth, nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
                    arrEvEndDate = arrEvDate.Add(tsEventSpan);
                }
                else
                {
                    arrEvDate = new DateTime(nextMonth.Year, nextMonth.Month, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month), nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
                    arrEvEndDate = arrEvDate.Add(tsEventSpan);
                }
            }
            return newEvents;
        }

        /// <summary>
        /// Same walk as the daily expansion with AddYears(Amount) as the stride; Amount 0 returns
        /// an empty list. AddYears from a leap day lands on the 28th in non-leap years, and later
        /// steps continue from that 28th.
        /// </summary>
        internal static List<Event> GetYearlyOccurences(DateTime viewStart, DateTime viewEnd, Event ev)
        {
            if (ev == null || ev.Amount == 0)
                return new List<Event>();
            DateTime arrEvDate, arrEvEndDate;
            var sbDates = new StringBuilder();
            var newEvents = new List<Event>();
            arrEvDate = ev.Start;
            arrEvEndDate = ev.End;
            var tsEventSpan = ev.End - ev.Start;
            while (arrEvDate < viewEnd)
            {
                if (arrEvDate < viewEnd && arrEvEndDate > viewStart)
                {
                    if (arrEvDate < ev.RepeatEndDate || ev.EndType == 1)
                    {
                        var newEvent = ev.Clone();
                        newEvent.Start = arrEvDate;
                        newEvent.End = arrEvEndDate;
                        newEvents.Add(newEvent);
                    }
                }
                arrEvDate = arrEvDate.AddYears(ev.Amount);
                arrEvEndDate = arrEvDate.Add(tsEventSpan);
            }
            if(sbDates.Length != 0)
                sbDates.Remove(sbDates.Length - 1, 1);
            return newEvents;
        }

        /// <summary>
        /// Dispatches on the repeat type to find the next occurrence after now and after
        /// startingFrom. A non-repeating event yields its Start only while that still lies in the
        /// future, and null otherwise.
        /// </summary>
        internal static DateTime? GetUpcommingOccurence(Event ev, DateTime? startingFrom = null)
        {
            DateTime? returnDate = null;
            switch (ev.RepeatType)
            {
                case Period.Daily:
                    returnDate = GetUpcommingDailyOccurence(ev, startingFrom);
                    break;
                case Period.Weekly:
                    returnDate = GetUpcommingWeeklyOccurence(ev, startingFrom);
                    break;
                case Period.Monthly:
                    if (ev.ByDayOfMonth)
                        returnDate = GetUpcommingMonthlyByMonthdayOccurence(ev, startingFrom);
                    else
                        returnDate = GetUpcommingMonthlyByWeekdayOccurence(ev, startingFrom);
                    break;
                case Period.Yearly:
                    returnDate = GetUpcommingYearlyOccurence(ev, startingFrom);
                    break;
                default:
                    if (ev.Start > DateTime.Now)
                        returnDate = ev.Start;
                    break;
            }
            return returnDate;
        }

        /// <summary>
        /// Walks from the first occurrence in Amount-day steps and stops at the first date that is
        /// at or after now and later than startingFrom. Unless EndType is 1, the walk also stops
        /// past RepeatEndDate, giving null. Amount 0 returns startingFrom unchanged. Example: a
        /// start three days ago with Amount 2 gives 3 days ago, 1 day ago, then 1 day ahead, which
        /// is returned.
        /// </summary>
        internal static DateTime? GetUpcommingDailyOccurence(Event ev, DateTime? startingFrom = null)
        {
            if (ev == null || ev.Amount == 0)
                return startingFrom;
            DateTime? upcomingDate = null;
            for (var date = GetFirstOccurence(ev); (ev.EndType == 1 && upcomingDate.HasValue == false) || (ev.EndType != 1 && date <= ev.RepeatEndDate && upcomingDate.HasValue == false); date = date.AddDays(ev.Amount))
            {
                if (date >= DateTime.Now)
                {
                    if (startingFrom == null || date > startingFrom.Value)
                        upcomingDate = date;
                }
            }
            return upcomingDate;
        }

        /// <summary>
        /// Scans week blocks from the Sunday of the start week and jumps Amount weeks between
        /// blocks. The first day that is at or after now, later than startingFrom, a selected
        /// weekday and not before ev.Start is returned. The end bound is checked before and after
        /// each day, so a block stops as soon as it passes RepeatEndDate.
        /// </summary>
        internal static DateTime? GetUpcommingWeeklyOccurence(Event ev, DateTime? startingFrom = null)
        {
            DateTime? upcomingDate = null;
            var date = GetStartOfWeek(ev.Start);
            while (upcomingDate.HasValue == false && (ev.EndType == 1 || (ev.EndType != 1 && date <= ev.RepeatEndDate)))
            {
                var tmpdate = date;
                for (var i = 0; i < 7; i++)
                {
                    if (ev.EndType != 1 && date > ev.RepeatEndDate)
                        break;
                    if (date >= DateTime.Now)
                    {
                        if (startingFrom == null || date > startingFrom.Value)
                        {
                            if (ev.WeekDays.Contains(date.DayOfWeek) && date >= ev.Start)
                            {
                                upcomingDate = date;
                                break;
                            }
                        }
                    }
                    date = date.AddDays(1);
                    if (ev.EndType != 1 && date > ev.RepeatEndDate)
                        break;
                }
                date = GetStartOfWeek(tmpdate).AddDays(ev.Amount * 7);
            }
            return upcomingDate;
        }

        /// <summary>
        /// Steps from the first occurrence to the nth weekday Amount months later, and returns the
        /// first date that is at or after now and later than startingFrom; unless EndType is 1, it
        /// returns null once RepeatEndDate is passed.
        /// </summary>
        internal static DateTime? GetUpcommingMonthlyByWeekdayOccurence(Event ev, DateTime? startingFrom = null)
        {
            DateTime? upcomingDate = null;
            for (var date = GetFirstOccurence(ev); (ev.EndType == 1 && upcomingDate.HasValue == false) || (ev.EndType != 1 && date <= ev.RepeatEndDate && upcomingDate.HasValue == false); date = GetWeekdayOfMonth(date.AddMonths(ev.Amount), ev.WeekNumber, ev.Weekday))
            {
                if (date >= DateTime.Now)
                {
                    if (startingFrom == null || date > startingFrom.Value)
                        upcomingDate = date;
                }
            }
            return upcomingDate;
        }

        /// <summary>
        /// Walks monthly occurrences on DayOfMonth with the same month-length clamp as
        /// GetMonthlyByMonthdayOccurences, returning the first date at or after now and later than
        /// startingFrom.
        /// </summary>
        internal static DateTime? GetUpcommingMonthlyByMonthdayOccurence(Event ev, DateTime? startingFrom = null)
        {
            DateTime? upcomingDate = null;
            var date = ev.Start;
            date = GetFirstOccurence(ev);
            while ((ev.EndType == 1 && upcomingDate.HasValue == false) || (ev.EndType != 1 && date <= ev.RepeatEndDate && upcomingDate.HasValue == false))
            {
                if (date >= DateTime.Now)
                {
                    if (startingFrom == null || date > startingFrom.Value)
                        upcomingDate = date;
                }
                var nextMonth = date.AddMonths(ev.Amount);
                if (DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month) >= ev.DayOfMonth)
                    date = new DateTime(nextMonth.Year, nextMonth.Month, ev.DayOfMonth, nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
                else
                    date = new DateTime(nextMonth.Year, nextMonth.Month, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month), nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
            }
            return upcomingDate;
        }

        /// <summary>
        /// Yearly counterpart of the daily search; Amount 0 returns startingFrom unchanged.
        /// </summary>
        internal static DateTime? GetUpcommingYearlyOccurence(Event ev, DateTime? startingFrom = null)
        {
            if (ev == null || ev.Amount == 0)
                return startingFrom;
            DateTime? upcomingDate = null;
            for (var date = GetFirstOccurence(ev); (ev.EndType == 1 && upcomingDate.HasValue == false) || (ev.EndType != 1 && date <= ev.RepeatEndDate && upcomingDate.HasValue == false); date = date.AddYears(ev.Amount))
            {
                if (date >= DateTime.Now)
                {
                    if (startingFrom == null || date > startingFrom.Value)
                        upcomingDate = date;
                }
            }
            return upcomingDate;
        }

        /// <summary>
        /// Dispatches on the repeat type to find the latest occurrence at or before now. With no
        /// default branch, any other repeat type returns null.
        /// </summary>
        internal static DateTime? GetPastOccurence(Event ev)
        {
            DateTime? pastDate = null;
            switch (ev.RepeatType)
            {
                case Period.Daily:
                    pastDate = GetPastDailyOccurence(ev);
                    break;
                case Period.Weekly:
                    pastDate = GetPastWeeklyOccurence(ev);
                    break;
                case Period.Monthly:
                    if (ev.ByDayOfMonth)
                        pastDate = GetPastMonthlyByMonthdayOccurence(ev);
                    else
                        pastDate = GetPastMonthlyByWeekdayOccurence(ev);
                    break;
                case Period.Yearly:
                    pastDate = GetPastYearlyOccurence(ev);
                    break;
            }
            return pastDate;
        }

        /// <summary>
        /// Walks forward while the date is at or before now (and not past RepeatEndDate unless
        /// EndType is 1) and keeps the last date visited. Example: a start five days ago with
        /// Amount 2 visits 5, 3 and 1 days ago and returns 1 day ago. Amount 0 returns null.
        /// </summary>
        internal static DateTime? GetPastDailyOccurence(Event ev)
        {
            if (ev == null || ev.Amount == 0)
                return null;
            DateTime? pastDate = null;
            for (var date = GetFirstOccurence(ev); (ev.EndType == 1 && date <= DateTime.Now) || (ev.EndType != 1 && date <= ev.RepeatEndDate && date <= DateTime.Now); date = date.AddDays(ev.Amount))
            {
                pastDate = date;
            }
            return pastDate;
        }

        /// <summary>
        /// The outer loop tests only the week start, so each day inside a block is tested against
        /// now and the end bound again; a late weekday in the current week can lie in the future
        /// and must not be kept.
        /// </summary>
        internal static DateTime? GetPastWeeklyOccurence(Event ev)
        {
            DateTime? pastDate = null;
            var date = GetStartOfWeek(ev.Start);
            while ((ev.EndType == 1 && date <= DateTime.Now) || (ev.EndType != 1 && date <= ev.RepeatEndDate && date <= DateTime.Now))
            {
                var tmpdate = date;
                for (var i = 0; i < 7; i++)
                {
                    if (ev.WeekDays.Contains(date.DayOfWeek) && date >= ev.Start)
                    {
                        if ((ev.EndType == 1 && date <= DateTime.Now) || (ev.EndType != 1 && date <= ev.RepeatEndDate && date <= DateTime.Now))
                        {
                            pastDate = date;
                        }
                    }
                    date = date.AddDays(1);
                }
                date = GetStartOfWeek(tmpdate).AddDays(ev.Amount * 7);
            }
            return pastDate;
        }

        /// <summary>
        /// Keeps the last nth-weekday occurrence, stepped Amount months at a time, that is not
        /// after now and not past RepeatEndDate unless EndType is 1.
        /// </summary>
        internal static DateTime? GetPastMonthlyByWeekdayOccurence(Event ev)
        {
            DateTime? pastDate = null;
            for (var date = GetFirstOccurence(ev); (ev.EndType == 1 && date <= DateTime.Now) || (ev.EndType != 1 && date <= ev.RepeatEndDate && date <= DateTime.Now); date = GetWeekdayOfMonth(date.AddMonths(ev.Amount), ev.WeekNumber, ev.Weekday))
            {
                pastDate = date;
            }
            return pastDate;
        }

        /// <summary>
        /// Keeps the last clamped day-of-month occurrence that is not after now; the clamp follows
        /// the same rule as the forward searches.
        /// </summary>
        internal static DateTime? GetPastMonthlyByMonthdayOccurence(Event ev)
        {
            DateTime? pastDate = null;
            var date = GetFirstOccurence(ev);
            while ((ev.EndType == 1 && date <= DateTime.Now) || (ev.EndType != 1 && date <= ev.RepeatEndDate && date <= DateTime.Now))
            {
                pastDate = date;
                var nextMonth = date.AddMonths(ev.Amount);
                if (DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month) >= ev.DayOfMonth)
                    date = new DateTime(nextMonth.Year, nextMonth.Month, ev.DayOfMonth, nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
                else
                    date = new DateTime(nextMonth.Year, nextMonth.Month, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month), nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
            }
            return pastDate;
        }

        /// <summary>
        /// Keeps the last yearly occurrence not after now; Amount 0 returns null.
        /// </summary>
        internal static DateTime? GetPastYearlyOccurence(Event ev)
        {
            if (ev == null || ev.Amount == 0)
                return null;
            DateTime? pastDate = null;
            for (var date = GetFirstOccurence(ev); (ev.EndType == 1 && date <= DateTime.Now) || (ev.EndType != 1 && date <= ev.RepeatEndDate && date <= DateTime.Now); date = date.AddYears(ev.Amount))
            {
                pastDate = date;
            }
            return pastDate;
        }

        /// <summary>
        /// Returns the first real occurrence. Daily, yearly and other types use Start itself. The
        /// monthly branches repeat the start logic of the two monthly expansion methods. The weekly
        /// branch scans consecutive days from the Sunday of the start week for the first selected
        /// weekday not before Start, and stops once the scan passes RepeatEndDate, unless EndType
        /// is 1. It returns DateTime.MinValue when nothing is found.
        /// </summary>
        internal static DateTime GetFirstOccurence(Event ev)
        {
            DateTime firstDate = DateTime.MinValue;
            switch (ev.RepeatType)
            {
                case Period.Daily:
                    firstDate = ev.Start;
                    break;
                case Period.Weekly:
                    var date = GetStartOfWeek(ev.Start);
                    while (firstDate == DateTime.MinValue && (ev.EndType == 1 || (ev.EndType != 1 && date <= ev.RepeatEndDate)))
                    {
                        for (var i = 0; i < 7; i++)
                        {
                            if (ev.WeekDays.Contains(date.DayOfWeek) && date >= ev.Start)
                            {
                                firstDate = date;
                                break;
                            }
                            date = date.AddDays(1);
                        }
                    }
                    break;
                case Period.Monthly:
                    if (ev.ByDayOfMonth)
                    {
                        if (ev.Start.Day < ev.DayOfMonth)
                        {
                            firstDate = new DateTime(ev.Start.Year, ev.Start.Month, Math.Min(ev.DayOfMonth, DateTime.DaysInMonth(ev.Start.Year, ev.Start.Month)), ev.Start.Hour, ev.Start.Minute, ev.Start.Second);
                        }
                        else if (ev.Start.Day > ev.DayOfMonth)
                        {
                            var nextMonth = ev.Start.AddMonths(ev.Amount);
                            if (DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month) >= ev.DayOfMonth)
                                firstDate = new DateTime(nextMonth.Year, nextMonth.Month, ev.DayOfMonth, nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
                            else
                                firstDate = new DateTime(nextMonth.Year, nextMonth.Month, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month), nextMonth.Hour, nextMonth.Minute, nextMonth.Second);
                        }
                        else
                            firstDate = ev.Start;
                    }
                    else
                    {
                        var firstDayofMonth = GetWeekdayOfMonth(ev.Start, ev.WeekNumber, ev.Weekday);
                        if (firstDayofMonth < ev.Start)
                            firstDate = GetWeekdayOfMonth(ev.Start.AddMonths(ev.Amount), ev.WeekNumber, ev.Weekday);
                        else if (firstDayofMonth > ev.Start)
                            firstDate = firstDayofMonth;
                        else
                            firstDate = ev.Start;

                    }
                    break;
                case Period.Yearly:
                    firstDate = ev.Start;
                    break;
                default:
                    firstDate = ev.Start;
                    break;
            }
            return firstDate;
        }

        /// <summary>
        /// Returns the nth given weekday of the month of date, keeping the time of date; week
        /// numbers below 1 count as 1. If the nth weekday does not exist, it falls back one week,
        /// so week 5 means the last such weekday. Example: in a month that starts on a Thursday,
        /// the first Monday is day 1 + (1 - 4 + 7) % 7 = 5, the third Monday is day 19, and week 5
        /// gives day 33 &gt; 31, so day 26. Only one week is taken back, so the result is valid for
        /// week numbers up to 5.
        /// </summary>
        internal static DateTime GetWeekdayOfMonth(DateTime date, int weeknumber, DayOfWeek weekday)
        {
            weeknumber = Math.Max(weeknumber, 1);
            var first = new DateTime(date.Year, date.Month, 1);
            var adjustment = (((int)weekday - (int)first.DayOfWeek) + 7) % 7;
            var day = 1 + adjustment + 7 * (weeknumber - 1);
            if (DateTime.DaysInMonth(date.Year, date.Month) >= day)
                return new DateTime(date.Year, date.Month, day, date.Hour, date.Minute, date.Second);
            else
                return new DateTime(date.Year, date.Month, (day - 7), date.Hour, date.Minute, date.Second);
        }

        /// <summary>
        /// Steps back to the Sunday of the same week, since DayOfWeek.Sunday is 0, and keeps the
        /// time of day; for example, Wednesday 14:00 becomes the preceding Sunday at 14:00.
        /// </summary>
        internal static DateTime GetStartOfWeek(DateTime date)
        {
            var dayOfWeek = (int)date.DayOfWeek;
            var temp = date.AddDays(-1 * dayOfWeek);
            return temp;
        }

        /// <summary>
        /// Writes the new creator to the database and to the cached event. The UPDATE does not
        /// reset Processed, so without the in-place change the cache would keep the old creator.
        /// </summary>
        public static void SetCreator(int eventid, int agentid)
        {
            DB.ExecuteNonQuery("UPDATE htblschedule SET createdby = @agentid WHERE scheduleid=@eventid",
                DB.NewDBParameter("@eventid", eventid), 
                DB.NewDBParameter("@agentid", agentid));

            // GetCachedEvent may refresh the cache first; an event id that cannot be found gives
            // null there, and setting Creator then throws.
            var agent = AgentController.GetCachedAgent(agentid);
            GetCachedEvent(eventid).Creator = agent;
        }

        /// <summary>
        /// Builds an Event for each row still marked unprocessed, regular rows first and repeating
        /// rows second, and writes it into the live cached dictionary, replacing any entry with the
        /// same id. The lock is taken per row, so other threads can read between rows of a long
        /// refresh.
        /// </summary>
        internal static void RefreshCachedEvents()
        {
            var events = GetCachedEvents();
            foreach (DataRow dr in LoadNewRegularEvents().Rows)
            {
                lock (CacheController.GetFromCache(CacheItem.Events_lock))
                {
                    var remindersPerAgent = EventReminderController.GetRemindersPerAgent((int)dr["scheduleid"]);
                    var eventInfoPerAgent = EventReminderController.GetEventInfo((int)dr["scheduleid"]);
                    events[(int)dr["scheduleid"]] = CreateEvent(dr, remindersPerAgent, eventInfoPerAgent);
                    SetProcessed((int)dr["scheduleid"]);
                }
            }

            foreach (DataRow dr in LoadNewRepeatingEvents().Rows)
            {
                lock (CacheController.GetFromCache(CacheItem.Events_lock))
                {
                    var remindersPerAgent = EventReminderController.GetRemindersPerAgent((int)dr["scheduleid"]);
                    var eventInfoPerAgent = EventReminderController.GetEventInfo((int)dr["scheduleid"]);
                    events[(int)dr["scheduleid"]] = (CreateRepeatingEvent(dr, remindersPerAgent, eventInfoPerAgent));
                    SetProcessed((int)dr["scheduleid"]);
                }
            }
            // Each row is marked processed right after it is cached, so rows inserted meanwhile
            // stay unprocessed for the next refresh.
        }

        public static void PrintCachedEvents()
        {
            var sb = new StringBuilder();
            foreach (var t in GetClonedCachedEvents().Values)
                sb.Append(t + "\n");
        }

        /// <summary>
        /// Points every cached event of the old type at the cached new type, under the events lock.
        /// Only cached objects change; the database is not updated here.
        /// </summary>
        public static void AlterEventType(int oldTypeId, int newTypeId)
        {
            lock (CacheController.GetFromCache(CacheItem.Events_lock))
            {
                foreach (var keyValuePair in GetCachedEvents())
                {
                    // The replacement type is fetched from the type cache once for each matching
                    // event.
                    if (keyValuePair.Value.EventType.EventTypeID == oldTypeId)
                        keyValuePair.Value.EventType = EventTypeController.GetCachedEventType(newTypeId);
                }
            }
        }
    }
}
