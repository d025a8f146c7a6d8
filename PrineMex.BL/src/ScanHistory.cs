/*
 * Writes rows to tblScanHistory recording which asset was scanned, by which method, from which
 * server and when. Two single-row LogScan overloads and the batched LogScans fill the same
 * columns. All three return without writing when this server's ScanHistoryDays is negative, and
 * each catches insert failures instead of rethrowing them. Descriptions are cut to 500 characters
 * before insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Strings;
using PrineMex.Logging;

namespace PrineMex.BL
{
    public class ScanHistory : IScanHistory
    {
        private readonly IDatabase db;
        private readonly IScanConfig scanConfig;
        private readonly IDateTimeService dateTimeService;

        public ScanHistory(IDatabase db, IScanConfig scanConfig, IDateTimeService dateTimeService)
        {
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public void LogScan(IScanningAsset scanningAsset, IDbConnection conn)
        {
            // Only negative values disable logging; zero still writes a row.
            if(scanConfig.TsysAsServersCache.ThisServer.ScanHistoryDays < 0)
            {
                return;
            }

            try
            {
                // The timestamp comes from dateTimeService rather than from the caller, unlike the
                // other overloads.
                db.ExecuteNonQuery(conn, "INSERT INTO tblScanHistory (assetid, asServerUid, scanMethod, scanMethodDescription, dbDateTime) VALUES (@assetId, @asServerUid, @scanMethod, @scanMethodDescription, @dbDateTime)",
                                                   db.NewDBParameter("@assetId", scanningAsset.AssetID),
                                                   db.NewDBParameter("@asServerUid", scanConfig.ThisServer),
                                                   db.NewDBParameter("@scanMethod", (int)scanningAsset.ScanMethod),
                                                   db.NewDBParameter("@scanMethodDescription", scanningAsset.ScanMethodDescription.Left(500)),
                                                   db.NewDBParameter("@dbDateTime", dateTimeService.GetDatabaseDateTime()));
            }
            catch(Exception ex)
            {
                // The failure is logged at info level together with the asset and is not rethrown.
                Logger.Info(scanningAsset, ex);
            }
        }

        /// <summary>
        /// The caller supplies the timestamp, so several inserts can share one time value.
        /// </summary>
        public void LogScan(int assetId, ScanMethod scanMethod, string scanMethodDescription, DateTime currentDbDateTime, IDbConnection conn)
        {
            //-1 -> never log scan history
            if (scanConfig.TsysAsServersCache.ThisServer.ScanHistoryDays < 0)
            {
                return;
            }

            try
            {
                // Same insert as the other overload, but here a failure is swallowed without any
                // logging.
                db.ExecuteNonQuery(conn, "INSERT INTO tblScanHistory (assetid, asServerUid, scanMethod, scanMethodDescription, dbDateTime) VALUES (@assetId, @asServerUid, @scanMethod, @scanMethodDescription, @dbDateTime)",
                                                                db.NewDBParameter("@assetId", assetId),
                                                                db.NewDBParameter("@asServerUid", scanConfig.ThisServer),
                                                                db.NewDBParameter("@scanMethod", (int)scanMethod),
                                                                db.NewDBParameter("@scanMethodDescription", scanMethodDescription.Left(500)),
                                                                db.NewDBParameter("@dbDateTime", currentDbDateTime));
            }
            catch
            {
                // too bad!
            }
        }

        // Log a scan for multiple assets using batch INSERT operations instead of individual INSERTs
        public void LogScans(IEnumerable<int> assetIds, ScanMethod scanMethod, string scanMethodDescription, DateTime currentDbDateTime, IDbConnection conn)
        {
            if (scanConfig.TsysAsServersCache.ThisServer.ScanHistoryDays < 0)
            {
                return;
            }

            // Null input is treated as empty, and duplicates are removed so each asset gets one
            // row per call.
            var assetIdList = assetIds?.Distinct().ToList() ?? new List<int>();
            if (assetIdList.Count == 0)
            {
                return;
            }

            // Truncated once and shared by every chunk as a single parameter.
            var truncatedDescription = scanMethodDescription.Left(500);
            
            try
            {
                // Batch INSERT in chunks of 1000 rows
                for (int chunkIndex = 0; chunkIndex < assetIdList.Count; chunkIndex += 1000)
                {
                    // For example, 2,350 ids produce chunks of 1000, 1000 and 350 rows, which
                    // means three INSERT statements.
                    var chunk = assetIdList.Skip(chunkIndex).Take(1000).ToList();
                    
                    // Build VALUES clause and ordered parameters in one pass
                    var parameters = new List<IDbDataParameter>
                    {
                        db.NewDBParameter("@asServerUid", scanConfig.ThisServer),
                        db.NewDBParameter("@scanMethod", (int)scanMethod),
                        db.NewDBParameter("@scanMethodDescription", truncatedDescription),
                        db.NewDBParameter("@dbDateTime", currentDbDateTime)
                    };
                    
                    var valuePlaceholders = new List<string>(chunk.Count);
                    for (int i = 0; i < chunk.Count; i++)
                    {
                        // Parameter names restart at @assetId0 for every chunk because each chunk
                        // is a separate command.
                        valuePlaceholders.Add($"(@assetId{i}, @asServerUid, @scanMethod, @scanMethodDescription, @dbDateTime)");
                        parameters.Add(db.NewDBParameter($"@assetId{i}", chunk[i]));
                    }
                    
                    // Execute batch INSERT
                    db.ExecuteNonQuery(conn, 
                        $"INSERT INTO tblScanHistory (assetid, asServerUid, scanMethod, scanMethodDescription, dbDateTime) VALUES {string.Join(", ", valuePlaceholders)}", 
                        parameters.ToArray());
                }
            }
            catch (Exception ex)
            {
                // A failure stops the remaining chunks, and chunks already executed are not undone
                // here; only the innermost exception message is logged, at debug level.
                Logger.Debug($"Batch scan history INSERT failed for {assetIdList.Count} assets: {ex.GetInnermostExceptionMessage()}");
            }
        }
    }
}
