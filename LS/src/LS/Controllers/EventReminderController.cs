/*
 * Persists and caches per-agent event reminders and event info notices, keeping the
 * htbleventreminders and htblscheduleinfo tables in step with the cached Event objects. Row
 * readers turn query rows into models, which GetRemindersPerAgent and GetEventInfo collect into
 * the data held on an event. Dismissing or snoozing first reads the agent's reminder row, then
 * updates it or inserts one, mirrors that change in evt.ReminderPerAgent, and finally drops the
 * reminder from the web user's cache. Info rows are inserted per user and marked as seen per
 * agent, and CreateDueString formats the time left until a reminder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LS;
using LS.Models;
using LS.Enums;
using System.Data;
using System.Data.SqlServerCe;
using LS.Models.Helpdesk;

namespace LS.Controllers
{
    public class EventReminderController
    {
        /// <summary>
        /// Builds a reminder from one htbleventreminders row; a NULL NextReminder becomes
        /// DateTime.MinValue, the same value a non-repeating dismissal puts in the cache, and the
        /// Checked column becomes the fourth constructor argument, which dismissals pass as true
        /// and new snoozes as false.
        /// </summary>
        private static EventReminder CreateReminder(DataRow reminderRow)
        {
            int reminderID = (int)reminderRow["EventReminderID"];
            Agent agent = AgentController.GetCachedAgent((int)reminderRow["AgentID"]);

            DateTime nextReminder = reminderRow["NextReminder"] != DBNull.Value ? (DateTime)reminderRow["NextReminder"] : DateTime.MinValue;
            bool isDone = Utils.FixDbNull<bool>(reminderRow["Checked"]);
            return new EventReminder(reminderID, agent, nextReminder, isDone);
        }
        
        /// <summary>
        /// Maps an htblscheduleinfo row to EventInfo; agentid and title go through Utils.FixDbNull,
        /// while infoid, infoType, userid, datechanged and scheduleid are cast directly and so must
        /// hold values. The scheduleid becomes the info's event ID.
        /// </summary>
        private static EventInfo CreateEventInfo(DataRow eventInfoRow)
        {
            int infoID = (int)eventInfoRow["infoid"];
            Agent agent = AgentController.GetCachedAgent(Utils.FixDbNull<int>(eventInfoRow["agentid"]));

            EventInfoType infoType = (EventInfoType)eventInfoRow["infoType"];
            string title = Utils.FixDbNull<string>(eventInfoRow["title"]);
            int userid = (int)eventInfoRow["userid"];
            DateTime dateChanged = (DateTime)eventInfoRow["datechanged"];
            int scheduleid = (int)eventInfoRow["scheduleid"];

            return new EventInfo(infoID, infoType, scheduleid, userid, title, dateChanged, agent);
        }

        /// <summary>
        /// Wraps a single EventInfo into a notification whose type list has just that one entry,
        /// resolving the user and the event from their caches by the IDs stored on the info.
        /// </summary>
        public static EventNotification CreatEventInfoNotification(EventInfo info)
        {
            Client user = ClientController.GetCachedClient(info.UserID);
            Event evt = EventController.GetCachedEvent(info.EventID);

            return new EventNotification(info.InfoID, evt, new List<EventInfoType>() {info.Type}, user, info.Date);
        }

        /// <summary>
        /// Dissmiss a single reminder for the calling user for an event
        /// </summary>
        public static void DismissReminder(int id, int agentid, WebUser user = null)
        {
            // Without an explicit user the current web user is taken; its Cache matters, because
            // nothing is written unless both the cached event and user.Cache exist.
            if (user == null)
                user = User.Current();

            // Only Rows.Count of this result is used, to choose between INSERT and UPDATE below.
            DataTable reminders = DB.ExecuteDataset(
                    @"SELECT * FROM htbleventreminders WHERE htbleventreminders.eventid = @eventid AND htbleventreminders.agentid=@agentid"
                    , DB.NewDBParameter("@eventid", id)
                    , DB.NewDBParameter("@agentid", agentid));
            Event evt = EventController.GetCachedEvent(id);

            // When the event is not cached or the user has no cache, the method ends here without
            // writing to the database or either cache.
            if (evt != null && user.Cache != null)
            {
                //if it's repeating -> check if the next occurrence still falls within the current hour + reminderspan
                //if not -> update reminder				
                if (evt.IsRepeating)
                {				    
                    DateTime nextOccurence;
                    // SqlDateTime.MaxValue serves as the 'no more occurrences' marker throughout;
                    // unlike DateTime.MaxValue it still fits a SQL datetime column.
                    nextOccurence = EventController.GetUpcommingOccurence(evt) ?? System.Data.SqlTypes.SqlDateTime.MaxValue.Value;

                    DateTime nextReminder = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
                    // Example with ReminderTime 30: next occurrence 14:00 and now 13:00 gives
                    // 13:30 > 13:00, so 14:00 is kept and 13:30 is stored; at 13:45 the 14:00
                    // occurrence is already inside its reminder window, so the occurrence after it
                    // is taken, e.g. 15:00, stored as 14:30. The marker skips the subtraction and
                    // is stored unchanged.
                    if (nextOccurence != System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                    {
                        // set for next reminder , if no more occurences possible -> don't repeat
                        if (nextOccurence.AddMinutes(-evt.ReminderTime) > DateTime.Now)
                        {
                            // set for next occurence
                            nextReminder = nextOccurence;
                        }
                        else
                        {
                            // get the first occurence in the future (not the one of the 'ReminderSpan')
                            DateTime? followingOccurence = EventController.GetUpcommingOccurence(evt, nextOccurence);
                            // If no occurrence follows, the marker is stored in place of a
                            // reminder time.
                            nextReminder = followingOccurence ?? System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
                        }
                    }

                    // Substract the reminder time
                    nextReminder = nextReminder != System.Data.SqlTypes.SqlDateTime.MaxValue.Value ? nextReminder.AddMinutes(-evt.ReminderTime) : System.Data.SqlTypes.SqlDateTime.MaxValue.Value;

                    // Update the database and remove the reminder from the cache
                    if (reminders.Rows.Count == 0)
                    {
                        // No row yet: insert one already checked and put a matching dismissed
                        // reminder into the event's per-agent map, so the cache agrees with the
                        // table.
                        int reminderID;
                        DB.ExecuteInsert(
                        @"INSERT htbleventreminders (AgentID, EventID, Checked, NextReminder) VALUES (@agentid, @eventid, 1, @NextReminder)",
                        out reminderID,
                        DB.NewDBParameter("@eventid", id),
                        DB.NewDBParameter("@agentid", agentid),
                        DB.NewDBParameter("@NextReminder", nextReminder));

                        Agent agent = AgentController.GetCachedAgent(agentid);
                        EventReminder r = new EventReminder(reminderID, agent, nextReminder, true);
                        evt.ReminderPerAgent[agentid] = r;
                    }
                    else
                    {
                        // Existing row: mark it checked and move NextReminder; the cached reminder
                        // is updated in place only when the map holds a non-null entry, since
                        // GetRemindersPerAgent stores null for agents without a row.
                        DB.ExecuteNonQuery(
                            @"UPDATE htbleventreminders SET checked=1, NextReminder=@NextReminder WHERE eventid = @eventid AND agentid=@agentid"
                            , DB.NewDBParameter("@eventid", id)
                            , DB.NewDBParameter("@agentid", agentid)
                            , DB.NewDBParameter("@NextReminder", nextReminder));

                        if (evt.ReminderPerAgent.ContainsKey(agentid) && evt.ReminderPerAgent[agentid] != null)
                        {
                            evt.ReminderPerAgent[agentid].Dismissed = true;
                            evt.ReminderPerAgent[agentid].NextReminder = nextReminder;
                        }
                    }
                    
                }
                else
                {
                    // Non-repeating events store no NextReminder; the cached reminder gets
                    // DateTime.MinValue, matching what CreateReminder yields for that NULL column.
                    if (reminders.Rows.Count == 0)// create new entry
                    {
                        int reminderID;
                        DB.ExecuteInsert(
                        @"INSERT htbleventreminders (AgentID, EventID, Checked) VALUES (@agentid, @eventid, 1)",
                        out reminderID,
                        DB.NewDBParameter("@eventid", id),
                        DB.NewDBParameter("@agentid", agentid));

                        Agent agent = AgentController.GetCachedAgent(agentid);
                        EventReminder rem = new EventReminder(reminderID, agent, DateTime.MinValue, true);
                        evt.ReminderPerAgent[agentid] = rem;

                    }
                    else // there already is an entry -> set to checked
                    {
                        // Only the checked flag changes; any stored NextReminder is kept.
                        DB.ExecuteNonQuery(
                            @"UPDATE htbleventreminders SET checked=1 WHERE eventid = @eventid AND agentid=@agentid"
                            , DB.NewDBParameter("@eventid", id)
                            , DB.NewDBParameter("@agentid", agentid));
                        if (evt.ReminderPerAgent.ContainsKey(agentid) && evt.ReminderPerAgent[agentid] != null)
                            evt.ReminderPerAgent[agentid].Dismissed = true;
                    }
                }

                // remove from cache
                user.Cache.RemoveEventReminder(id);
            }
        }

        /// <summary>
        /// A positive snoozeDuration moves the reminder that many minutes from now; otherwise it is
        /// pinned to the next occurrence shifted by snoozeDuration minutes, so -15 with an
        /// occurrence at 10:00 gives 9:45 and 0 gives 10:00. With no next occurrence nothing is
        /// written, yet the reminder is still removed from the current user's cache.
        /// </summary>
        public static void SnoozeReminder(int id, int agentid, int snoozeDuration)
        {
            // add reminder in database
            DataTable reminders = DB.ExecuteDataset(
                @"SELECT * FROM htbleventreminders WHERE eventid = @eventid AND agentid=@agentid"
                , DB.NewDBParameter("@eventid", id)
                , DB.NewDBParameter("@agentid", agentid));
            // Decides between updating the agent's existing row and inserting a new one.
            bool reminderFound = reminders.Rows.Count > 0;

            Event evt = EventController.GetCachedEvent(id);
            DateTime nextReminder = DateTime.MinValue;
            if (snoozeDuration > 0)
            {
                nextReminder = DateTime.Now.AddMinutes(snoozeDuration);
            }
            else
            {//snooze till next occurence
                nextReminder = EventController.GetUpcommingOccurence(evt) ?? DateTime.MinValue;
                // DateTime.MinValue means no occurrence; shifting it by a negative amount would
                // throw, so the offset is applied only to a real date.
                if (nextReminder != DateTime.MinValue)
                    nextReminder = nextReminder.AddMinutes(snoozeDuration);
            }

            if (nextReminder != DateTime.MinValue)
            {
                if (reminderFound)
                {
                    // Only NextReminder changes; the checked flag of the existing row stays as it
                    // was.
                    DB.ExecuteNonQuery(
                    @"UPDATE htbleventreminders SET NextReminder=@nextReminder WHERE eventid = @eventid AND agentid=@agentid"
                    , DB.NewDBParameter("@eventid", id)
                    , DB.NewDBParameter("@agentid", agentid)
                    , DB.NewDBParameter("@nextReminder", nextReminder));
                    if (evt.ReminderPerAgent.ContainsKey(agentid) && evt.ReminderPerAgent[agentid] != null)
                        evt.ReminderPerAgent[agentid].NextReminder = nextReminder;
                }
                else
                {
                    int reminderID;
                    // A new row starts unchecked (Checked 0), so the snoozed reminder stays
                    // pending, and the cache map gets the same state.
                    DB.ExecuteInsert(
                        @"INSERT htbleventreminders (AgentID, EventID, Checked, NextReminder) VALUES (@agentid, @eventid, 0, @nextReminder)",
                        out reminderID,
                        DB.NewDBParameter("@eventid", id),
                        DB.NewDBParameter("@agentid", agentid),
                        DB.NewDBParameter("@nextReminder", nextReminder));

                    Agent agent = AgentController.GetCachedAgent(agentid);
                    EventReminder rem = new EventReminder(reminderID, agent, nextReminder, false);
                    evt.ReminderPerAgent[agentid] = rem;
                }
            }
            // remove from cache
            User.Current().Cache.RemoveEventReminder(id);
        }

        /// <summary>
        /// Marks every info row of a schedule as seen by the agent, inserting one
        /// htbleventinfochecks row per info and removing each info from the current user's cache in
        /// the same pass.
        /// </summary>
        public static void DismissEventInfo(int scheduleid, int agentid)
        {
            // get all the info
            DataTable info = DB.ExecuteDataset(
                "SELECT * FROM htblscheduleinfo WHERE scheduleid=@scheduleid"
                , DB.NewDBParameter("@scheduleid", scheduleid)
                , DB.NewDBParameter("@agentid", agentid));

            foreach (DataRow infoRow in info.Rows)
            {
                DB.ExecuteNonQuery(
                    @"INSERT htbleventinfochecks (AgentID, InfoID) VALUES (@agentid, @infoid)",
                    DB.NewDBParameter("@infoid", infoRow["infoid"]),
                    DB.NewDBParameter("@agentid", agentid));

                // remove from cache
                User.Current().Cache.RemoveEventInfo((int)infoRow["infoid"]);
            }
        }

        /// <summary>
        /// Formats the gap between now and nextReminder in the user's language, e.g. 1 day 2 hours
        /// 5 minutes ahead gives "Due in 1 days, 2 hours, 5 minutes" and 30 minutes past gives "30
        /// minutes overdue".
        /// </summary>
        public static string CreateDueString(DateTime nextReminder, WebUser user = null)
        {
            if (user == null)
                user = User.Current();

            string due = "";
            TimeSpan duration = nextReminder - DateTime.Now;
            // TimeSpan parts carry the sign of the span, so Math.Abs turns past times into
            // positive counts; the largest non-zero unit picks the format, lower units are listed
            // even when zero, and seconds are dropped, so 59 seconds ahead reads as 0 minutes.
            if (Math.Abs(duration.Days) > 0)
            {
                due = Math.Abs(duration.Days) + " " + Tr.Do("days", user.Lang) + ", " + Math.Abs(duration.Hours) + " " + Tr.Do("hours", user.Lang) + ", " + Math.Abs(duration.Minutes) + " " + Tr.Do("minutes", user.Lang);
            }
            else if (Math.Abs(duration.Hours) > 0)
            {
                due = Math.Abs(duration.Hours) + " " + Tr.Do("hours", user.Lang) + ", " + Math.Abs(duration.Minutes) + " " + Tr.Do("minutes", user.Lang);
            }
            else
            {
                due = Math.Abs(duration.Minutes) + " " + Tr.Do("minutes", user.Lang);
            }


            // The sign picks the wording: past times get a suffix, future and exactly-now times a
            // prefix.
            if (duration < TimeSpan.Zero)
                due += " " + Tr.Do("overdue", user.Lang);
            else
            {
                due = Tr.Do("Due in", user.Lang) + " " + due;
            }

            return due;
        }

        /// <summary>
        /// Builds an event's reminder map with one query per cached agent; agents without a row
        /// still get a key whose value is null, which is why callers check both ContainsKey and
        /// null. Only the first row per agent is used.
        /// </summary>
        internal static Dictionary<int, EventReminder> GetRemindersPerAgent(int eventID)
        {
            Dictionary<int, EventReminder> remindersPerAgent = new Dictionary<int,EventReminder>();
            //load reminders
            List<Agent> agents = AgentController.GetCachedAgents().Values.ToList();
            foreach (Agent agent in agents)
            {
                DataTable reminders = DB.ExecuteDataset("SELECT * FROM htbleventreminders WHERE agentid = @agentid AND eventid=@eventid", true, 
                    DB.NewDBParameter("@agentid", agent.AgentID),
                    DB.NewDBParameter("@eventid", eventID));

                if (reminders.Rows.Count > 0)
                {
                    EventReminder reminder = CreateReminder(reminders.AsEnumerable().First());
                    remindersPerAgent.Add(agent.AgentID, reminder);
                }
                else
                {
                    remindersPerAgent.Add(agent.AgentID, null);
                }
            }

            return remindersPerAgent;
        }
        
        /// <summary>
        /// Loads every info row whose scheduleid equals the event ID, in the order the query
        /// returns them.
        /// </summary>
        internal static List<EventInfo> GetEventInfo(int eventID)
        {
            List<EventInfo> infoList = new List<EventInfo>();
            DataTable info = DB.ExecuteDataset(
                @"SELECT * FROM htblscheduleinfo WHERE scheduleid=@eventid"
                , true
                , DB.NewDBParameter("@eventid", eventID));
            foreach (DataRow infoRow in info.Rows)
            { 
                EventInfo eventInfo = CreateEventInfo(infoRow);

                infoList.Add(eventInfo);
            }
            return infoList;
        }
        
        /// <summary>
        /// Inserts an info row for a user and event, storing NULL agentid when no agent is given,
        /// and returns the model with a null title and the database's current date rather than
        /// re-reading the row.
        /// </summary>
        internal static EventInfo InsertEventInfo(EventInfoType type, int eventID, int userID, Agent agent = null)
        {
            int infoID; 
            DB.ExecuteInsert(
                "INSERT htblscheduleinfo (infotype, scheduleid, userid, agentid) VALUES (@infotype,@scheduleid,@userid, @agentid)",
                out infoID,
                DB.NewDBParameter("@infotype", type),
                DB.NewDBParameter("@scheduleid", eventID),
                DB.NewDBParameter("@userid", userID),
                DB.NewDBParameter("@agentid", agent != null ? agent.AgentID : DBNull.Value));
            // An owner change keeps only this user's info rows for the schedule; the row just
            // inserted survives because its userid matches.
            if (type == EventInfoType.AlteredOwner)
            {
                //delete the notifications of all other users for this event
                DB.ExecuteNonQuery(
                    "DELETE FROM htblscheduleinfo WHERE scheduleid = @scheduleid AND userid <> @userid",
                    DB.NewDBParameter("@scheduleid", eventID),
                    DB.NewDBParameter("@userid", userID));
            }
            return new EventInfo(infoID, type, eventID, userID, null, DB.GetDBDate(), agent);
        }
        
    }
}
