/*
 * Holds one user's calendar view choices: which event types are disabled, which agents and teams
 * are filtered, and whether only the user's own events show.
 */
using System.Collections.Generic;

namespace LS.Models
{
    public class CalendarSettings
    {
        /// <summary>
        /// Stores the given list references as they are, so the caller's lists and these properties
        /// are the same objects.
        /// </summary>
        public CalendarSettings(int userId, List<int> disabledEventTypes, List<int> filteredAgents, List<int> filteredTeams, bool myEventsOnly)
        {
            UserID = userId;
            DisabledEventTypes = disabledEventTypes;
            FilteredAgents = filteredAgents;
            FilteredTeams = filteredTeams;
            MyEventsOnly = myEventsOnly;
        }

        public int UserID { get; set; }
        public List<int> DisabledEventTypes { get; set; }
        public List<int> FilteredAgents { get; set; }
        public List<int> FilteredTeams { get; set; }
        public bool MyEventsOnly { get; set; }
    }
}
