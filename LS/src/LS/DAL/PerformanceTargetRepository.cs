/*
 * Stores performance-counter targets in TsysPerformanceCounterTarget and their asset links in a
 * separate link table, all through the static DB helper. Writes save the target row first, then
 * call InsertPerformanceCounterTargetAsset once per asset with the target's id. Reads build a
 * target from several queries: the base row, then the asset group and the report found by joins,
 * and, for a single target, its scans and assets. Each SQL statement is its own DB call, so the
 * link rows are written after the target row has been inserted or updated.
 */
using LS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.DAL
{
    public class PerformanceTargetRepository
    {
        public PerformanceTargetRepository()
        {
        }

        /// <summary>
        /// Inserts the target row and takes the id returned by ExecuteInsert. It then writes one
        /// link row per entry in Assets and returns the same object with Id filled in. Assets must
        /// not be null, or the foreach throws after the target row has already been inserted.
        /// </summary>
        public PerformanceTarget AddPerformanceTarget(PerformanceTarget performanceTarget)
        {
            const string sql = @"INSERT INTO TsysPerformanceCounterTarget (Name, Interval, TargetGroupType, ReportQuery, AssetGroupId) 
                            VALUES (@Name, @Interval, @TargetGroupType, @ReportQuery, @AssetGroupId)";

            int id;

            DB.ExecuteInsert(sql, out id,
                DB.NewDBParameter("@Name", performanceTarget.Name),
                DB.NewDBParameter("@Interval", performanceTarget.Interval),
                DB.NewDBParameter("@TargetGroupType", performanceTarget.TargetGroupType),
                DB.NewDBParameter("@ReportQuery", (object)performanceTarget.ReportQuery ?? DBNull.Value),
                DB.NewDBParameter("@AssetGroupId", (object)performanceTarget.AssetGroupId ?? DBNull.Value));

            performanceTarget.Id = id; // query gets assigned id on Insert

            // The link rows must be inserted after Id is assigned; otherwise every link would
            // point at the unassigned default of 0.
            foreach (var a in performanceTarget.Assets)
            {
                InsertPerformanceCounterTargetAsset(performanceTarget.Id, a);
            }

            return performanceTarget;
        }

        /// <summary>
        /// Only the target table is touched here; link and scan rows are left to whatever the
        /// database does on delete.
        /// </summary>
        public void RemovePerformanceTarget(int targetId)
        {
            const string sql = @"DELETE TsysPerformanceCounterTarget WHERE Id=@Id";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@Id", targetId));
        }

        /// <summary>
        /// An id that matches no row updates nothing, and the shown code raises no error for it.
        /// </summary>
        public void TogglePerformanceTarget(int targetId, bool enabled)
        {
            const string sql = @"UPDATE TsysPerformanceCounterTarget SET Enabled=@Enabled WHERE Id=@Id";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@Id", targetId), DB.NewDBParameter("@Enabled", enabled));
        }

        public void UpdatePerfomanceTargetName(int targetId, string name)
        {
            const string sql = @"UPDATE TsysPerformanceCounterTarget SET Name=@Name WHERE Id=@Id";
            DB.ExecuteNonQuery(sql, DB.NewDBParameter("@Id", targetId), DB.NewDBParameter("@Name", name));
        }

        /// <summary>
        /// Returns every target using three queries in total, however many targets there are. The
        /// base rows come first, then AssetGroup and Report are filled in from two join queries
        /// matched back to each target by TargetId.
        /// </summary>
        public List<PerformanceTarget> GetPerformanceTargets()
        {
            const string sqlPerformanceTarget = @"SELECT * FROM TsysPerformanceCounterTarget";

            var targets = DB.ExecuteDataset(sqlPerformanceTarget).DataTableToList<PerformanceTarget>();

            // With no targets the join queries are skipped and an empty list is returned instead
            // of null.
            if (targets is null || targets.Count == 0)
            {
                return new List<PerformanceTarget>(0);
            }

            // The inner join returns no row for a target whose AssetGroupId is NULL or has no
            // matching group. Aliasing AssetGroup as Name and Id as TargetId lets the row map onto
            // AssetGroup and be matched back to its target.
            const string sqlJoinedAssetGroup = @"SELECT tblAssetGroups.*, tblAssetGroups.AssetGroup as Name, TsysPerformanceCounterTarget.Id as TargetId
                                                            FROM TsysPerformanceCounterTarget 
                                                            JOIN tblAssetGroups ON tblAssetGroups.AssetGroupID = TsysPerformanceCounterTarget.AssetGroupId";

            var targetRows = DB.ExecuteDataset(sqlJoinedAssetGroup).Rows;

            foreach (DataRow targetRow in targetRows)
            {
                // if assetgroup is changed or removed the report isnt found and assetgroup is left unchanged.

                targets.Find(target => target.Id == (int)targetRow["TargetId"]).AssetGroup = targetRow.DataRowToObject<AssetGroup>(null);
            }

            // Reports are matched by the query name string stored on the target, not by a numeric
            // key.
            const string sqlJoinedReport = @"SELECT tsysreports.*,TsysPerformanceCounterTarget.Id as TargetId 
                                                          FROM TsysPerformanceCounterTarget 
                                                          JOIN tsysreports ON tsysreports.Reportquery = TsysPerformanceCounterTarget.ReportQuery";

            var targetReportRows = DB.ExecuteDataset(sqlJoinedReport).Rows;

            foreach (DataRow targetRow in targetReportRows)
            {
                // if report is changed or removed the report isnt found and report is left unchanged.


                var report = targetRow.DataRowToObject<Report>(null);

                targets.Find(target => target.Id == (int)targetRow["TargetId"]).Report = report;
            }

            return targets;
        }

        /// <summary>
        /// Returns the target's scan rows sorted by Scanserver; an unknown id yields whatever
        /// DataTableToList produces for an empty table.
        /// </summary>
        public List<PerformanceTargetScan> GetPerformanceTargetLastScans(int targetId)
        {
            const string sql = @"SELECT * FROM TsysPerformanceCounterTargetScan WHERE PerformanceCounterTargetId = @PerformanceCounterTargetId ORDER BY Scanserver";
            var rows = DB.ExecuteDataset(sql, DB.NewDBParameter("@PerformanceCounterTargetId", targetId));

            return rows.DataTableToList<PerformanceTargetScan>();
        }

        /// <summary>
        /// Returns null when no row has this id, and in that case runs none of the follow-up
        /// queries. Otherwise it loads the scans (unsorted), the assets joined to tblAssets, and
        /// the asset group and report filtered to this one target.
        /// </summary>
        public PerformanceTarget GetPerformanceTarget(int targetId)
        {
            const string sqlTarget = @"SELECT * FROM TsysPerformanceCounterTarget WHERE Id=@Id";
            var targetRow = DB.ExecuteDataset(sqlTarget, DB.NewDBParameter("@Id", targetId)).AsEnumerable().FirstOrDefault();

            var target = targetRow?.DataRowToObject<PerformanceTarget>(null);

            if (target != null)
            {
                const string sqlTargetScans = @"SELECT * FROM TsysPerformanceCounterTargetScan 
                                                              WHERE PerformanceCounterTargetId=@PerformanceCounterTargetId";
                target.Scans =
                    DB.ExecuteDataset(sqlTargetScans,
                        DB.NewDBParameter("@PerformanceCounterTargetId", targetId)).DataTableToList<PerformanceTargetScan>();

                const string sqlTargetAssets =
                    @"SELECT * FROM TsysPerformanceCounterTargetAsset 
                                                    JOIN tblAssets ON tblAssets.AssetId = TsysPerformanceCounterTargetAsset.AssetId
                                                    WHERE PerformanceCounterTargetId=@PerformanceCounterTargetId";

                target.Assets =
                    DB.ExecuteDataset(sqlTargetAssets,
                        DB.NewDBParameter("@PerformanceCounterTargetId", targetId)).DataTableToList<Asset>();



                var assetGroupRows = DB.ExecuteDataset(
                                        @"SELECT tblAssetGroups.*, tblAssetGroups.AssetGroup as Name, TsysPerformanceCounterTarget.Id as TargetId 
                                                            FROM TsysPerformanceCounterTarget 
                                                            JOIN tblAssetGroups ON tblAssetGroups.AssetGroupID = TsysPerformanceCounterTarget.AssetGroupId
                                                            WHERE TsysPerformanceCounterTarget.Id = @Id",
                                        DB.NewDBParameter("@Id", targetId)).Rows;

                // When the join finds no row the property keeps the value mapped from the base
                // row; with several rows the last one wins.
                foreach (DataRow assetGroupRow in assetGroupRows)
                {
                    target.AssetGroup = assetGroupRow.DataRowToObject<AssetGroup>(null);
                }

                var targetReportRows = DB.ExecuteDataset(
                                            @"SELECT tsysreports.*,TsysPerformanceCounterTarget.Id as TargetId 
                                                        FROM TsysPerformanceCounterTarget 
                                                        JOIN tsysreports ON tsysreports.Reportquery = TsysPerformanceCounterTarget.ReportQuery
                                                        WHERE TsysPerformanceCounterTarget.Id = @Id",
                                            DB.NewDBParameter("@Id", targetId)).Rows;

                foreach (DataRow reportRow in targetReportRows)
                {
                    target.Report = reportRow.DataRowToObject<Report>(null);
                }
            }

            return target;
        }

        /// <summary>
        /// Overwrites Name, Interval, TargetGroupType, AssetGroupId and ReportQuery but leaves
        /// Enabled unchanged. It then replaces the whole asset link set: all existing links are
        /// deleted and Assets is inserted again. An empty Assets list therefore leaves the target
        /// with no links.
        /// </summary>
        public PerformanceTarget UpdatePerfomanceTarget(PerformanceTarget performanceTarget)
        {
            const string sqlTargetUpdate = @"UPDATE TsysPerformanceCounterTarget SET TargetGroupType=@TargetGroupType,
                                Interval=@Interval, 
                                Name=@Name, 
                                AssetGroupId=@AssetGroupId, 
                                ReportQuery=@ReportQuery
                                WHERE Id=@Id";

            // As in the insert, null AssetGroupId and ReportQuery are passed as DBNull.
            DB.ExecuteNonQuery(sqlTargetUpdate,
                DB.NewDBParameter("@Id", performanceTarget.Id),
                DB.NewDBParameter("@TargetGroupType", performanceTarget.TargetGroupType),
                DB.NewDBParameter("@Interval", performanceTarget.Interval),
                DB.NewDBParameter("@Name", performanceTarget.Name),
                DB.NewDBParameter("@AssetGroupId", (object)performanceTarget.AssetGroupId ?? DBNull.Value),
                DB.NewDBParameter("@ReportQuery", (object)performanceTarget.ReportQuery ?? DBNull.Value));


            // The links are deleted before the current Assets are inserted; inserting first would
            // duplicate the links that were already there.
            const string sqlAssetRemove = @"DELETE TsysPerformanceCounterTargetAsset WHERE PerformanceCounterTargetId=@PerformanceCounterTargetId";

            DB.ExecuteNonQuery(sqlAssetRemove,
                DB.NewDBParameter("@PerformanceCounterTargetId", performanceTarget.Id));

            foreach (var a in performanceTarget.Assets)
            {
                InsertPerformanceCounterTargetAsset(performanceTarget.Id, a);
            }

            return performanceTarget;
        }

        /// <summary>
        /// Writes one link row with no duplicate check, so an asset listed twice in Assets is
        /// linked twice.
        /// </summary>
        public void InsertPerformanceCounterTargetAsset(int targetId, Asset asset)
        {
            const string sql = @"INSERT INTO tsysPerformanceCounterTargetAsset (PerformanceCounterTargetId, AssetId) VALUES (@PerformanceCounterTargetId, @AssetId)";
            DB.ExecuteInsert(sql,
                DB.NewDBParameter("@PerformanceCounterTargetId", targetId),
                DB.NewDBParameter("@AssetId", asset.AssetId));
        }
    }
}
