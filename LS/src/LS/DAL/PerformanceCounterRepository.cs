/*
 * Reads performance-counter scan data, chart settings and scan intervals for assets from the
 * database through parameterized SQL run by DB and mapped to models by Utils. The averaging
 * queries group scans into hour, N-hour or day buckets in SQL, then pass the rows through
 * FillResultGaps, which adds empty entries where a bucket had no scans so each identifier's series
 * is evenly spaced. The four scan-interval lookups each take a currentLowestInterval fallback and
 * return it when their own lookup finds nothing. Three of them also count only intervals strictly
 * below that fallback when it is above -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.IDAL;
using LS.Models;
using LS.Models.PerformanceCounters;
using LS.Enums;

namespace LS.DAL
{
    public class PerformanceCounterRepository
    {

        /// <summary>
        /// Returns each raw metric row for the asset and metric scanned at or after minDate, with
        /// no averaging or gap filling. The LEFT JOIN leaves Identifier null for metrics without an
        /// identifier row. The CASE in ORDER BY puts the 'Total' identifier after all others; null
        /// names fall in the first group, because comparing NULL never matches 'Total'.
        /// </summary>
        public List<PerformanceMetricScan> GetPerformanceScans(int assetId, PerformanceMetricType metricType, DateTime minDate)
        {
            return Utils.DataTableToList<PerformanceMetricScan>(DB.ExecuteDataset(
                @"SELECT s.ScanDateTime as ScannedOn, sm.Metric, sm.Value, smi.Name as Identifier
                FROM tblPerformanceCountersScanMetric sm
                JOIN tblPerformanceCountersScan s ON s.Id = sm.PerformanceCountersScanId
                LEFT JOIN tblPerformanceCountersScanMetricIdentifier smi ON sm.PerformanceCountersScanMetricIdentifierId = smi.Id
                WHERE s.AssetId = @AssetId AND sm.Metric = @Metric AND s.ScanDateTime >= @ScanDateTime
                ORDER BY CASE WHEN smi.Name = 'Total' THEN 1 ELSE 0 END, smi.Name, s.ScanDateTime",
                DB.NewDBParameter("@AssetId", assetId),
                DB.NewDBParameter("@Metric", (long)metricType),
                DB.NewDBParameter("@ScanDateTime", minDate)
                ));
        }

        /// <summary>
        /// datediff(HOUR, 0, x) counts whole hours since SQL Server's base date, and dateadd adds
        /// them back, cutting the time down to the hour: 14:37 becomes 14:00. Each bucket's values
        /// are averaged, rounded to a bigint, and counted into NumberOfScans. ToList is needed
        /// because FillResultGaps is a lazy iterator.
        /// </summary>
        public List<PerformanceMetricScan> GetPerformanceScanHourlyAverages(int assetId, PerformanceMetricType metricType, DateTime minDate)
        {
            return FillResultGaps(Utils.DataTableToList<PerformanceMetricScan>(DB.ExecuteDataset(
                @"SELECT SQ.ScannedOn, SQ.Metric, CAST(ROUND(AVG(SQ.Value), 0) as bigint) AS [Value], COUNT(1) as NumberOfScans, SQ.Identifier
                FROM (SELECT dateadd(hour, datediff(HOUR, 0, s.ScanDateTime), 0) as ScannedOn, sm.Metric, sm.Value, smi.Name as Identifier
                		FROM tblPerformanceCountersScanMetric sm
                		JOIN tblPerformanceCountersScan s ON s.Id = sm.PerformanceCountersScanId
                		LEFT JOIN tblPerformanceCountersScanMetricIdentifier smi ON sm.PerformanceCountersScanMetricIdentifierId = smi.Id
                		WHERE s.AssetId = @AssetId AND sm.Metric = @Metric AND s.ScanDateTime >= @ScanDateTime
                	) AS SQ
                GROUP BY SQ.Metric, SQ.ScannedOn, SQ.Identifier
                ORDER BY CASE WHEN SQ.Identifier = 'Total' THEN 1 ELSE 0 END, SQ.Identifier, SQ.ScannedOn", 
                DB.NewDBParameter("@AssetId", assetId), 
                DB.NewDBParameter("@Metric", (long)metricType), 
                DB.NewDBParameter("@ScanDateTime", minDate))), TimeSpan.FromHours(1)).ToList();
        }

        public List<PerformanceMetricScan> GetPerformanceScanHourlyAverages(int assetId, PerformanceMetricType metricType, DateTime minDate, int nrOfHours)
        {
            return FillResultGaps(Utils.DataTableToList<PerformanceMetricScan>(DB.ExecuteDataset(
                @"SELECT SQ.ScannedOn, SQ.Metric, CAST(ROUND(AVG(SQ.Value), 0) as bigint) AS [Value], COUNT(1) as NumberOfScans, SQ.Identifier
                FROM (SELECT dateadd(hour, floor(datediff(HOUR, 0, s.ScanDateTime) / @NrOfHours) * @NrOfHours, 0) as ScannedOn, sm.Metric, sm.Value, smi.Name as Identifier
                		FROM tblPerformanceCountersScanMetric sm
                		JOIN tblPerformanceCountersScan s ON s.Id = sm.PerformanceCountersScanId
                		LEFT JOIN tblPerformanceCountersScanMetricIdentifier smi ON sm.PerformanceCountersScanMetricIdentifierId = smi.Id
                		WHERE s.AssetId = @AssetId AND sm.Metric = @Metric AND s.ScanDateTime >= @ScanDateTime
                	) AS SQ
                GROUP BY SQ.Metric, SQ.ScannedOn, SQ.Identifier
                ORDER BY CASE WHEN SQ.Identifier = 'Total' THEN 1 ELSE 0 END, SQ.Identifier, SQ.ScannedOn",
                DB.NewDBParameter("@NrOfHours", nrOfHours),
                DB.NewDBParameter("@AssetId", assetId),
                DB.NewDBParameter("@Metric", (long)metricType),
                DB.NewDBParameter("@ScanDateTime", minDate))), TimeSpan.FromHours(nrOfHours)).ToList();
        }

        /// <summary>
        /// Same shape as the hourly query, but datediff(DAY, ...) cuts each scan time back to
        /// midnight of its day, and the fill gap is one day.
        /// </summary>
        public List<PerformanceMetricScan> GetPerformanceScanDailyAverages(int assetId, PerformanceMetricType metricType, DateTime minDate)
        {
            return FillResultGaps(Utils.DataTableToList<PerformanceMetricScan>(DB.ExecuteDataset(
                @"SELECT SQ.ScannedOn, SQ.Metric, CAST(ROUND(AVG(SQ.Value), 0) as bigint) AS [Value], COUNT(1) as NumberOfScans, SQ.Identifier
                FROM (SELECT dateadd(DAY, datediff(DAY, 0, s.ScanDateTime), 0) as ScannedOn, sm.Metric, sm.Value, smi.Name as Identifier
                		FROM tblPerformanceCountersScanMetric sm
                		JOIN tblPerformanceCountersScan s ON s.Id = sm.PerformanceCountersScanId
                		LEFT JOIN tblPerformanceCountersScanMetricIdentifier smi ON sm.PerformanceCountersScanMetricIdentifierId = smi.Id
                		WHERE s.AssetId = @AssetId AND sm.Metric = @Metric AND s.ScanDateTime >= @ScanDateTime
                	) AS SQ
                GROUP BY SQ.Metric, SQ.ScannedOn, SQ.Identifier
                ORDER BY CASE WHEN SQ.Identifier = 'Total' THEN 1 ELSE 0 END, SQ.Identifier, SQ.ScannedOn",
                DB.NewDBParameter("@AssetId", assetId), 
                DB.NewDBParameter("@Metric", (long)metricType), 
                DB.NewDBParameter("@ScanDateTime", minDate))), TimeSpan.FromDays(1)).ToList();
        }

        /// <summary>
        /// Yields the scans in order, inserting a filler entry for each missing bucket between
        /// consecutive rows of the same identifier. A null list yields nothing.
        /// </summary>
        private static IEnumerable<PerformanceMetricScan> FillResultGaps(List<PerformanceMetricScan> scans, TimeSpan gap)
        {
            if (scans != null)
            {
                // Metric None marks that no row has been seen yet, so the first row is never
                // preceded by fillers.
                var previous = new PerformanceMetricScan { Metric = PerformanceMetricType.None };

                // This re-sort orders identifiers with the default string comparer, null first, so
                // the SQL order that put 'Total' last is not kept.
                foreach (var item in scans.OrderBy(x => x.Identifier).ThenBy(x => x.ScannedOn))
                {

                    // string.Equals treats two null identifiers as equal, so they form one series.
                    // A change of identifier starts a new series with no fillers.
                    if (previous.Metric != PerformanceMetricType.None && string.Equals(item.Identifier, previous.Identifier))
                    {
                        // A step counts as correct when it is within 5 minutes of gap. Hourly
                        // example: previous 10:00 and item 13:00 give |180 - 60| = 120 > 5, so a
                        // filler at 11:00 is added. Then |120 - 60| = 60 > 5 adds 12:00, and |60 -
                        // 60| = 0 stops the loop. The loop relies on rows in a series being whole
                        // multiples of gap apart, which the bucketed queries produce.
                        while (Math.Abs(item.ScannedOn.Subtract(previous.ScannedOn).TotalMinutes - gap.TotalMinutes) > 5)
                        {
                            // A null Value with zero scans keeps a missing bucket apart from a
                            // measured zero.
                            var missingEntry = new PerformanceMetricScan()
                            {
                                ScannedOn = previous.ScannedOn.Add(gap),
                                Metric = previous.Metric,
                                NumberOfScans = 0,
                                Value = null,
                                Identifier = previous.Identifier
                            };
                            yield return missingEntry;
                            // The next distance is measured from the filler just added.
                            previous = missingEntry;
                        }
                    }

                    yield return item;
                    previous = item;

                }
            }
        }

        /// <summary>
        /// Changes only an existing settings row for the metric. If no row matches, nothing is
        /// inserted or changed.
        /// </summary>
        public void UpdateChartInterval(PerformanceMetricType metricType, int chartInterval)
        {
            DB.ExecuteNonQuery("UPDATE tsysPerformanceChartSettings SET ChartInterval=@ChartInterval WHERE PerformanceCounterMetricId=@PerformanceCounterMetricId",
                                DB.NewDBParameter("@ChartInterval", chartInterval),
                                DB.NewDBParameter("@PerformanceCounterMetricId", (long)metricType));
        }

        /// <summary>
        /// Uses only the first matching row and returns null when the metric has no chart settings.
        /// </summary>
        public PerformanceChartSettings GetPerformanceMetricChartSettings(PerformanceMetricType metricType)
        {
            var row = DB.ExecuteDataset("SELECT * FROM tsysPerformanceChartSettings WHERE PerformanceCounterMetricId=@PerformanceCounterMetricId",
                                        DB.NewDBParameter("@PerformanceCounterMetricId", (long)metricType)).AsEnumerable().FirstOrDefault();

            if (row == null)
            {
                return null;
            }

            return Utils.DataRowToObject<PerformanceChartSettings>(row);
        }

        /// <summary>
        /// The enum's numeric value is the Id of the metric definition row. Returns null when no
        /// such row exists.
        /// </summary>
        public PerformanceMetric GetPerformanceMetric(PerformanceMetricType metricType)
        {
            var row = DB.ExecuteDataset("SELECT * FROM tsysPerformanceCounterMetric WHERE Id=@Id",
            DB.NewDBParameter("@Id", (long)metricType)).AsEnumerable().FirstOrDefault();

            if (row == null)
            {
                return null;
            }

            return Utils.DataRowToObject<PerformanceMetric>(row);
        }

        /// <summary>
        /// Returns the newest scan time for the asset, or null if it has never been scanned.
        /// </summary>
        public DateTime? GetLastScan(int assetId)
        {
            var result = DB.ExecuteDataset(@"SELECT TOP 1 ScanDateTime FROM tblPerformanceCountersScan WHERE AssetId = @assetId ORDER BY ScanDateTime DESC", DB.NewDBParameter("@assetId", assetId));

            if (result.Rows.Count > 0)
                return (DateTime)result.Rows[0][0];
            return null;
        }

        /// <summary>
        /// Finds the lowest interval among enabled targets linked directly to the asset. MIN over
        /// no rows still returns one row holding NULL, so the empty-string check on its ToString is
        /// what detects the no-target case. currentLowestInterval does not filter here, so the
        /// result can be above it.
        /// </summary>
        public int GetScanIntervalForAssetSelection(int assetId, int currentLowestInterval = -1)
        {
            var result = DB.ExecuteDataset(@"SELECT MIN(tsysPerformanceCounterTarget.Interval) FROM tsysPerformanceCounterTarget 
                                                            INNER JOIN tsysPerformanceCounterTargetAsset ON tsysPerformanceCounterTarget.Id = tsysPerformanceCounterTargetAsset.PerformanceCounterTargetId
                                                            WHERE tsysPerformanceCounterTargetAsset.AssetId = @assetId
                                                            AND tsysPerformanceCounterTarget.Enabled = 1", DB.NewDBParameter("@assetId", assetId));

            if (result.Rows.Count > 0 && !string.IsNullOrEmpty(result.Rows[0][0].ToString()))
                return (int)result.Rows[0][0];
            return currentLowestInterval;
        }

        public int GetScanIntervalForAssetGroup(int assetId, int currentLowestInterval = -1)
        {
            var result = DB.ExecuteDataset(@"SELECT MIN(tsysPerformanceCounterTarget.Interval) FROM tsysPerformanceCounterTarget 
                                                        INNER JOIN tblAssetGroupLink ON tsysPerformanceCounterTarget.AssetGroupId = tblAssetGroupLink.AssetGroupID
                                                        WHERE tblAssetGroupLink.AssetID = @assetId"
                                         + (currentLowestInterval > -1 ? " AND tsysPerformanceCounterTarget.Interval < @interval" : "")
                                         + " AND tsysPerformanceCounterTarget.Enabled = 1", DB.NewDBParameter("@assetId", assetId), DB.NewDBParameter("@interval", currentLowestInterval));

            if (result.Rows.Count > 0 && !string.IsNullOrEmpty(result.Rows[0][0].ToString()))
                return (int)result.Rows[0][0];
            return currentLowestInterval;
        }

        public int GetScanIntervalForDynamicAssetGroup(int assetId, int currentLowestInterval = -1)
        {
            // Loads every enabled target that has an AssetGroupId, ordered by ascending interval.
            // The first group containing the asset therefore gives the lowest interval. Each row
            // runs its own group query, so the cost grows with the number of targets.
            var dynamicGroupsResult = DB.ExecuteDataset(@"SELECT tsysPerformanceCounterTarget.Interval, tsysPerformanceCounterTarget.AssetGroupId 
                                                                FROM tsysPerformanceCounterTarget WHERE tsysPerformanceCounterTarget.AssetGroupId IS NOT NULL"
                                                        + (currentLowestInterval > -1 ? " AND tsysPerformanceCounterTarget.Interval < @interval" : "")
                                                        + " AND tsysPerformanceCounterTarget.Enabled = 1 ORDER BY tsysPerformanceCounterTarget.Interval ASC", DB.NewDBParameter("@interval", currentLowestInterval));

            foreach (DataRow row in dynamicGroupsResult.Rows)
            {
                // Runs the group's query built from its id and maps the result rows to assets so
                // membership can be tested.
                var assetGroup = Utils.DataTableToList<Asset>(DynamicGroup.Querybuilder(row["AssetGroupId"].ToString()));
                
                if (assetGroup.Any(x => x.AssetId == assetId))
                {
                    return (int)row["Interval"];
                }


            }
            return currentLowestInterval;
        }

        public int GetScanIntervalForReport(int assetId, int currentLowestInterval = -1)
        {
            // Targets defined by a report query, ordered by ascending interval so the first report
            // containing the asset holds the lowest interval.
            var reportsResult = DB.ExecuteDataset(@"SELECT tsysPerformanceCounterTarget.Interval, tsysPerformanceCounterTarget.ReportQuery FROM tsysPerformanceCounterTarget 
                                                         WHERE tsysPerformanceCounterTarget.ReportQuery IS NOT NULL"
                                                   + (currentLowestInterval > -1 ? " AND tsysPerformanceCounterTarget.Interval < @interval" : "")
                                                   + " AND tsysPerformanceCounterTarget.Enabled = 1 ORDER BY tsysPerformanceCounterTarget.Interval ASC", DB.NewDBParameter("@interval", currentLowestInterval));

            if (reportsResult.Rows.Count > 0)
            {
                IReportRepository reportDb;
                // The cached IsSqlServer flag picks which report repository the controller uses to
                // evaluate report queries.
                if (!(bool)Controllers.CacheController.GetFromCache(CacheItem.IsSqlServer))
                {
                    reportDb = new ReportRepositorySqlCe();
                }
                else
                {
                    reportDb = new ReportRepositorySqlServer();
                }

                Controllers.ReportController reportController = new Controllers.ReportController(reportDb);

                foreach (DataRow row in reportsResult.Rows)
                {
                    // Returns as soon as a report includes the asset. Later rows can only have
                    // equal or larger intervals.
                    if (reportController.IsAssetIdInReport(assetId, row["ReportQuery"].ToString()))
                    {
                        return (int)row["Interval"];
                    }
                }
            }
            return currentLowestInterval;
        }
    }
}
