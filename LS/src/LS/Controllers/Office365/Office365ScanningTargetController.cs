/*
 * Stores Office 365 scanning targets in tsysO365ScanningTarget, their weekly schedules in
 * tsysScanSchedule and their credential links in tsysO365ScanningTargetCredential, all through
 * parameterised SQL sent with the DB helpers. A target row points at its schedule through
 * ScheduleId. Adding therefore writes the schedule first and then the target, while updating and
 * deleting first read that ScheduleId back from the target row. Booleans are stored as 1 or 0
 * throughout, and credential links are keyed by the target and credential pair and carry a
 * priority.
 */
using System.Collections.Generic;
using LS.Models.Office365;
using LS.DAL;

namespace LS.Controllers.Office365
{
    public static class Office365ScanningTargetController
    {
        public static int AddScanningTarget(Office365ScanningTarget scanningTarget)
        {
            var scheduleId = 0;

            // Each day flag, Recurring and Minutes become 1 or 0, while the DayNtime values and
            // Waittime are passed through unchanged.
            DB.ExecuteInsert(@"INSERT tsysScanSchedule (Day1, Day2, Day3, Day4, Day5, Day6, Day7, Day1time, Day2time, Day3time, Day4time, Day5time, Day6time, Day7time, Recurring, Minutes, Waittime) 
                            VALUES ( @day1, @day2, @day3, @day4, @day5, @day6, @day7, @day1time, @day2time, @day3time, @day4time, @day5time, @day6time, @day7time, @recurring, @minutes, @waittime)", out scheduleId,
                             DB.NewDBParameter("@day1", scanningTarget.Schedule.Day1 ? 1 : 0),
                             DB.NewDBParameter("@day2", scanningTarget.Schedule.Day2 ? 1 : 0),
                             DB.NewDBParameter("@day3", scanningTarget.Schedule.Day3 ? 1 : 0),
                             DB.NewDBParameter("@day4", scanningTarget.Schedule.Day4 ? 1 : 0),
                             DB.NewDBParameter("@day5", scanningTarget.Schedule.Day5 ? 1 : 0),
                             DB.NewDBParameter("@day6", scanningTarget.Schedule.Day6 ? 1 : 0),
                             DB.NewDBParameter("@day7", scanningTarget.Schedule.Day7 ? 1 : 0),
                             DB.NewDBParameter("@day1time", scanningTarget.Schedule.Day1Time),
                             DB.NewDBParameter("@day2time", scanningTarget.Schedule.Day2Time),
                             DB.NewDBParameter("@day3time", scanningTarget.Schedule.Day3Time),
                             DB.NewDBParameter("@day4time", scanningTarget.Schedule.Day4Time),
                             DB.NewDBParameter("@day5time", scanningTarget.Schedule.Day5Time),
                             DB.NewDBParameter("@day6time", scanningTarget.Schedule.Day6Time),
                             DB.NewDBParameter("@day7time", scanningTarget.Schedule.Day7Time),
                             DB.NewDBParameter("@recurring", scanningTarget.Schedule.Recurring ? 1 : 0),
                             DB.NewDBParameter("@minutes", scanningTarget.Schedule.Minutes ? 1 : 0),
                             DB.NewDBParameter("@waittime", scanningTarget.Schedule.Waittime));


            // This insert must follow the schedule insert, because the target row needs the new
            // schedule id for its ScheduleId column.
            DB.ExecuteInsert(@"INSERT tsysO365ScanningTarget (Servername, Enabled, Description, ScheduleId) 
                            VALUES (@servername, @enabled, @description, @scheduleId)", out scheduleId,
                DB.NewDBParameter("@servername", scanningTarget.Servername),
                DB.NewDBParameter("@enabled", scanningTarget.Enabled ? 1 : 0),
                DB.NewDBParameter("@scheduleId", scheduleId),
                DB.NewDBParameter("@description", scanningTarget.Description));

            return scheduleId;
        }

        /// <summary>
        /// Updates an existing target in place. It looks up the stored ScheduleId for the target
        /// id, rewrites every column of that schedule row, then updates only Enabled and
        /// Description on the target. Servername and ScheduleId of the target are left as they
        /// were, so a changed Servername on the passed object is not saved.
        /// </summary>
        public static void UpdateScanningTarget(Office365ScanningTarget scanningTarget)
        {
            // The scalar is turned to text and parsed, so int.Parse throws if that text is not an
            // integer.
            var scheduleId = int.Parse(DB.ExecuteScalar("SELECT TOP 1 ScheduleId FROM tsysO365ScanningTarget WHERE ScanningTargetId = @scanningTargetId",
                DB.NewDBParameter("@scanningTargetId", scanningTarget.ScanningTargetId)).ToString());

            DB.ExecuteNonQuery(@"UPDATE tsysScanSchedule SET Day1 = @day1, Day2 = @day2, Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7,
                                Day1time = @day1time, Day2time = @day2time, Day3time = @day3time, Day4time = @day4time, Day5time = @day5time, Day6time = @day6time, Day7time = @day7time, 
                                Recurring = @recurring, Minutes = @minutes, Waittime = @waittime WHERE ScheduleId = @scheduleId",
                DB.NewDBParameter("@scheduleId", scheduleId),
                DB.NewDBParameter("@day1", scanningTarget.Schedule.Day1 ? 1 : 0),
                DB.NewDBParameter("@day2", scanningTarget.Schedule.Day2 ? 1 : 0),
                DB.NewDBParameter("@day3", scanningTarget.Schedule.Day3 ? 1 : 0),
                DB.NewDBParameter("@day4", scanningTarget.Schedule.Day4 ? 1 : 0),
                DB.NewDBParameter("@day5", scanningTarget.Schedule.Day5 ? 1 : 0),
                DB.NewDBParameter("@day6", scanningTarget.Schedule.Day6 ? 1 : 0),
                DB.NewDBParameter("@day7", scanningTarget.Schedule.Day7 ? 1 : 0),
                DB.NewDBParameter("@day1time", scanningTarget.Schedule.Day1Time),
                DB.NewDBParameter("@day2time", scanningTarget.Schedule.Day2Time),
                DB.NewDBParameter("@day3time", scanningTarget.Schedule.Day3Time),
                DB.NewDBParameter("@day4time", scanningTarget.Schedule.Day4Time),
                DB.NewDBParameter("@day5time", scanningTarget.Schedule.Day5Time),
                DB.NewDBParameter("@day6time", scanningTarget.Schedule.Day6Time),
                DB.NewDBParameter("@day7time", scanningTarget.Schedule.Day7Time),
                DB.NewDBParameter("@recurring", scanningTarget.Schedule.Recurring ? 1 : 0),
                DB.NewDBParameter("@minutes", scanningTarget.Schedule.Minutes ? 1 : 0),
                DB.NewDBParameter("@waittime", scanningTarget.Schedule.Waittime));

            DB.ExecuteNonQuery(@"UPDATE tsysO365ScanningTarget SET Enabled = @enabled, Description = @description WHERE ScanningTargetId = @scanningTargetId",
                DB.NewDBParameter("@scanningTargetId", scanningTarget.ScanningTargetId),
                DB.NewDBParameter("@enabled", scanningTarget.Enabled ? 1 : 0),
                DB.NewDBParameter("@description", scanningTarget.Description));

        }

        public static List<Office365ScanningTarget> GetAllScanningTargets(string servername = "")
        {
            return Utils.DataTableToList<Office365ScanningTarget>(DB.ExecuteDataset(@"SELECT * FROM tsysO365ScanningTarget " + (string.IsNullOrEmpty(servername) ? "" : "WHERE Servername = @servername"),
                DB.NewDBParameter("@servername", servername)));
        }

        /// <summary>
        /// Changes only the Enabled flag of one target by id, leaving its schedule and description
        /// alone.
        /// </summary>
        public static void EnableDisableScanningTarget(int scanningTargetId, bool enabled)
        {
            DB.ExecuteNonQuery(@"UPDATE tsysO365ScanningTarget SET Enabled = @enabled WHERE ScanningTargetId = @scanningTargetId",
                DB.NewDBParameter("@scanningTargetId", scanningTargetId),
                DB.NewDBParameter("@enabled", enabled ? 1 : 0));
        }

        /// <summary>
        /// Sets ScanNow to 1 for one target; no method here sets it back.
        /// </summary>
        public static void SetScanNow(int scanningTargetId)
        {
            DB.ExecuteNonQuery(@"UPDATE tsysO365ScanningTarget SET ScanNow = 1 WHERE ScanningTargetId = @scanningTargetId",
                DB.NewDBParameter("@scanningTargetId", scanningTargetId));
        }

        /// <summary>
        /// Sets ScanNow on every target whose Servername equals the given name; a name with no
        /// targets changes no rows.
        /// </summary>
        public static void SetScanNowOnAllTargets(string servername)
        {
            DB.ExecuteNonQuery(@"UPDATE tsysO365ScanningTarget SET ScanNow = 1 WHERE Servername = @Servername",
                DB.NewDBParameter("@Servername", servername));
        }

        /// <summary>
        /// Reads the target's ScheduleId and deletes the schedule row with that id; the statements
        /// issued here touch only tsysScanSchedule. As in the update, int.Parse throws if the
        /// lookup text is not an integer.
        /// </summary>
        public static void DeleteScanningTarget(int scanningTargetId)
        {
            var scheduleId = int.Parse(DB.ExecuteScalar("SELECT TOP 1 ScheduleId FROM tsysO365ScanningTarget WHERE ScanningTargetId = @scanningTargetId",
                DB.NewDBParameter("@scanningTargetId", scanningTargetId)).ToString());

            DB.ExecuteNonQuery(@"DELETE FROM tsysScanSchedule WHERE ScheduleId = @scheduleId",
                    DB.NewDBParameter("@scheduleId", scheduleId));
        }

        /// <summary>
        /// Links a credential to a target unless that pair is already present. For an existing pair
        /// nothing changes, including its priority, so SetCredentialPriority is the way to change
        /// it.
        /// </summary>
        public static void AddCredential(int scanningTargetId, int credId, int priority)
        {
            if (DB.ExecuteDataset(@"SELECT CredId FROM tsysO365ScanningTargetCredential WHERE CredId = @credId AND ScanningTargetId = @scanningTargetId",
                DB.NewDBParameter("@scanningTargetId", scanningTargetId),
                DB.NewDBParameter("@credId", credId)).Rows.Count == 0)
            {
                DB.ExecuteNonQuery(@"INSERT tsysO365ScanningTargetCredential (ScanningTargetId, CredId, Priority) VALUES (@scanningTargetId, @credId, @priority)",
                    DB.NewDBParameter("@scanningTargetId", scanningTargetId),
                    DB.NewDBParameter("@credId", credId),
                    DB.NewDBParameter("@priority", priority));
            }
        }

        /// <summary>
        /// Removes the link for this target and credential pair; a pair that does not exist affects
        /// no rows.
        /// </summary>
        public static void DeleteCredential(int scanningTargetId, int credId)
        {
            DB.ExecuteNonQuery(@"DELETE FROM tsysO365ScanningTargetCredential WHERE ScanningTargetId = @ScanningTargetId AND CredId = @credId",
                DB.NewDBParameter("@ScanningTargetId", scanningTargetId),
                DB.NewDBParameter("@credId", credId));
        }

        /// <summary>
        /// Updates the priority of an existing link only and never creates a missing one, so
        /// AddCredential must come first. The statement is sent through ExecuteDataset and its
        /// result is not used.
        /// </summary>
        public static void SetCredentialPriority(int scanningTargetId, int credId, int priority)
        {
            DB.ExecuteDataset(@"UPDATE tsysO365ScanningTargetCredential SET Priority= @priority WHERE ScanningTargetId = @scanningTargetId AND CredID = @credId",
                DB.NewDBParameter("@priority", priority),
                DB.NewDBParameter("@scanningTargetId", scanningTargetId),
                DB.NewDBParameter("@credId", credId));
        }

        /// <summary>
        /// Enables or disables targets by server name rather than by id, delegating to a new
        /// ScanningTargetRepository instance on each call.
        /// </summary>
        public static void EnableDisableOffice365ScanningTarget(string servername, bool enabled)
        {
            new ScanningTargetRepository().EnableDisableOffice365ScanningTarget(servername, enabled);
        }
    }
}
