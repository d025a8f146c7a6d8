/*
 * Returns all tsysSchedule rows mapped to Schedule objects, ordered by a sort clause the caller
 * supplies.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LS.Models;

namespace LS.Controllers
{
    public class ScheduleController
    {
        /// <summary>
        /// Accepts comma-separated terms, each a dotted name of word characters and brackets with
        /// an optional asc or desc. For example, "tsysSchedule.ScheduleName desc, [Id]" matches,
        /// while text containing quotes, semicolons or parentheses does not.
        /// </summary>
        private static readonly Regex SortOrderPattern = new Regex(
            @"^\s*[\w\[\]]+(\.[\w\[\]]+)*(\s+(asc|desc))?\s*(,\s*[\w\[\]]+(\.[\w\[\]]+)*(\s+(asc|desc))?\s*)*$",
            RegexOptions.IgnoreCase);

        public ScheduleController()
        {
        }

        public List<Schedule> GetScheduleList(string sortorder)
        {
            // The clause is placed into the SQL text as written, so input that is empty or does
            // not match falls back to sorting by schedule name ascending.
            if (string.IsNullOrEmpty(sortorder) || !SortOrderPattern.IsMatch(sortorder))
            {
                sortorder = "tsysSchedule.ScheduleName asc";
            }
            return  Utils.DataTableToList<Schedule>(DB.ExecuteDataset($"SELECT * FROM tsysSchedule ORDER BY {sortorder}"));
        }
    }
}
