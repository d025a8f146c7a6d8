/*
 * Reads and writes the DalteLor tables: groups, the assets assigned to them, the ordered server
 * URLs each group uses, and a shared relay configuration. Each method hands its SQL to the static
 * DB helper, with values passed as DB parameters, either directly or through another method of
 * this class. Results come back as a DataTable or as model lists mapped with DataTableToList. The
 * class keeps no state besides the page size, so calls share only the database. Listings and
 * counts skip assets and groups whose Status is 2, while several other reads and updates take
 * every row regardless of status. AddDalteLorGroup reads the relay configuration to give a new
 * group its first URL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Extensions;
using ag.O;
using LS.Models;

namespace LS.DAL
{
    public class DalteLorRepository
    {
        /// <summary>
        /// Page size for GetAssetsByGroupId. It is used only to work out row bounds, so changing it
        /// changes which rows each page number covers.
        /// </summary>
        private const int DalteLorAssetsPerPage = 100;

        /// <summary>
        /// Returns one page of a group's assets that are not in status 2, sorted by one of five
        /// fixed columns. sort and page are clamped before use, and order is narrowed to ASC or
        /// DESC. As a result, only fixed strings are joined into the SQL text.
        /// </summary>
        public DataTable GetAssetsByGroupId(Guid groupId, int sort = 1, string order = "ASC",  int page = 1)
        {
            // A sort outside 1..5 falls back to 1, the Status column. Without this clamp,
            // sortColumn[sort - 1] would throw for values such as 0 or 6.
            if (sort < 1 || sort > 5)
            {
                sort = 1;
            }
            if (page < 1)
            {
                page = 1;
            }
            // Any value other than a case-insensitive "DESC" becomes "ASC". For example, "desc"
            // gives "DESC", while "down" or null gives "ASC".
            order = string.Equals(order, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            // Indexed by sort - 1. Entry 2 repeats the AssetName expression from the SELECT, so
            // name sorting follows the shown name: it falls back to ComputerUnique when no
            // tblAssets row matches.
            string[] sortColumn = new[]
                                      {
                                          "tblDalteLorAsset.Status", 
                                          "CASE WHEN tblAssets.AssetName IS NULL THEN tblDalteLorAsset.ComputerUnique ELSE tblAssets.AssetName END",
                                          "tblAssets.IPAddress",
                                          "tblAssets.LastDalteLor",
                                          "tblAssets.AssetType"
                                      };

            // The row bounds passed after the SQL are (page - 1) * 100 and page * 100. For
            // example, page 3 gives 200 and 300. With 250 matching rows, that page holds the last
            // 50.
            return DB.ExecuteDataset(string.Concat(new object[]
                                                       {
                                                           "SELECT tblDalteLorAsset.DalteLorAssetID, tblDalteLorAsset.AssetID, tblAssets.IPAddress, tblDalteLorAsset.Status, tblAssets.AssetType, tblDalteLorAsset.LastChanged, tblAssets.LastDalteLor, \n                                                    CASE WHEN tblAssets.AssetName IS NULL THEN tblDalteLorAsset.ComputerUnique ELSE tblAssets.AssetName END AS AssetName\n                                                    FROM tblDalteLorAsset\n                                                    LEFT JOIN tblAssets on tblAssets.AssetID = tblDalteLorAsset.AssetID\n                                                    LEFT OUTER JOIN tblOperatingsystem ON tblDalteLorAsset.AssetID = tblOperatingsystem.AssetID \n                                                    WHERE [DalteLorGroupID] = @groupid AND tblDalteLorAsset.Status <> @deletedState ORDER BY ", sortColumn[sort - 1], " ", order
                                                       }), (page - 1) * DalteLorAssetsPerPage, page * DalteLorAssetsPerPage, new[]
                                                                                            {
                                                                                                DB.NewDBParameter("@groupid", groupId),
                                                                                                DB.NewDBParameter("@deletedState", 2)
                                                                                            });
        }

        /// <summary>
        /// Uses the same group and status filter as GetAssetsByGroupId, so the count matches the
        /// rows that paging walks through. The scalar is converted with ToString and int.Parse
        /// rather than a cast.
        /// </summary>
        public int GetTotalDalteLorAssetsByGroupId(Guid groupId)
        {
            return
                int.Parse(DB.ExecuteScalar(
                    "SELECT COUNT(DalteLorAssetID) FROM tblDalteLorAsset WHERE [DalteLorGroupID] = @groupid AND tblDalteLorAsset.Status <> @deletedState",
                    new[]
                        {
                            DB.NewDBParameter("@groupid", groupId),
                            DB.NewDBParameter("@deletedState", 2)
                        }).ToString());
        }

        /// <summary>
        /// No WHERE clause: every row in tblDalteLorRelayConfig is updated. The same applies to the
        /// other relay setters below.
        /// </summary>
        public void EnableRelay(bool enabled)
        {
            DB.ExecuteNonQuery(
                "UPDATE tblDalteLorRelayConfig SET Enabled=@Enabled",
                DB.NewDBParameter("@Enabled", enabled));
        }

        public void ChangeRelayCommunicationServer(string server)
        {
            DB.ExecuteNonQuery(
                "UPDATE tblDalteLorRelayConfig SET ServerName=@ServerName",
                DB.NewDBParameter("@ServerName", server));
        }

        /// <summary>
        /// The enum is passed as-is as the parameter value, unlike ChangeDalteLorAssetState, which
        /// casts to int first.
        /// </summary>
        public void SetGroupStatus(Guid groupId, DalteLorGroupState groupState)
        {
            DB.ExecuteNonQuery(
                "UPDATE tblDalteLorGroup SET Status=@status WHERE DalteLorGroupID = @DalteLorGroupID",
                    DB.NewDBParameter("@DalteLorGroupID", groupId),
                    DB.NewDBParameter("@status", groupState));
        }

        /// <summary>
        /// A null scheduleId is boxed to null and replaced with DBNull.Value, so the group's
        /// ScheduleID is set to NULL.
        /// </summary>
        public void ChangeGroupSchedule(Guid groupId, int? scheduleId)
        {
            DB.ExecuteNonQuery(
                "UPDATE tblDalteLorGroup SET ScheduleID=@ScheduleID WHERE DalteLorGroupID=@DalteLorGroupID",
                DB.NewDBParameter("@ScheduleID", (object)scheduleId ?? DBNull.Value),
                    DB.NewDBParameter("@DalteLorGroupID", groupId));
        }

        /// <summary>
        /// Removes the row outright, unlike the status changes below, which keep the row and only
        /// alter Status.
        /// </summary>
        public void DeleteDalteLorAsset(Guid dalteLorAssetId)
        {
            DB.ExecuteNonQuery(
                    "DELETE tblDalteLorAsset WHERE DalteLorAssetId = @DalteLorAssetId",
                DB.NewDBParameter("@DalteLorAssetId", dalteLorAssetId));
        }

        public void MoveAssetToGroup(Guid dalteLorAssetId, Guid groupId)
        {
            DB.ExecuteNonQuery(
                    "UPDATE tblDalteLorAsset SET DalteLorGroupId = @DalteLorGroupId WHERE DalteLorAssetId=@DalteLorAssetId",
                    DB.NewDBParameter("@DalteLorAssetId", dalteLorAssetId),
                    DB.NewDBParameter("@DalteLorGroupId", groupId));
        }

        public void EnableAsset(Guid dalteLorAssetId, bool enabled)
        {
            // Only the Enabled and Disabled states can be set here. Any other state needs
            // ChangeDalteLorAssetState.
            DalteLorAssetState dalteLorAssetState = enabled ? DalteLorAssetState.Enabled : DalteLorAssetState.Disabled;
            DB.ExecuteNonQuery(
                    "UPDATE tblDalteLorAsset SET Status=@Status WHERE DalteLorAssetId=@DalteLorAssetId",
                    DB.NewDBParameter("@DalteLorAssetId", dalteLorAssetId),
                    DB.NewDBParameter("@Status", dalteLorAssetState));
        }

        /// <summary>
        /// A group URL row is identified by server name plus group, the same key that
        /// ChangeGroupUrlOrder uses.
        /// </summary>
        internal void DeleteGroupUrl(string serverName, Guid groupId)
        {
            DB.ExecuteNonQuery(
                    "DELETE FROM tblDalteLorGroupUrl WHERE ServerName = @ServerName AND DalteLorGroupID = @DalteLorGroupID",
                    DB.NewDBParameter("@ServerName", serverName),
                    DB.NewDBParameter("@DalteLorGroupID", groupId));
        }

        public void UpdateGroupName(Guid groupId, string name)
        {
            DB.ExecuteNonQuery(
                    "UPDATE tblDalteLorGroup SET Name = @Name WHERE DalteLorGroupID=@DalteLorGroupID",
                    DB.NewDBParameter("@Name", name),
                    DB.NewDBParameter("@DalteLorGroupID", groupId));
        }

        public DataTable GetDalteLorGroup(Guid groupId)
        {
            return DB.ExecuteDataset(
                "SELECT * FROM tblDalteLorGroup WHERE DalteLorGroupID = @DalteLorGroupID", DB.NewDBParameter("@DalteLorGroupID", groupId));
        }

        /// <summary>
        /// The statement touches only tblDalteLorGroup. TransferAssetGroup and DeleteGroupUrl act
        /// on the tables that refer to a group.
        /// </summary>
        public void DeleteDalteLorGroup(Guid groupId)
        {
            DB.ExecuteNonQuery(
                    "DELETE FROM tblDalteLorGroup WHERE DalteLorGroupID= @DalteLorGroupID",
                    DB.NewDBParameter("@DalteLorGroupID", groupId));
        }

        /// <summary>
        /// The inner JOIN drops URL rows whose ServerName has no tsysAsServers row. The ORDER BY
        /// makes the Sortorder values set by ChangeGroupUrlOrder decide the list order.
        /// </summary>
        public List<DalteLorGroupUrl> GetGroupUrls(Guid groupId)
        {
            return
                DB.ExecuteDataset(@" SELECT * FROM tblDalteLorGroupUrl 
                                        JOIN tsysAsServers ON tsysAsServers.ServerName = tblDalteLorGroupUrl.ServerName
                                        WHERE tblDalteLorGroupUrl.DalteLorGroupID = @DalteLorGroupID ORDER BY tblDalteLorGroupUrl.Sortorder ",
                                  DB.NewDBParameter("@DalteLorGroupID", groupId))
                                        .DataTableToList<DalteLorGroupUrl>();
        }

        /// <summary>
        /// The asset status filter sits in the LEFT OUTER JOIN condition, not in WHERE. A group
        /// with no remaining assets therefore still appears, with NumberOfAssets 0. Groups with
        /// Status 2 are left out, and the result is ordered by name.
        /// </summary>
        public List<DalteLorGroup> GetDalteLorGroups()
        {
            return DB.ExecuteDataset(
                @"SELECT tblDalteLorGroup.DalteLorGroupID, tblDalteLorGroup.Name, tblDalteLorGroup.[Default], tblDalteLorGroup.Status, COUNT(tblDalteLorAsset.DalteLorAssetID) AS NumberOfAssets 
                                        FROM tblDalteLorGroup
                                        LEFT OUTER JOIN tblDalteLorAsset ON tblDalteLorAsset.DalteLorGroupID = tblDalteLorGroup.DalteLorGroupID  AND tblDalteLorAsset.Status <> @deletedState
                                        WHERE tblDalteLorGroup.Status <> 2
                                        GROUP BY tblDalteLorGroup.DalteLorGroupID, tblDalteLorGroup.Name, tblDalteLorGroup.[Default], tblDalteLorGroup.Status ORDER BY tblDalteLorGroup.Name asc",
                true,
                DB.NewDBParameter("@deletedState", 2))
                .DataTableToList<DalteLorGroup>();
        }

        /// <summary>
        /// Creates the group ID in code so it can serve both inserts and be returned.
        /// </summary>
        public Guid AddDalteLorGroup(DalteLorGroup group)
        {
            Guid guid = Guid.NewGuid();
            // Status is cast to int for the insert.
            DB.ExecuteInsert("INSERT INTO tblDalteLorGroup (DalteLorGroupID, Name, [Default], Status) VALUES (@DalteLorGroupID, @name, @default, @status)",
                DB.NewDBParameter("@DalteLorGroupID", guid),
                DB.NewDBParameter("@name", group.Name),
                DB.NewDBParameter("@default", group.Default),
                DB.NewDBParameter("@status", (int)group.Status));
           
            // The new group's first URL gets SortOrder 1 and the relay config's ServerName. The
            // inserts are separate calls, so the group row is already written when this read and
            // the second insert run.
            DalteLorRelayConfig relayConfig = GetDalteLorRelayConfig();
            Guid groupUrlId = Guid.NewGuid();
            DB.ExecuteInsert("INSERT INTO tblDalteLorGroupUrl (DalteLorGroupUrlID, SortOrder, DalteLorGroupID, ServerName) VALUES (@DalteLorGroupUrlID, @SortOrder, @DalteLorGroupID, @ServerName)",
                   DB.NewDBParameter("@DalteLorGroupUrlID", groupUrlId),
                   DB.NewDBParameter("@SortOrder", 1),
                   DB.NewDBParameter("@DalteLorGroupID", guid),
                   DB.NewDBParameter("@ServerName", relayConfig.ServerName));
            return guid;
        }

        public List<ScanServer> GetDalteLorUrls()
        {
            return DB.ExecuteDataset("SELECT * FROM tblDalteLorUrl").DataTableToList<ScanServer>();
        }

        public DataTable GetDalteLorUrl(Guid dalteLorUrlId)
        {
            return DB.ExecuteDataset("SELECT * FROM tblDalteLorUrl WHERE DalteLorUrlID = @DalteLorUrlID", DB.NewDBParameter("@DalteLorUrlID", dalteLorUrlId));
        }

        /// <summary>
        /// Moves every asset of the old group, whatever its Status, because there is no status
        /// filter.
        /// </summary>
        public void TransferAssetGroup(Guid fromGroupId, Guid toGroupId)
        {
            DB.ExecuteNonQuery(
                "UPDATE tblDalteLorAsset SET DalteLorGroupID = @newgroupid WHERE DalteLorGroupID = @oldgroupid",
                DB.NewDBParameter("@newgroupid", toGroupId),
                DB.NewDBParameter("@oldgroupid", fromGroupId));
        }

        /// <summary>
        /// Unlike GetAssetsByGroupId, this returns all columns for every asset in the group,
        /// including those in status 2, with no paging.
        /// </summary>
        public DataTable GetDalteLorGroupAssets(Guid dalteLorGroupId)
        {
            return DB.ExecuteDataset(
                @"SELECT * FROM tblDalteLorAsset 
                                    WHERE DalteLorGroupID = @DalteLorGroupID",
                DB.NewDBParameter("@DalteLorGroupID", dalteLorGroupId));
        }

        /// <summary>
        /// The caller supplies the DalteLorGroupID, ServerName and Sortorder. The generated row ID
        /// is not returned.
        /// </summary>
        public void AddDalteLorGroupUrl(DalteLorGroupUrl groupUrl)
        {
            Guid groupUrlId = Guid.NewGuid();
            DB.ExecuteInsert(
                @"INSERT tblDalteLorGroupUrl (DalteLorGroupUrlID, DalteLorGroupID, ServerName, Sortorder) VALUES (@DalteLorgroupurlid, @groupid, @ServerName, @sortorder)",
                  DB.NewDBParameter("@DalteLorgroupurlid", groupUrlId),
                  DB.NewDBParameter("@groupid", groupUrl.DalteLorGroupID),
                  DB.NewDBParameter("@ServerName", groupUrl.ServerName),
                  DB.NewDBParameter("@sortorder", groupUrl.Sortorder)
                  );
        }

        /// <summary>
        /// Sets the position that GetGroupUrls sorts by. Nothing here shifts the other URLs of the
        /// group, so two rows can end up with the same SortOrder.
        /// </summary>
        public void ChangeGroupUrlOrder(Guid groupId, string serverName, int sorting)
        {
            DB.ExecuteNonQuery(
                @"UPDATE tblDalteLorGroupUrl  SET SortOrder = @SortOrder WHERE ServerName = @ServerName AND DalteLorGroupID=@DalteLorGroupID",
                DB.NewDBParameter("@SortOrder", sorting), 
                DB.NewDBParameter("@ServerName", serverName), 
                DB.NewDBParameter("@DalteLorGroupID", groupId));
        }

        /// <summary>
        /// Writes any DalteLorAssetState, cast to int. EnableAsset and DisableDalteLorAsset cover
        /// the Enabled and Disabled cases.
        /// </summary>
        public void ChangeDalteLorAssetState(Guid dalteLorAssetId, DalteLorAssetState state)
        {
            DB.ExecuteNonQuery(
                           @"UPDATE tblDalteLorAsset SET Status = @Status WHERE DalteLorAssetID = @DalteLorAssetID",
                            DB.NewDBParameter("@Status", (int)state),
                            DB.NewDBParameter("@DalteLorAssetID", dalteLorAssetId));
        }

        public void DisableDalteLorAsset(Guid dalteLorAssetId)
        {
            ChangeDalteLorAssetState(dalteLorAssetId, DalteLorAssetState.Disabled);
        }

        /// <summary>
        /// Sets AssetId to NULL but keeps the row. After this, GetAssetsByGroupId finds no
        /// tblAssets match and shows ComputerUnique as the name.
        /// </summary>
        public void RemoveAssetReference(Guid dalteLorAssetId)
        {
            DB.ExecuteNonQuery(
                           @"UPDATE tblDalteLorAsset SET AssetId = @AssetId WHERE DalteLorAssetID = @DalteLorAssetID",
                            DB.NewDBParameter("@AssetId", DBNull.Value),
                            DB.NewDBParameter("@DalteLorAssetID", dalteLorAssetId));
        }

        /// <summary>
        /// Lists servers not yet assigned to the group, for example as candidates for
        /// AddDalteLorGroupUrl.
        /// </summary>
        public List<ScanServer> GetAllUrlsNotInGroup(Guid groupId)
        {
            return DB.ExecuteDataset(
                        @"SELECT * FROM tsysAsServers 
                                        WHERE ServerName not in (
	                                        SELECT ServerName FROM tblDalteLorGroupUrl WHERE DalteLorGroupID = @DalteLorGroupID
                                        )
                                        ORDER BY ServerName",
                        DB.NewDBParameter("@DalteLorGroupID", groupId)).DataTableToList<ScanServer>();
        }

        public DataTable GetSchedules()
        {
            return DB.ExecuteDataset("SELECT * FROM tsysSchedule");
        }

        public void EnableRelayVerification(bool enabled)
        {
            DB.ExecuteNonQuery(
                "UPDATE tblDalteLorRelayConfig SET RequestValidation=@RequestValidation",
                DB.NewDBParameter("@RequestValidation", enabled));
        }

        public void SetRelayErrorMessage(string message)
        {
            DB.ExecuteNonQuery("UPDATE tblDalteLorRelayConfig SET RelayErrorMessage=@RelayErrorMessage",
                DB.NewDBParameter("@RelayErrorMessage", message));
        }

        /// <summary>
        /// Reads every relay config row and keeps the first one from ListFirstOrDefault. The
        /// setters write all rows, so the values they set appear in whichever row comes first.
        /// </summary>
        public DalteLorRelayConfig GetDalteLorRelayConfig()
        {
            var item = DB.ExecuteDataset("SELECT * FROM tblDalteLorRelayConfig").DataTableToList<DalteLorRelayConfig>();
            return item.ListFirstOrDefault();
        }

        public void SetRequestOverride(bool requestingOverride)
        {
            DB.ExecuteNonQuery("UPDATE tblDalteLorRelayConfig SET RequestOverride=@RequestOverride",
                DB.NewDBParameter("@RequestOverride", requestingOverride));
        }

        public void SetOverrideAvailable(bool isOverrideAvailable)
        {
            DB.ExecuteNonQuery("UPDATE tblDalteLorRelayConfig SET OverrideAvailable=@OverrideAvailable",
                DB.NewDBParameter("@OverrideAvailable", isOverrideAvailable));
        }

        public void SetRequestDisable(bool requestDisable)
        {
            DB.ExecuteNonQuery("UPDATE tblDalteLorRelayConfig SET RequestDisable=@RequestDisable",
                DB.NewDBParameter("@RequestDisable", requestDisable));
        }

        /// <summary>
        /// GETDATE() stamps the database server's clock, not the application's.
        /// </summary>
        public void SetGroupChanged(Guid groupId)
        {
            DB.ExecuteNonQuery("UPDATE tblDalteLorGroup SET LastChanged = GETDATE() WHERE DalteLorGroupID=@DalteLorGroupID",
                DB.NewDBParameter("@DalteLorGroupID", groupId));
        }

        /// <summary>
        /// Sets the LastChanged value that GetAssetsByGroupId returns. The time comes from the
        /// database server, as in SetGroupChanged.
        /// </summary>
        public void SetAssetChanged(Guid dalteLorAssetId)
        {
            DB.ExecuteNonQuery("UPDATE tblDalteLorAsset SET LastChanged = GETDATE() WHERE DalteLorAssetId=@DalteLorAssetId",
                DB.NewDBParameter("@DalteLorAssetId", dalteLorAssetId));
        }

        public Guid GetDalteLorId(int assetId)
        {
            // The scalar, including a NULL or missing result, is handed to FixDbNull for
            // conversion to Guid.
            return DB.ExecuteScalar("SELECT DalteLorAssetID FROM tblDalteLorAsset WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId)).FixDbNull<Guid>();
        }
    }
}
