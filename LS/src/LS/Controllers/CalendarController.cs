/*
 * Reads and writes a user's calendar filter settings, stored as one row per user in
 * htblcalendarsettings. GetUserCalendarSettings chains LoadUserCalendarSettings and
 * CreateCalendarSettings. Together they turn the row's comma-separated ID strings and bit flag
 * into a CalendarSettings object, using empty lists and false when there is no row. Each Change
 * method writes one column, inserting the row if none exists. It then copies the new value into
 * the CalendarSettings held by User.Current().
 */
using System;
using System.Collections.Generic;
using LS.Models;
using System.Linq;
using System.Data;

namespace LS.Controllers
{
    public class CalendarController
    {
        /// <summary>
        /// Returns the first matching row, or null when the user has no settings row;
        /// CreateCalendarSettings accepts that null.
        /// </summary>
        public static DataRow LoadUserCalendarSettings(int userID)
        {
            DataTable result = DB.ExecuteDataset("SELECT * FROM htblcalendarsettings WHERE userid = @userid", true, DB.NewDBParameter("@userid", userID));

            if (result.Rows.Count > 0)
            {
                return result.Rows[0];
            }

            return null;
        }

        /// <summary>
        /// Builds settings from a row that may be null or have NULL columns, and each missing value
        /// becomes an empty list or false. Filter strings are comma-separated integers, so "3,7"
        /// becomes [3, 7]. An empty or whitespace-only string gives an empty list, but a
        /// non-numeric or empty entry, as in "3,,7", makes int.Parse throw.
        /// </summary>
        public static CalendarSettings CreateCalendarSettings(int userID, DataRow data)
        {
            string eventTypeFilter = (data != null && data["EventTypeFilter"] != DBNull.Value ? (string)data["EventTypeFilter"] : "");
            string agentFilter = (data != null && data["AgentFilter"] != DBNull.Value ? (string)data["AgentFilter"] : "");
            string teamFilter = (data != null && data["TeamFilter"] != DBNull.Value ? (string)data["TeamFilter"] : "");
            var myEventsFilter = (data != null && data["MyEventFilter"] != DBNull.Value ? (bool)data["MyEventFilter"] : false);

            List<int> disabledTypes = new List<int>();
            if (!String.IsNullOrWhiteSpace(eventTypeFilter))
            {
                disabledTypes = eventTypeFilter.Split(',').Select(int.Parse).ToList();
            }

            List<int> filteredAgents = new List<int>();
            if (!String.IsNullOrWhiteSpace(agentFilter))
            {
                filteredAgents = agentFilter.Split(',').Select(int.Parse).ToList();
            }

            List<int> filteredTeams = new List<int>();
            if (!String.IsNullOrWhiteSpace(teamFilter))
            {
                filteredTeams = teamFilter.Split(',').Select(int.Parse).ToList();
            }

            return new CalendarSettings(userID, disabledTypes, filteredAgents, filteredTeams, myEventsFilter);
        }

        /// <summary>
        /// A missing row is not an error here: it yields default settings rather than null.
        /// </summary>
        public static CalendarSettings GetUserCalendarSettings(int userID)
        {
            DataRow result = LoadUserCalendarSettings(userID);
            return CreateCalendarSettings(userID, result);
        }

        /// <summary>
        /// Null is stored as an empty string, so the column is cleared rather than set to NULL.
        /// Whether a row exists decides between UPDATE and INSERT, and the insert names only UserID
        /// and EventTypeFilter, leaving the other columns out of the statement.
        /// </summary>
        public static void ChangeEventTypeFilter(int userID, string disabledIDs)
        {
            disabledIDs = disabledIDs ?? "";

            DataTable result = DB.ExecuteDataset("SELECT * FROM htblcalendarsettings WHERE userid = @userid", DB.NewDBParameter("@userid", userID));

            if (result.Rows.Count != 0)
            {
                DB.ExecuteNonQuery("UPDATE htblcalendarsettings SET EventTypeFilter=@EventTypeFilter WHERE UserID=@userid", DB.NewDBParameter("@userid", userID), DB.NewDBParameter("@EventTypeFilter", disabledIDs));
            }
            else
            {
                DB.ExecuteNonQuery("INSERT htblcalendarsettings (UserID, EventTypeFilter) VALUES (@userid, @EventTypeFilter)", DB.NewDBParameter("@userid", userID), DB.NewDBParameter("@EventTypeFilter", disabledIDs));
            }

            // Parsing runs after the write, so when int.Parse throws the string is already stored
            // and the in-memory settings keep their old value.
            List<int> disabledTypes = new List<int>();
            if (!String.IsNullOrWhiteSpace(disabledIDs))
            {
                disabledTypes = disabledIDs.Split(',').Select(int.Parse).ToList();
            }

            // The cached settings belong to User.Current(), not to userID, so the two stay in step
            // only when userID is the current user.
            User.Current().CalendarSettings.DisabledEventTypes = disabledTypes;
        }

        /// <summary>
        /// Same select-then-update-or-insert pattern as ChangeEventTypeFilter, applied to the
        /// AgentFilter column.
        /// </summary>
        public static void ChangeAgentFilter(int userID, string agentIDs)
        {
            agentIDs = agentIDs ?? "";

            DataTable result = DB.ExecuteDataset("SELECT * FROM htblcalendarsettings WHERE userid = @userid", DB.NewDBParameter("@userid", userID));

            if (result.Rows.Count != 0)
            {
                DB.ExecuteNonQuery("UPDATE htblcalendarsettings SET AgentFilter=@AgentFilter WHERE UserID=@userid", DB.NewDBParameter("@userid", userID), DB.NewDBParameter("@AgentFilter", agentIDs));
            }
            else
            {
                DB.ExecuteNonQuery("INSERT htblcalendarsettings (UserID, AgentFilter) VALUES (@userid, @AgentFilter)", DB.NewDBParameter("@userid", userID), DB.NewDBParameter("@AgentFilter", agentIDs));
            }

            List<int> filteredAgents = new List<int>();
            if (!String.IsNullOrWhiteSpace(agentIDs))
            {
                filteredAgents = agentIDs.Split(',').Select(int.Parse).ToList();
            }

            User.Current().CalendarSettings.FilteredAgents = filteredAgents;
        }

        /// <summary>
        /// Same pattern for TeamFilter; the list parsed afterwards replaces FilteredTeams on the
        /// current user's settings.
        /// </summary>
        public static void ChangeTeamFilter(int userID, string teamIDs)
        {
            teamIDs = teamIDs ?? "";

            DataTable result = DB.ExecuteDataset("SELECT * FROM htblcalendarsettings WHERE userid = @userid", DB.NewDBParameter("@userid", userID));

            if (result.Rows.Count != 0)
            {
                DB.ExecuteNonQuery("UPDATE htblcalendarsettings SET TeamFilter=@TeamFilter WHERE UserID=@userid", DB.NewDBParameter("@userid", userID), DB.NewDBParameter("@TeamFilter", teamIDs));
            }
            else
            {
                DB.ExecuteNonQuery("INSERT htblcalendarsettings (UserID, TeamFilter) VALUES (@userid, @TeamFilter)", DB.NewDBParameter("@userid", userID), DB.NewDBParameter("@TeamFilter", teamIDs));
            }

            List<int> filteredTeams = new List<int>();
            if (!String.IsNullOrWhiteSpace(teamIDs))
            {
                filteredTeams = teamIDs.Split(',').Select(int.Parse).ToList();
            }

            User.Current().CalendarSettings.FilteredTeams = filteredTeams;
        }

        /// <summary>
        /// Takes a bool, so no parsing step follows; the flag is written to MyEventFilter and
        /// copied to the current user's MyEventsOnly.
        /// </summary>
        public static void ChangeMyEventsFilter(int userID, bool myEventsOnly)
        {
            DataTable result = DB.ExecuteDataset("SELECT * FROM htblcalendarsettings WHERE userid = @userid", DB.NewDBParameter("@userid", userID));

            if (result.Rows.Count != 0)
            {
                DB.ExecuteNonQuery("UPDATE htblcalendarsettings SET MyEventFilter=@MyEventFilter WHERE UserID=@userid", DB.NewDBParameter("@userid", userID), DB.NewDBParameter("@MyEventFilter", myEventsOnly));
            }
            else
            {
                DB.ExecuteNonQuery("INSERT htblcalendarsettings (UserID, MyEventFilter) VALUES (@userid, @MyEventFilter)", DB.NewDBParameter("@userid", userID), DB.NewDBParameter("@MyEventFilter", myEventsOnly));
            }
            User.Current().CalendarSettings.MyEventsOnly = myEventsOnly;
        }
    }
}
