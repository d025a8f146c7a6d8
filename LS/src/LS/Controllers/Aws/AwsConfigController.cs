/*
 * Reads and writes the AWS scanning setup through the shared DB helper: the region catalogue in
 * tsysAWSRegion, the per-server scanning regions in tsysAWSScanningRegion, their schedules in
 * tsysScanSchedule, and the credentials attached in tsysAWSScanningRegionCredential. A scanning
 * region points at its schedule through ScheduleId, so adding a region creates the schedule first
 * and passes its id on, while updating or deleting looks up that ScheduleId before touching the
 * schedule row. Booleans are always sent to the database as 1 or 0. Region lists come back as
 * model lists built by Utils.DataTableToList from the query columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace LS.Controllers.Aws
{
    /// <summary>
    /// Stateless; every method opens its own database calls, and none of them share a transaction.
    /// </summary>
    public static class AwsConfigController
    {
        #region Aws Scanning Regions

        /// <summary>
        /// Gets all regions, that don't have a target configured. Regions configured but not in use can be shown if they are the current scanning target.
        /// </summary>
        /// <param name="excludeServerForExistingTargets">Server that should be excluded for existing targets</param>
        /// <param name="currentScanningRegionId">Scanning Region, that shouldn't be excluded for existing targets (-1 = no exclusion)</param>
        public static List<LS.Models.AWS.AwsRegion> GetAllRegions(string excludeServerForExistingTargets = "", int currentScanningRegionId = -1)
        {
            // With no server name the lookup is skipped and nothing is excluded; otherwise it
            // collects the regions that server already uses, leaving out currentScanningRegionId
            // so the region being edited stays selectable.
            List<int> regionsInUse = string.IsNullOrEmpty(excludeServerForExistingTargets) ? new List<int>() : DB.ExecuteDataset("SELECT RegionId FROM tsysAWSScanningRegion WHERE Servername = @servername AND ScanningRegionId <> @currentScanningRegionId",
                new IDbDataParameter[]{
                    DB.NewDBParameter("@servername", excludeServerForExistingTargets),
                    DB.NewDBParameter("@currentScanningRegionId", currentScanningRegionId)
                }).AsEnumerable().Select(x => x.Field<int>("RegionId")).ToList();

            // A stored RegionId of 0 is treated as covering every region, so if any other target
            // on the server has it, no region is offered at all.
            bool allRegionsAlreadyInUse = regionsInUse.Count > 0 && regionsInUse.Contains(0);
            // Example: other targets on the server use regions 3 and 7, so the query below gets
            // "WHERE RegionId NOT IN (3, 7, 0)"; region 0 is always added to the exclusion once
            // anything is in use. With no regions in use, the full catalogue is returned
            // unfiltered.
            if (allRegionsAlreadyInUse)
                return new List<LS.Models.AWS.AwsRegion>();
            else
                return Utils.DataTableToList<LS.Models.AWS.AwsRegion>(DB.ExecuteDataset("SELECT RegionId, Code, Name, Icon FROM tsysAWSRegion" + (regionsInUse.Count == 0 ? "" : " WHERE RegionId NOT IN (" + string.Join(", ", regionsInUse) + ", 0)") + " ORDER BY Name ASC"));
        }

        /// <summary>
        /// Gets the AWS Region for the region id
        /// </summary>
        /// <param name="regionId">AWS Region ID</param>
        /// <returns>AWS Region</returns>
        public static LS.Models.AWS.AwsRegion GetAwsRegionForRegionId(int regionId)
        {
            var dt = DB.ExecuteDataset("SELECT TOP 1 * FROM tsysAWSRegion WHERE tsysAWSRegion.RegionId = @regionId",
                new IDbDataParameter[]{
                    DB.NewDBParameter("@regionId", regionId)
                });

            // No matching row gives null rather than an exception, so callers must check the
            // result.
            if (dt.Rows.Count > 0)
            {
                // TOP 1 guarantees at most one row, so the first converted element is the region.
                return Utils.DataTableToList<LS.Models.AWS.AwsRegion>(dt)[0];
            }

            return null;
        }

        /// <summary>
        /// Adds an AWS Scanning Region
        /// </summary>
        /// <param name="scanningRegion">an aws scanning region object</param>
        public static int AddScanningRegion(LS.Models.AWS.AwsScanningRegion scanningRegion)
        {
            // Receives the id from the schedule insert and is then reused as the out target of the
            // second insert.
            int scheduleId = 0;

            // The schedule row must exist before the scanning region row, because its id is what
            // links the two.
            DB.ExecuteInsert(@"INSERT tsysScanSchedule (Day1, Day2, Day3, Day4, Day5, Day6, Day7, Day1time, Day2time, Day3time, Day4time, Day5time, Day6time, Day7time, Recurring, Minutes, Waittime) 
                                VALUES ( @day1, @day2, @day3, @day4, @day5, @day6, @day7, @day1time, @day2time, @day3time, @day4time, @day5time, @day6time, @day7time, @recurring, @minutes, @waittime)",
                out scheduleId, 
                new IDbDataParameter[]{
                    DB.NewDBParameter("@day1", scanningRegion.Schedule.Day1 ? 1 : 0),
                    DB.NewDBParameter("@day2", scanningRegion.Schedule.Day2 ? 1 : 0),
                    DB.NewDBParameter("@day3", scanningRegion.Schedule.Day3 ? 1 : 0),
                    DB.NewDBParameter("@day4", scanningRegion.Schedule.Day4 ? 1 : 0),
                    DB.NewDBParameter("@day5", scanningRegion.Schedule.Day5 ? 1 : 0),
                    DB.NewDBParameter("@day6", scanningRegion.Schedule.Day6 ? 1 : 0),
                    DB.NewDBParameter("@day7", scanningRegion.Schedule.Day7 ? 1 : 0),
                    DB.NewDBParameter("@day1time", scanningRegion.Schedule.Day1Time),
                    DB.NewDBParameter("@day2time", scanningRegion.Schedule.Day2Time),
                    DB.NewDBParameter("@day3time", scanningRegion.Schedule.Day3Time),
                    DB.NewDBParameter("@day4time", scanningRegion.Schedule.Day4Time),
                    DB.NewDBParameter("@day5time", scanningRegion.Schedule.Day5Time),
                    DB.NewDBParameter("@day6time", scanningRegion.Schedule.Day6Time),
                    DB.NewDBParameter("@day7time", scanningRegion.Schedule.Day7Time),
                    DB.NewDBParameter("@recurring", scanningRegion.Schedule.Recurring ? 1 : 0),
                    DB.NewDBParameter("@minutes", scanningRegion.Schedule.Minutes ? 1 : 0),
                    DB.NewDBParameter("@waittime", scanningRegion.Schedule.Waittime)  
                });

            // Written after the schedule insert so @scheduleId holds the new schedule's id; this
            // call then overwrites scheduleId with the value ExecuteInsert reports for the
            // scanning region row.
            DB.ExecuteInsert(@"INSERT tsysAWSScanningRegion (Servername, RegionId, Enabled, Description, ScheduleId) 
                                VALUES (@servername, @regionId, @enabled, @description, @scheduleId)",
                out scheduleId, 
                new IDbDataParameter[]{
                    DB.NewDBParameter("@servername", scanningRegion.Servername),
                    DB.NewDBParameter("@regionId", scanningRegion.RegionId),
                    DB.NewDBParameter("@enabled", scanningRegion.Enabled ? 1 : 0),
                    DB.NewDBParameter("@description", scanningRegion.Description),
                    DB.NewDBParameter("@scheduleId", scheduleId)  
                });

            // The returned number is the one from the second insert, not the schedule id passed
            // into it.
            return scheduleId;
        }

        /// <summary>
        /// Updates an AWS Scanning Region
        /// </summary>
        /// <param name="scanningRegion">an AWS scanning region object</param>
        public static void UpdateScanningRegion(LS.Models.AWS.AwsScanningRegion scanningRegion)
        {
            // The schedule is found through the region row, so the ScheduleId stored there decides
            // which schedule gets overwritten; the Schedule object's own id is not used.
            int scheduleId = int.Parse(DB.ExecuteScalar("SELECT TOP 1 ScheduleId FROM tsysAWSScanningRegion WHERE ScanningRegionId = @scanningregionId",
                new IDbDataParameter[] {
                    DB.NewDBParameter("@scanningregionId", scanningRegion.ScanningRegionId)}).ToString());

            // Every schedule column is overwritten, so the caller's Schedule must be fully filled
            // in, not just the changed fields.
            DB.ExecuteNonQuery(@"UPDATE tsysScanSchedule SET Day1 = @day1, Day2 = @day2, Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7,
                                Day1time = @day1time, Day2time = @day2time, Day3time = @day3time, Day4time = @day4time, Day5time = @day5time, Day6time = @day6time, Day7time = @day7time, 
                                Recurring = @recurring, Minutes = @minutes, Waittime = @waittime WHERE ScheduleId = @scheduleId", 
                new IDbDataParameter[] { 
                    DB.NewDBParameter("@scheduleId", scheduleId),
                    DB.NewDBParameter("@day1", scanningRegion.Schedule.Day1 ? 1 : 0),
                    DB.NewDBParameter("@day2", scanningRegion.Schedule.Day2 ? 1 : 0),
                    DB.NewDBParameter("@day3", scanningRegion.Schedule.Day3 ? 1 : 0),
                    DB.NewDBParameter("@day4", scanningRegion.Schedule.Day4 ? 1 : 0),
                    DB.NewDBParameter("@day5", scanningRegion.Schedule.Day5 ? 1 : 0),
                    DB.NewDBParameter("@day6", scanningRegion.Schedule.Day6 ? 1 : 0),
                    DB.NewDBParameter("@day7", scanningRegion.Schedule.Day7 ? 1 : 0),
                    DB.NewDBParameter("@day1time", scanningRegion.Schedule.Day1Time),
                    DB.NewDBParameter("@day2time", scanningRegion.Schedule.Day2Time),
                    DB.NewDBParameter("@day3time", scanningRegion.Schedule.Day3Time),
                    DB.NewDBParameter("@day4time", scanningRegion.Schedule.Day4Time),
                    DB.NewDBParameter("@day5time", scanningRegion.Schedule.Day5Time),
                    DB.NewDBParameter("@day6time", scanningRegion.Schedule.Day6Time),
                    DB.NewDBParameter("@day7time", scanningRegion.Schedule.Day7Time),
                    DB.NewDBParameter("@recurring", scanningRegion.Schedule.Recurring ? 1 : 0),
                    DB.NewDBParameter("@minutes", scanningRegion.Schedule.Minutes ? 1 : 0),
                    DB.NewDBParameter("@waittime", scanningRegion.Schedule.Waittime)  
                });

            // Servername and ScheduleId are left unchanged; a region can change its RegionId,
            // Enabled flag and Description but not its agent server here.
            DB.ExecuteNonQuery(@"UPDATE tsysAWSScanningRegion SET Enabled = @enabled, Description = @description, RegionId = @regionId WHERE ScanningRegionId = @scanningregionId",
                new IDbDataParameter[]{
                    DB.NewDBParameter("@scanningregionId", scanningRegion.ScanningRegionId),
                    DB.NewDBParameter("@enabled", scanningRegion.Enabled ? 1 : 0),
                    DB.NewDBParameter("@description", scanningRegion.Description),
                    DB.NewDBParameter("@regionId", scanningRegion.RegionId)
                });

        }

        /// <summary>
        /// Gets all AWS Scanning Regions
        /// </summary>
        /// <returns>a list of AWS scanning region objects</returns>
        public static List<LS.Models.AWS.AwsScanningRegion> GetAllScanningRegions(string servername = "")
        {
            // The server filter is only added to the SQL when a name is given; an empty name
            // returns scanning regions for all servers, and the unused parameter is harmless.
            DataTable dt = DB.ExecuteDataset("SELECT * FROM tsysAWSScanningRegion " + (string.IsNullOrEmpty(servername) ? "" : "WHERE Servername = @servername"),
                new IDbDataParameter[]{
                    DB.NewDBParameter("@servername", servername)
                });

            return Utils.DataTableToList<LS.Models.AWS.AwsScanningRegion>(dt);
        }

        /// <summary>
        /// Enables or disables an AWS Scanning Region
        /// </summary>
        /// <param name="scanningregionId">The scanning region object id</param>
        /// <param name="enabled">Enable or disable</param>
        public static void EnableDisableScanningRegion(int scanningregionId, bool enabled)
        {
            // Only Enabled changes; the schedule and ScanNow flag keep their values.
            DB.ExecuteNonQuery("UPDATE tsysAWSScanningRegion SET Enabled = @enabled WHERE ScanningRegionId = @scanningregionId", 
                new IDbDataParameter[]{                                         
                    DB.NewDBParameter("@scanningregionId", scanningregionId),
                    DB.NewDBParameter("@enabled", enabled ? 1 : 0)
                });
        }

        /// <summary>
        /// Enable Scan Now on all AWS Scanning Targets
        /// </summary>
        /// <param name="servername">Agent Server Name</param>
        public static void EnableScanNowOnAllAwsScanningTargets(string servername)
        {
            // Flags every scanning region of that server, whether enabled or not, and leaves all
            // other servers untouched.
            DB.ExecuteNonQuery("UPDATE tsysAwsScanningRegion SET ScanNow = 1 WHERE Servername = @Servername", new IDbDataParameter[]{DB.NewDBParameter("@Servername", servername)});
        }

        /// <summary>
        /// Sets ScanNow to true for the specified AWS Scanning Region
        /// </summary>
        /// <param name="scanningregionId">The scanning region object id</param>
        public static void SetScanNow(int scanningregionId)
        {
            // Sets the flag only; nothing here clears it again.
            DB.ExecuteNonQuery(@"UPDATE tsysAWSScanningRegion SET ScanNow = 1 WHERE ScanningRegionId = @scanningregionId",
                new IDbDataParameter[]{                           
                    DB.NewDBParameter("@scanningregionId", scanningregionId)
                });
        }

        /// <summary>
        /// Deletes an AWS Scanning Region
        /// </summary>
        /// <param name="scanningregionId">The scanning region object id</param>
        public static void DeleteScanningRegion(int scanningregionId)
        {
            // The region row is read only to learn its ScheduleId before the delete below.
            int scheduleId = int.Parse(DB.ExecuteScalar("SELECT TOP 1 ScheduleId FROM tsysAWSScanningRegion WHERE ScanningRegionId = @scanningregionId",
                new IDbDataParameter[] {
                    DB.NewDBParameter("@scanningregionId", scanningregionId)}).ToString());

            // This statement removes the schedule row found above; it is the only delete this
            // method issues.
            DB.ExecuteNonQuery(@"DELETE FROM tsysScanSchedule WHERE ScheduleId = @scheduleId",
                new IDbDataParameter[]{                           
                    DB.NewDBParameter("@scheduleId", scheduleId)
                });
        }

        /// <summary>
        /// Get the icon name for the specified scanning region object id
        /// </summary>
        /// <param name="scanningregionId">The scanning region object id</param>
        /// <returns>icon</returns>
        public static string GetIconForScanningRegionId(int scanningregionId)
        {
            // Joins through RegionID so the icon comes from the catalogue entry the scanning
            // region points at.
            DataTable dt = DB.ExecuteDataset(@"SELECT TOP 1 tsysAWSRegion.Icon FROM tsysAWSRegion INNER JOIN tsysAWSScanningRegion ON tsysAWSScanningRegion.RegionID = tsysAWSRegion.RegionID
                                        WHERE tsysAWSScanningRegion.ScanningRegionId = @scanningregionId",
                new IDbDataParameter[]{                           
                   DB.NewDBParameter("@scanningregionId", scanningregionId)
                });

            // A scanning region id with no match, or whose RegionID has no catalogue row, falls
            // back to the generic aws16.png icon.
            if (dt.Rows.Count > 0)
                return dt.Rows[0][0].ToString();
            else
                return "aws16.png";
        }

        /// <summary>
        /// Adds an AWS Credential to the AWS Scanning Region
        /// </summary>
        /// <param name="scanningregionId">The scanning region object id</param>
        /// <param name="credId">The credential object id</param>
        /// <param name="priority">The credential priority</param>
        public static void AddCredential(int scanningregionId, int credId, int priority)
        {
            // Guards against adding the same credential twice to one scanning region; if the pair
            // already exists, nothing is written and the stored priority is kept, even if the
            // priority argument differs.
            if (DB.ExecuteDataset("SELECT CredId FROM tsysAWSScanningRegionCredential WHERE CredId = @credId AND ScanningRegionId = @scanningregionId",
                new IDbDataParameter[]{                                         
                    DB.NewDBParameter("@scanningregionId", scanningregionId),
                    DB.NewDBParameter("@credId", credId)

                }).Rows.Count == 0)
            {
                // Priority is stored exactly as given; other credentials on the region are not
                // renumbered to make room.
                DB.ExecuteNonQuery(@"INSERT tsysAWSScanningRegionCredential (ScanningRegionId, CredId, Priority) VALUES (@scanningregionId, @credId, @priority)",
                    new IDbDataParameter[]{                                         
                    DB.NewDBParameter("@scanningregionId", scanningregionId),
                    DB.NewDBParameter("@credId", credId),
                    DB.NewDBParameter("@priority", priority)
                    });
            }
        }

        /// <summary>
        /// Deletes an AWS Credential from the AWS Scanning Region
        /// </summary>
        /// <param name="scanningregionId">The scanning region object id</param>
        /// <param name="credId">The credential object id</param>
        public static void DeleteCredential(int scanningregionId, int credId)
        {
            // Removes only the link for this region and credential; the priorities of the
            // remaining credentials stay as they were, so gaps can appear.
            DB.ExecuteNonQuery(@"DELETE FROM tsysAWSScanningRegionCredential WHERE ScanningRegionId = @scanningregionId AND CredId = @credId",
                new IDbDataParameter[]{                                         
                    DB.NewDBParameter("@scanningregionId", scanningregionId),
                    DB.NewDBParameter("@credId", credId)
                });
        }

        /// <summary>
        /// Sets an AWS Credential priority in an AWS Scanning Region
        /// </summary>
        /// <param name="scanningregionId">The scanning region object id</param>
        /// <param name="credId">The credential object id</param>
        /// <param name="priority">The new credential priority</param>
        public static void SetCredentialPriority(int scanningregionId, int credId, int priority)
        {
            // Changes one credential's priority in isolation, so two credentials on the same
            // region can end up with the same value unless the caller adjusts both.
            DB.ExecuteDataset("UPDATE tsysAWSScanningRegionCredential SET Priority= @priority WHERE ScanningRegionId = @scanningregionId AND CredID = @credId",
                new IDbDataParameter[]{                                         
                    DB.NewDBParameter("@priority", priority),
                    DB.NewDBParameter("@scanningregionId", scanningregionId),
                    DB.NewDBParameter("@credId", credId)
                });
        }

        /// <summary>
        /// Enables or disables the agent server scanning target thread.
        /// </summary>
        /// <param name="servername">The servername of the agent server</param>
        /// <param name="enabled">enable or disable?</param>
        public static void EnableDisableAwsScanningTarget(string servername, bool enabled)
        {
            // Hands the change to the scanning target repository, which owns this setting; nothing
            // in this class reads or caches it.
            new LS.DAL.ScanningTargetRepository().EnableDisableAwsScanningTarget(servername, enabled);
        }

        #endregion
    }
}
