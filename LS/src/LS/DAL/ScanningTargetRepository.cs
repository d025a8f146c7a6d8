using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using LS.Enums;
using LS.Models;
using LS.Models.Intune;
using LS.Models.Azure;

namespace LS.DAL
{
    /// <summary>
    /// Data access for scan schedules, the scan queue, and the Azure, Intune, AWS and Office 365
    /// scanning targets. Every statement passes its values as DB parameters, except the asset id
    /// list in GetIntuneContainerIdsFromAssetIds.
    /// </summary>
    public class ScanningTargetRepository
    {
        /// <summary>
        /// Inserts a new schedule for a scanning target into the database
        /// </summary>
        /// <param name="schedule">ScanSchedule to insert into the database</param>
        /// <returns>New ScheduleId</returns>
        private int InsertScanSchedule(ScanSchedule schedule)
        {
            // Filled by ExecuteInsert with the id of the new tsysScanSchedule row, which callers
            // store as the target's ScheduleId.
            int scheduleId;
            // The seven Day flags and seven Day times are stored as separate columns, so
            // Day1..Day7 map one to one onto the columns with no translation.
            DB.ExecuteInsert(@"INSERT tsysScanSchedule (Day1, Day2, Day3, Day4, Day5, Day6, Day7, 
                            Day1time, Day2time, Day3time, Day4time, Day5time, Day6time, Day7time, Recurring, Minutes, Waittime) 
                            VALUES (@day1, @day2, @day3, @day4, @day5, @day6, @day7,
                            @day1time, @day2time, @day3time, @day4time, @day5time, @day6time, @day7time, @recurring, @minutes, @waittime)",
                            out scheduleId,
                            DB.NewDBParameter("@day1", schedule.Day1),
                            DB.NewDBParameter("@day2", schedule.Day2),
                            DB.NewDBParameter("@day3", schedule.Day3),
                            DB.NewDBParameter("@day4", schedule.Day4),
                            DB.NewDBParameter("@day5", schedule.Day5),
                            DB.NewDBParameter("@day6", schedule.Day6),
                            DB.NewDBParameter("@day7", schedule.Day7),
                            DB.NewDBParameter("@day1time", schedule.Day1Time),
                            DB.NewDBParameter("@day2time", schedule.Day2Time),
                            DB.NewDBParameter("@day3time", schedule.Day3Time),
                            DB.NewDBParameter("@day4time", schedule.Day4Time),
                            DB.NewDBParameter("@day5time", schedule.Day5Time),
                            DB.NewDBParameter("@day6time", schedule.Day6Time),
                            DB.NewDBParameter("@day7time", schedule.Day7Time),
                            DB.NewDBParameter("@recurring", schedule.Recurring),
                            DB.NewDBParameter("@minutes", schedule.Minutes),
                            DB.NewDBParameter("@waittime", schedule.Waittime)
                            );
            return scheduleId;
        }

        /// <summary>
        /// Updates a scanning schedule
        /// </summary>
        /// <param name="schedule">ScanSchedule with updated values</param>
        /// <param name="scheduleId">ScheduleId of the schedule to update</param>
        public void UpdateScanSchedule(ScanSchedule schedule, int scheduleId)
        {
            // Every schedule column is overwritten from the passed object, so a partly filled
            // ScanSchedule resets the columns it leaves unset instead of keeping their stored
            // values.
            DB.ExecuteNonQuery(@"UPDATE tsysScanSchedule SET Day1 = @day1, Day2 = @day2, Day3 = @day3, Day4 = @day4, Day5 = @day5, Day6 = @day6, Day7 = @day7,
                                    Day1time = @day1time, Day2time = @day2time, Day3time = @day3time, Day4time = @day4time, Day5time = @day5time, Day6time = @day6time, Day7time = @day7time, 
                                    Recurring = @recurring, Minutes = @minutes, Waittime = @waittime WHERE ScheduleId = @ScheduleId",
                                    DB.NewDBParameter("@ScheduleId", scheduleId),
                                    DB.NewDBParameter("@day1", schedule.Day1),
                                    DB.NewDBParameter("@day2", schedule.Day2),
                                    DB.NewDBParameter("@day3", schedule.Day3),
                                    DB.NewDBParameter("@day4", schedule.Day4),
                                    DB.NewDBParameter("@day5", schedule.Day5),
                                    DB.NewDBParameter("@day6", schedule.Day6),
                                    DB.NewDBParameter("@day7", schedule.Day7),
                                    DB.NewDBParameter("@day1time", schedule.Day1Time),
                                    DB.NewDBParameter("@day2time", schedule.Day2Time),
                                    DB.NewDBParameter("@day3time", schedule.Day3Time),
                                    DB.NewDBParameter("@day4time", schedule.Day4Time),
                                    DB.NewDBParameter("@day5time", schedule.Day5Time),
                                    DB.NewDBParameter("@day6time", schedule.Day6Time),
                                    DB.NewDBParameter("@day7time", schedule.Day7Time),
                                    DB.NewDBParameter("@recurring", schedule.Recurring),
                                    DB.NewDBParameter("@minutes", schedule.Minutes),
                                    DB.NewDBParameter("@waittime", schedule.Waittime)
                                    );
        }

        /// <summary>
        /// Adds a scan to the scan queue
        /// </summary>
        /// <param name="assetId">AssetId or ContainerId to add</param>
        /// <param name="type">ScanTargetType</param>
        /// <param name="scanserver">Name of the server that is supposed to do the scan</param>
        public void AddToScanQueue(int assetId, int type, string scanserver)
        {
            // Queues by numeric asset or container id, while AddToScanQueueViaScanTarget queues by
            // a string target into the same Scantarget column.
            DB.ExecuteNonQuery("INSERT INTO tsysscanqueue (Scantarget, Type, Servername) VALUES (@Scantarget,@Type,@Servername)",
                               DB.NewDBParameter("@Scantarget", assetId),
                               DB.NewDBParameter("@Type", type),
                               DB.NewDBParameter("@Servername", scanserver));
        }

        /// <summary>
        /// Add a new item to the scan queue, via the scan target. Needed if a scan is updated, and it's no longer enabled. 
        /// </summary>
        /// <param name="scanTarget">Scan target (this can be a domain, ip, credential, or are name)</param>
        /// <param name="type">Type of scan target it is (as a number) - see DomainTypeEnumDescription  enum</param>
        /// <param name="servername">Name of scan server that is performing the scan</param>
        public int AddToScanQueueViaScanTarget(string scanTarget, int type, string servername)
        {
            // Receives the id of the queue row just inserted, which is returned so the caller can
            // follow that entry.
            int scanqueueId;

            // Nothing checks whether the same target is already queued, so calling twice adds two
            // queue rows.
            DB.ExecuteInsert("INSERT INTO tsysscanqueue (servername, type,scantarget) VALUES(@servername, @thetype,@scantarget)", out scanqueueId,
                               DB.NewDBParameter("@servername", servername),
                               DB.NewDBParameter("@thetype", type),
                               DB.NewDBParameter("@scantarget", scanTarget));

            return scanqueueId;
        }

        /// <summary>
        /// Get all defined azure scanning targets.
        /// </summary>
        /// <param name="servername">Optional. Get scanning targets defined for specified servername</param>
        public List<AzureScanningTarget> GetAllAzureScanningTargetsByServerName(string servername = "")
        {
            // An empty or null servername drops the WHERE clause and returns the targets of every
            // server. The @servername parameter is passed either way, even when the SQL does not
            // use it.
            return Utils.DataTableToList<AzureScanningTarget>(DB.ExecuteDataset(@"SELECT * FROM tsysAzureScanningTarget " +
                      (String.IsNullOrEmpty(servername) ? "" : "WHERE Servername = @servername"), DB.NewDBParameter("@servername", servername)));
        }


        /// <summary>
        /// Enables or disables a scan target
        /// </summary>
        /// <param name="scanningTargetId">Id of the row to enable or disable</param>
        public void EnableDisableAzureScanningTarget(int scanningTargetId, bool enabled)
        {
            // Affects only the single row whose ScanningTargetId matches. Use the servername
            // overload to switch every target of one server.
            DB.ExecuteNonQuery("UPDATE tsysAzureScanningTarget SET Enabled = @enabled WHERE ScanningTargetId = @scanningTargetId",
                                           DB.NewDBParameter("@scanningTargetId", scanningTargetId),
                                           DB.NewDBParameter("@enabled", enabled)
                                           );
        }



        /// <summary>
        /// EnableDisable the Azure scan target
        /// </summary>
        /// <param name="servername">Server name of the scan target</param>
        /// <param name="enabled">1 for enabled, 0 for disabled</param>
        public void EnableDisableAzureScanningTarget(string servername, bool enabled)
        {

            // Switches every Azure target assigned to the given server at once.
            DB.ExecuteNonQuery("UPDATE tsysAzureScanningTarget SET Enabled=@Enabled WHERE servername=@servername",
                               DB.NewDBParameter("@Enabled", enabled),
                               DB.NewDBParameter("@servername", servername));
        }

        /// <summary>
        /// Scan a scan target immediately
        /// </summary>
        /// <param name="scanningTargetId">Id of the target to scan</param>
        public void EnableScanNowOnAzureScanningTarget(int scanningTargetId)
        {
            // Only raises the ScanNow flag. Nothing here resets it to 0 or starts a scan.
            DB.ExecuteNonQuery("UPDATE tsysAzureScanningTarget SET ScanNow = 1 WHERE ScanningTargetId = @scanningTargetId",
                                           DB.NewDBParameter("@scanningTargetId", scanningTargetId)
                                           );
        }

        /// <summary>
        /// Scan all scan targets immediately
        /// </summary>
        /// <param name="servername">Name of the server to perform the scan</param>
        public void EnableScanNowOnAllAzureScanningTargets(string servername)
        {
            // Raises ScanNow on every Azure target of the given server.
            DB.ExecuteNonQuery("UPDATE tsysAzureScanningTarget SET ScanNow = 1 WHERE Servername = @Servername",
                DB.NewDBParameter("@Servername", servername)
                );
        }

        /// <summary>
        /// Delete a defined credentials from the scanning target
        /// </summary>
        /// <param name="scanningTargetId">Id of the Azure scanning target</param>
        /// <param name="credId">Id of the credential</param>
        public void DeleteAzureScanningTargetCredential(int scanningTargetId, int credId)
        {
            // Removes only the mapping between target and credential. The credential row in
            // tsysCredentials stays.
            DB.ExecuteNonQuery("DELETE FROM tsysAzureScanningTargetCredential WHERE ScanningTargetId = @ScanningTargetId AND CredId = @credId",
                                           DB.NewDBParameter("@ScanningTargetId", scanningTargetId),
                                           DB.NewDBParameter("@credId", credId)
                                           );
        }

        /// <summary>
        /// Delete all defined credentials from the scanning target
        /// </summary>
        /// <param name="scanningTargetId">Id of the Azure scanning target</param>
        public void DeleteAzureScanningTargetCredential(int scanningTargetId)
        {
            // Removes every credential mapping of the target in one statement.
            DB.ExecuteNonQuery("DELETE FROM tsysAzureScanningTargetCredential WHERE ScanningTargetId = @ScanningTargetId",
                DB.NewDBParameter("@ScanningTargetId", scanningTargetId)
                );
        }

        /// <summary>
        /// Set the priority for a mapped credential
        /// </summary>
        /// <param name="scanningTargetId">Id of the scanning target</param>
        /// <param name="credId">Cred Id to change priority</param>
        /// <param name="priority">Priority order for the credential to be used in Azure scanning (0 most importance)</param>
        public void SetPriorityOnAzureScanningTargetCredential(int scanningTargetId, int credId, int priority)
        {
            // An UPDATE run through ExecuteDataset. The returned table is discarded, and if no
            // mapping exists no row changes and no error is raised.
            DB.ExecuteDataset("UPDATE tsysAzureScanningTargetCredential SET Priority= @priority WHERE ScanningTargetId = @scanningTargetId AND CredID = @credId",
                   DB.NewDBParameter("@priority", priority),
                   DB.NewDBParameter("@scanningTargetId", scanningTargetId),
                   DB.NewDBParameter("@credId", credId));
        }

        /// <summary>
        /// Add a credential to an azure scanning target, if it is not assigned yet.
        /// </summary>
        /// <param name="scanningTargetId">Azure scanning target Id</param>
        /// <param name="credId">Credential Id</param>
        /// <param name="priority">Priority order (0 most important)</param>
        public void AddAzureCredentialToScanningTarget(int scanningTargetId, int credId, int priority)
        {
            // Checks for an existing mapping first, so a repeated call leaves the first priority
            // in place instead of adding a duplicate. The check and the insert are separate
            // statements and do not run in one transaction.
            if (!(DB.ExecuteDataset("SELECT CredId FROM tsysAzureScanningTargetCredential WHERE CredId = @credId AND ScanningTargetId = @scanningTargetId",
                            DB.NewDBParameter("@scanningTargetId", scanningTargetId),
                            DB.NewDBParameter("@credId", credId)).Rows.Count > 0)
                )
            {
                // Runs only when the target has no mapping to this credential yet.
                DB.ExecuteNonQuery(@"INSERT tsysAzureScanningTargetCredential (ScanningTargetId, CredId, Priority) VALUES (@scanningTargetId, @credId, @priority)",

                            DB.NewDBParameter("@scanningTargetId", scanningTargetId),
                            DB.NewDBParameter("@credId", credId),
                            DB.NewDBParameter("@priority", priority)
                               );
            }
        }

        /// <summary>
        /// Create a new Azure scanning target
        /// </summary>
        /// <param name="scanningTarget">scanningTarget object to insert into the database</param>
        /// <returns>New ScanningTargetId</returns>
        public int AddAzureScanningTarget(AzureScanningTarget scanningTarget)
        {
            // The schedule row is inserted first because the target row needs its id. If the
            // target insert then fails, the schedule row remains without an owner.
            int scheduleId = InsertScanSchedule(scanningTarget.Schedule);
            // Filled with the id of the new tsysAzureScanningTarget row, which the filters need as
            // their foreign key.
            int targetId;
            // ScanNow is not set here, so the new row takes the table's default.
            DB.ExecuteInsert(@"INSERT tsysAzureScanningTarget (Servername, Enabled, Description, ScheduleId, Name) 
                            VALUES (@servername, @enabled, @description, @ScheduleId, @Name)",
                             out targetId,
                             DB.NewDBParameter("@servername", scanningTarget.Servername),
                             DB.NewDBParameter("@enabled", scanningTarget.Enabled),
                             DB.NewDBParameter("@description", scanningTarget.Description),
                             DB.NewDBParameter("@ScheduleId", scheduleId),
                             DB.NewDBParameter("@Name", scanningTarget.Name)
                                                  );

            // Filters can only be written after the target exists, because each filter row carries
            // the new targetId.
            InsertAzureFiltersIntoTheDatabase(scanningTarget, targetId);

            // Returns the target id, not the schedule id.
            return targetId;
        }

        /// <summary>
        /// Returns null when no target has this id or its ScheduleId is NULL, because FixDbNull
        /// maps a database null to null.
        /// </summary>
        public int? GetScheduleIdFromAzureScanningTarget(int targetId)
        {
            // ExecuteScalar reads the first column of the first row, and the row is selected by
            // ScanningTargetId.
            return Utils.FixDbNull<int?>(DB.ExecuteScalar(@"SELECT ScheduleId FROM tsysAzureScanningTarget WHERE ScanningTargetId = @ScanningTargetId", DB.NewDBParameter("@ScanningTargetId", targetId)));
        }

        /// <summary>
        /// Update an Azure scanning target
        /// </summary>
        /// <param name="scanningTarget">scanningTarget object with the updated values</param>
        public void UpdateAzureScanningTarget(AzureScanningTarget scanningTarget)
        {
            // Changes only Enabled, Description and Name. Servername, the schedule, the filters
            // and the credentials must be updated through their own methods.
            DB.ExecuteNonQuery(@"UPDATE tsysAzureScanningTarget SET Enabled = @Enabled, Description = @Description, Name = @Name WHERE ScanningTargetId = @ScanningTargetId",
                             DB.NewDBParameter("@ScanningTargetId", scanningTarget.ScanningTargetId),
                             DB.NewDBParameter("@Enabled", scanningTarget.Enabled),
                             DB.NewDBParameter("@Description", scanningTarget.Description),
                             DB.NewDBParameter("@Name", scanningTarget.Name)
                                                  );

        }

        /// <summary>
        /// Deletes filters linked to a azure scanning target
        /// </summary>
        /// <param name="targetId">The id of the Azure scanning target</param>
        public void DeleteAzureScanningFilters(int targetId)
        {
            // Used before filters are written again, because InsertAzureFiltersIntoTheDatabase
            // only appends and would otherwise duplicate them.
            DB.ExecuteNonQuery("DELETE FROM tsysAzureFilter WHERE ScanningTargetId = @ScanningTargetId", DB.NewDBParameter("@ScanningTargetId", targetId));
        }

        /// <summary>
        /// Delete an Azure scanning target
        /// </summary>
        /// <param name="scanningTargetId">ScanningTargetId of the Azure target to delete</param>
        public void DeleteAzureScanningTarget(int scanningTargetId)
        {
            // Deletes only the linked schedule row, found through the target's ScheduleId. Whether
            // the target, filter and credential rows also go depends on the database's foreign key
            // rules.
            DB.ExecuteNonQuery("DELETE FROM tsysScanSchedule WHERE ScheduleId IN (SELECT ScheduleId FROM tsysAzureScanningTarget WHERE ScanningTargetId = @ScanningTargetId)",
                DB.NewDBParameter("@ScanningTargetId", scanningTargetId)
                );
        }

        /// <summary>
        /// Get defined Azure filters
        /// </summary>
        /// <param name="filterType">Optional, get specific filter type</param>
        public DataTable GetAzureScanningTargetFilters(int targetId, AzureFilterType filterType = 0)
        {
            // A filterType of 0 means all filter types and drops the FilterType condition. The
            // parameter is passed even when unused.
            return DB.ExecuteDataset("SELECT * FROM tsysAzureFilter WHERE ScanningTargetId = @ScanningTargetId " +
                                                (filterType == 0 ? "" : "AND FilterType = @FilterType"),
                                                DB.NewDBParameter("@ScanningTargetId", targetId),
                                                DB.NewDBParameter("@FilterType", (int)filterType)
                                                );

        }

        /// <summary>
        /// Returns one row that holds the target and schedule columns together.
        /// </summary>
        public DataRow GetAzureScanningTargetWithSchedule(int targetId, string servername)
        {
            // The INNER JOIN drops a target whose schedule row is missing. The servername check
            // also means a target of another server returns null.
            DataTable dt = DB.ExecuteDataset(@"SELECT tsysAzureScanningTarget.*, tsysScanSchedule.* FROM tsysAzureScanningTarget
                                            INNER JOIN tsysScanSchedule ON tsysAzureScanningTarget.ScheduleId = tsysScanSchedule.ScheduleId
                                            WHERE Servername = @Servername AND tsysAzureScanningTarget.ScanningTargetId = @ScanningTargetId",
                                            DB.NewDBParameter("@Servername", servername),
                                            DB.NewDBParameter("@ScanningTargetId", targetId)
                                            );

            // Null when nothing matches. Otherwise only the first row is used.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
        /// <summary>
        /// Get credentials that are Azure and NOT globally defined
        /// </summary>
        public DataTable GetUnmappedNonGlobalAzureScanningCredentials(int targetId)
        {
            // Credtype 11 selects the Azure credential kind in tsysCredentials. GlobalKey = 0
            // keeps only credentials that are not global. Credentials already mapped to this
            // target are left out, so the result can be offered for mapping.
            return DB.ExecuteDataset(@"SELECT Username, CredID, Credname, Credtype FROM tsysCredentials WHERE Credtype = 11 AND GlobalKey = 0 AND 
                                                    CredID NOT IN (SELECT CredId FROM tsysAzureScanningTargetCredential WHERE ScanningTargetId = @ScanningTargetId)",
                                                    DB.NewDBParameter("@ScanningTargetId", targetId)
                                                    );
        }

        /// <summary>
        /// Get the schedule for an Azure scanning target
        /// </summary>
        /// <param name="targetId">Id of the Azure scan target</param>
        /// <returns>Datatable with the schedule</returns>
        public DataRow GetScheduleForAzureScanningTarget(int targetId)
        {
            // Returns only the schedule columns. A target with no schedule row yields null.
            DataTable dt = DB.ExecuteDataset(@"SELECT tsysScanSchedule.* from tsysScanSchedule
                                                INNER JOIN tsysAzureScanningTarget ON tsysScanSchedule.ScheduleId = tsysAzureScanningTarget.ScheduleId
                                                WHERE tsysAzureScanningTarget.ScanningTargetId = @ScanningTargetId",
                                                DB.NewDBParameter("@ScanningTargetId", targetId)
                                                );

            // Returns null when there is no match, not an empty row.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// Writes one tsysAzureFilter row per filter string, so an AzureFilter with three strings
        /// produces three rows that share one FilterType. The method only appends and never clears
        /// existing filters.
        /// </summary>
        public void InsertAzureFiltersIntoTheDatabase(AzureScanningTarget scanningTarget, int targetId)
        {
            // A null Filters collection would throw here. An empty one inserts nothing.
            foreach (AzureFilter azureFilter in scanningTarget.Filters)
            {
                // Filter strings are stored as given, and duplicates become duplicate rows.
                foreach (string filter in azureFilter.Filters)
                {
                    // ExecuteInsert is called without an out id, since the new filter ids are not
                    // needed.
                    DB.ExecuteInsert(@"INSERT tsysAzureFilter (ScanningTargetId, Filter, FilterType) VALUES (@ScanningTargetId, @Filter, @FilterType)",
                                        DB.NewDBParameter("@ScanningTargetId", targetId),
                                        DB.NewDBParameter("@Filter", filter),
                                        DB.NewDBParameter("@FilterType", (int)azureFilter.FilterType)
                                        );
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////////
        /// Intune Scanning Targets
        ////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Get all defined intune scanning targets.
        /// </summary>
        /// <param name="servername">Optional. Get scanning targets defined for specified servername</param>
        public List<IntuneScanningTarget> GetAllIntuneScanningTargetsByServerName(string servername = "")
        {
            // Same rule as the Azure variant: an empty or null servername returns targets of every
            // server.
            return Utils.DataTableToList<IntuneScanningTarget>(DB.ExecuteDataset(@"SELECT * FROM tsysIntuneScanningTarget " +
                      (String.IsNullOrEmpty(servername) ? "" : "WHERE Servername = @Servername"), DB.NewDBParameter("@Servername", servername)));
        }

        /// <summary>
        /// Enables or disables a intune scan target
        /// </summary>
        /// <param name="scanningTargetId">Id of the row to enable or disable</param>
        public void EnableDisableIntuneScanningTarget(int scanningTargetId, bool enabled)
        {
            // Intune targets are keyed by Id, not by ScanningTargetId as the Azure table is.
            DB.ExecuteNonQuery("UPDATE tsysIntuneScanningTarget SET Enabled = @Enabled WHERE Id = @Id",
                               DB.NewDBParameter("@Id", scanningTargetId),
                               DB.NewDBParameter("@Enabled", enabled)
                               );
        }

        /// <summary>
        /// EnableDisable the Intune Scan target
        /// </summary>
        /// <param name="servername">Server name of the scan target</param>
        /// <param name="enabled">1 for enabled, 0 for disabled</param>
        public void EnableDisableIntuneScanningTarget(string servername, bool enabled)
        {
            // Switches every Intune target assigned to the given server.
            DB.ExecuteNonQuery("UPDATE tsysIntuneScanningTarget SET Enabled=@Enabled WHERE Servername=@Servername",
                               DB.NewDBParameter("@Enabled", enabled),
                               DB.NewDBParameter("@Servername", servername));
        }

        /// <summary>
        /// Scan a scan target immediately
        /// </summary>
        /// <param name="scanningTargetId">Id of the target to scan</param>
        public void EnableScanNowOnIntuneScanningTarget(int scanningTargetId)
        {
            // Does the same as SetScanNowForIntuneScanningTarget, which is the static version.
            DB.ExecuteNonQuery("UPDATE tsysIntuneScanningTarget SET ScanNow = 1 WHERE Id = @Id",
                               DB.NewDBParameter("@Id", scanningTargetId)
                               );
        }

        /// <summary>
        /// Scan all scan targets immediately
        /// </summary>
        /// <param name="servername">Name of the server to perform the scan</param>
        public void EnableScanNowOnAllIntuneScanningTargets(string servername)
        {
            // Raises ScanNow on every Intune target of the given server.
            DB.ExecuteNonQuery("UPDATE tsysIntuneScanningTarget SET ScanNow = 1 WHERE Servername = @Servername",
                DB.NewDBParameter("@Servername", servername)
                );
        }

        /// <summary>
        /// Create a new Intune scanning target
        /// </summary>
        /// <param name="scanningTarget">scanningTarget object to insert into the database</param>
        /// <returns>New Intune Id</returns>
        public int AddIntuneScanningTarget(IntuneScanningTarget scanningTarget)
        {
            // Same order as for Azure: the schedule is inserted first so the target row can
            // reference it. Intune targets have no Name column and no filters.
            int scheduleId = InsertScanSchedule(scanningTarget.Schedule);
            // Filled with the new tsysIntuneScanningTarget Id.
            int targetId;
            DB.ExecuteInsert(@"INSERT tsysIntuneScanningTarget (Servername, Enabled, Description, ScheduleId) 
                            VALUES (@Servername, @Enabled, @Description, @ScheduleId)",
                             out targetId,
                             DB.NewDBParameter("@Servername", scanningTarget.Servername),
                             DB.NewDBParameter("@Enabled", scanningTarget.Enabled),
                             DB.NewDBParameter("@Description", scanningTarget.Description),
                             DB.NewDBParameter("@ScheduleId", scheduleId)
                                                      );
            // Returns the target Id, not the schedule id.
            return targetId;
        }

        /// <summary>
        /// Returns null when no target matches or its ScheduleId is NULL.
        /// </summary>
        public int? GetScheduleIdFromIntuneScanningTarget(int targetId)
        {
            // The target is looked up by the Id column.
            return Utils.FixDbNull<int?>(DB.ExecuteScalar(@"SELECT ScheduleId FROM tsysIntuneScanningTarget WHERE Id = @Id", DB.NewDBParameter("@Id", targetId)));
        }

        /// <summary>
        /// Update an Intune scanning target
        /// </summary>
        /// <param name="scanningTarget">scanningTarget object with the updated values</param>
        public void UpdateIntuneScanningTarget(IntuneScanningTarget scanningTarget)
        {
            // Unlike the Azure update, this also changes Servername, which can move the target to
            // another scan server.
            DB.ExecuteNonQuery(@"UPDATE tsysIntuneScanningTarget SET Enabled = @Enabled, Description = @Description, Servername = @Servername WHERE Id = @Id",
                             DB.NewDBParameter("@Id", scanningTarget.Id),
                             DB.NewDBParameter("@Enabled", scanningTarget.Enabled),
                             DB.NewDBParameter("@Description", scanningTarget.Description),
                             DB.NewDBParameter("@Servername", scanningTarget.Servername)
                                                  );
        }

        /// <summary>
        /// Delete an Intune scanning target
        /// </summary>
        /// <param name="scanningTargetId">ScanningTargetId of the Intune target to delete</param>
        public void DeleteIntuneScanningTarget(int scanningTargetId)
        {
            // Deletes the linked schedule row, found through the target's ScheduleId. Whether
            // dependent rows go too depends on the database's foreign key rules.
            DB.ExecuteNonQuery("DELETE FROM tsysScanSchedule WHERE ScheduleId IN (SELECT ScheduleId FROM tsysIntuneScanningTarget WHERE Id = @Id)",
                DB.NewDBParameter("@Id", scanningTargetId)
                );
        }

        /// <summary>
        /// Set the priority for a mapped credential
        /// </summary>
        /// <param name="scanningTargetId">Id of the scanning target</param>
        /// <param name="credId">Cred Id to change priority</param>
        /// <param name="priority">Priority order for the credential to be used in Intune scanning (0 most importance)</param>
        public void SetPriorityOnIntuneScanningTargetCredential(int scanningTargetId, int credId, int priority)
        {
            // An UPDATE run through ExecuteDataset, whose result is discarded. A missing mapping
            // changes nothing and raises no error.
            DB.ExecuteDataset("UPDATE tsysIntuneScanningTargetCredential SET Priority= @Priority WHERE ScanningTargetId = @ScanningTargetId AND CredId = @CredId",
                   DB.NewDBParameter("@Priority", priority),
                   DB.NewDBParameter("@ScanningTargetId", scanningTargetId),
                   DB.NewDBParameter("@CredId", credId));
        }

        /// <summary>
        /// Delete a defined credentials from the scanning target
        /// </summary>
        /// <param name="scanningTargetId">Id of the Intune scanning target</param>
        /// <param name="credId">Id of the credential</param>
        public void DeleteIntuneScanningTargetCredential(int scanningTargetId, int credId)
        {
            // Removes one mapping only. The credential itself stays.
            DB.ExecuteNonQuery("DELETE FROM tsysIntuneScanningTargetCredential WHERE ScanningTargetId = @ScanningTargetId AND CredId = @CredId",
                                           DB.NewDBParameter("@ScanningTargetId", scanningTargetId),
                                           DB.NewDBParameter("@CredId", credId)
                                           );
        }

        /// <summary>
        /// Delete all defined credentials from the Intune scanning target
        /// </summary>
        /// <param name="scanningTargetId">Id of the Intune scanning target</param>
        public void DeleteIntuneScanningTargetCredential(int scanningTargetId)
        {
            // Removes every credential mapping of this Intune target.
            DB.ExecuteNonQuery("DELETE FROM tsysIntuneScanningTargetCredential WHERE ScanningTargetId = @ScanningTargetId",
                DB.NewDBParameter("@ScanningTargetId", scanningTargetId)
                );
        }

        /// <summary>
        /// Add a credential to an intune scanning target, if it is not assigned yet.
        /// </summary>
        /// <param name="scanningTargetId">Intune scanning target Id</param>
        /// <param name="credId">Credential Id</param>
        /// <param name="priority">Priority order (0 most important)</param>
        public void AddIntuneCredentialToScanningTarget(int scanningTargetId, int credId, int priority)
        {
            // Same add-if-missing check as for Azure. An existing mapping keeps its priority.
            if (!(DB.ExecuteDataset("SELECT CredId FROM tsysIntuneScanningTargetCredential WHERE CredId = @CredId AND ScanningTargetId = @ScanningTargetId",
                            DB.NewDBParameter("@ScanningTargetId", scanningTargetId),
                            DB.NewDBParameter("@CredId", credId)).Rows.Count > 0)
                )
            {
                // Runs only when the target has no mapping to this credential yet.
                DB.ExecuteNonQuery(@"INSERT tsysIntuneScanningTargetCredential (ScanningTargetId, CredId, Priority) VALUES (@ScanningTargetId, @CredId, @Priority)",

                            DB.NewDBParameter("@ScanningTargetId", scanningTargetId),
                            DB.NewDBParameter("@CredId", credId),
                            DB.NewDBParameter("@Priority", priority));
            }
        }

        /// <summary>
        /// Returns the target, its schedule and the name of a linked credential in one row.
        /// </summary>
        public DataRow GetIntuneScanningTargetWithSchedule(int targetId, string servername)
        {
            // The INNER JOINs mean that a target without a schedule or without any mapped
            // credential returns no row. With several credentials mapped there are several rows,
            // and only the first one is returned.
            DataTable dt = DB.ExecuteDataset(@"SELECT tsysIntuneScanningTarget.*, tsysScanSchedule.*, tsysCredentials.Credname FROM tsysIntuneScanningTarget
                                            INNER JOIN tsysScanSchedule ON tsysIntuneScanningTarget.ScheduleId = tsysScanSchedule.ScheduleId
                                            INNER JOIN tsysIntuneScanningTargetCredential ON tsysIntuneScanningTargetCredential.ScanningTargetId = tsysIntuneScanningTarget.Id
                                            INNER JOIN tsysCredentials ON tsysCredentials.CredID = tsysIntuneScanningTargetCredential.CredId
                                            WHERE tsysIntuneScanningTarget.Servername = @Servername AND tsysIntuneScanningTarget.Id = @Id",
                                            DB.NewDBParameter("@Servername", servername),
                                            DB.NewDBParameter("@Id", targetId)
                                            );

            // Null when no row matches.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
        /// <summary>
        /// Get the credentials that are Intune and NOT globally defined
        /// </summary>
        public DataTable GetUnmappedNonGlobalScanningCredentials(int targetId)
        {
            // Credtype 13 selects the Intune credential kind. Only non-global credentials that are
            // not yet mapped to this target are returned.
            return DB.ExecuteDataset(@"SELECT Username, CredID, Credname, Credtype FROM tsysCredentials WHERE Credtype = 13 AND GlobalKey = 0 AND 
                                                    CredID NOT IN (SELECT CredId FROM tsysIntuneScanningTargetCredential WHERE ScanningTargetId = @ScanningTargetId)",
                                                    DB.NewDBParameter("@ScanningTargetId", targetId)
                                                    );
        }

        /// <summary>
        /// Get the schedule for an Intune scanning target
        /// </summary>
        /// <param name="targetId">Id of the Intune scan target</param>
        /// <returns>Datatable with the schedule</returns>
        public DataRow GetScheduleForIntuneScanningTarget(int targetId)
        {
            // Returns only the schedule columns of the target.
            DataTable dt = DB.ExecuteDataset(@"SELECT tsysScanSchedule.* from tsysScanSchedule
                                                INNER JOIN tsysIntuneScanningTarget ON tsysScanSchedule.ScheduleId = tsysIntuneScanningTarget.ScheduleId
                                                WHERE tsysIntuneScanningTarget.Id = @Id",
                                                DB.NewDBParameter("@Id", targetId)
                                                );

            // Null when the target or its schedule is missing.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// Get the Intune credential name from linked credential
        /// </summary>
        public string GetIntuneCredentialNameFromLinkedCredential(int scanningTargetId)
        {
            // With several mapped credentials, ExecuteScalar returns the Credname of the first row
            // of the result. A target with no mapping gives null, which becomes an empty string.
            return DB.ExecuteScalar(@"SELECT Credname FROM tsysCredentials
                                                JOIN tsysIntuneScanningTargetCredential ON tsysCredentials.CredID = tsysIntuneScanningTargetCredential.CredId
                                                WHERE tsysIntuneScanningTargetCredential.ScanningTargetId = @ScanningTargetId;",
                                                    DB.NewDBParameter("@ScanningTargetId", scanningTargetId)
                )?.ToString() ?? "";
        }


        /// <summary>
        /// Set Scan now on an Intune Scanning Target
        /// </summary>
        public static void SetScanNowForIntuneScanningTarget(int scanningTargetId)
        {
            // Static, so it can be called without a repository instance. The effect is the same as
            // EnableScanNowOnIntuneScanningTarget.
            DB.ExecuteNonQuery("UPDATE tsysIntuneScanningTarget SET ScanNow = 1 WHERE Id = @scanningTargetId",
                DB.NewDBParameter("@scanningTargetId", scanningTargetId)
                );
        }


        /// <summary>
        /// Give asset ids and get back container ids 
        /// </summary>
        public Dictionary<int, int> GetIntuneContainerIdsFromAssetIds(List<int> assetIds)
        {

            // A null or empty list returns an empty dictionary without querying, which also avoids
            // the invalid SQL "IN()".
            if (assetIds == null || assetIds.Count <= 0) return new Dictionary<int, int>(0);

            // The ids are ints, so the joined list holds only digits, minus signs and commas, e.g.
            // {3, 8} becomes "3,8".
            string assets = string.Join(",", assetIds);
            // The list is built into the SQL text instead of passed as parameters. A very long
            // list produces a very long statement.
            var dt = DB.ExecuteDataset(@"SELECT AssetId, IntuneContainerId FROM tblIntuneDevice WHERE AssetID IN(" + assets + ")");

            // Returns null here, unlike the empty dictionary returned for empty input, so callers
            // must handle both.
            if (dt == null) return null;

            // Keys are asset ids. If an asset had two device rows, ToDictionary would throw on the
            // duplicate key, and a NULL column would make Field<int> throw.
            var res = dt.AsEnumerable().ToDictionary(row => row.Field<int>(0),
                                row => row.Field<int>(1));
            return res;
        }

        /// <summary>
        /// EnableDisable the AWS scanning target
        /// </summary>
        /// <param name="servername">Server name of the scan target</param>
        /// <param name="enabled">1 for enabled, 0 for disabled</param>
        public void EnableDisableAwsScanningTarget(string servername, bool enabled)
        {
            // Switches every AWS scanning region row of the given server at once.
            DB.ExecuteNonQuery("UPDATE tsysAWSScanningRegion SET Enabled = @Enabled WHERE servername = @servername",
                               DB.NewDBParameter("@Enabled", enabled),
                               DB.NewDBParameter("@servername", servername));
        }

        /// <summary>
        /// EnableDisable the O365 scanning target
        /// </summary>
        /// <param name="servername">Server name of the scan target</param>
        /// <param name="enabled">1 for enabled, 0 for disabled</param>
        public void EnableDisableOffice365ScanningTarget(string servername, bool enabled)
        {
            // Switches every Office 365 target of the given server.
            DB.ExecuteNonQuery("UPDATE tsysO365ScanningTarget SET Enabled = @Enabled WHERE servername = @servername",
                               DB.NewDBParameter("@Enabled", enabled),
                               DB.NewDBParameter("@servername", servername));
        }



    }
}
