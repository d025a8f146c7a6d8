/*
 * An Entity Framework context that gathers health figures for a scanning installation from its SQL
 * Server database: scan queue rows and counts, change-tracking journal size, database size and
 * free space, per-asset-server status and asset counts, and the latest scanned target. Only the
 * queue goes through a mapped DbSet, and the other reads run raw SQL through Database.SqlQuery,
 * passing server names as parameters. Each instance caches two values. The first is the name of
 * the scanning server linked to the cloud, which CacheCloudInfoAsync must load before
 * GetIsPrimaryScanningServer can match it. The second is the clock offset of the database server,
 * which DateTimeAsUtcAsync uses.
 */
using Ralvorix.InstallationData.GRPC;
using PrineMex.Status.Data.Database.Model;
using PrineMex.Status.Data.Domain;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace PrineMex.Status.Data.Database
{
    public class StatusDbContext : DbContext
    {
        private readonly IStatusServiceIntegrationConfiguration _config;
        /// <summary>
        /// Offset in minutes between the database clock and UTC, computed once by
        /// GetDatabaseTimeDiffAsync and reused for the life of this context.
        /// </summary>
        private int? _datetimeDiff;

        /// <summary>
        /// Null until CacheCloudInfoAsync has run; GetIsPrimaryScanningServer compares against it.
        /// </summary>
        private string _scanServerNameConnectedToCloud;

        /// <summary>
        /// Parameterless constructor for subclasses; it leaves _config unset, so members that read
        /// the configuration depend on being overridden.
        /// </summary>
        protected StatusDbContext() { }

        /// <summary>
        /// The configured connection string goes to DbContext, which opens every connection of this
        /// context with it.
        /// </summary>
        public StatusDbContext(IStatusServiceIntegrationConfiguration config)
            : base(config.DatabaseConnectionString)
        {
            _config = config;
        }

        public DbSet<ScanningQueueDatabaseRecord> ScanningQueueDatabaseRecords { get; set; }

        public DbSet<CloudConfigurationRecord> CloudConfigRecords { get; set; }

        /// <summary>
        /// Returns at most 100 untracked queue rows. Running scans come first (InProcess, then
        /// InIPProcess), then queued ones (InQueue, then InIPQueue), then every other type, with
        /// priority rows ahead of the rest within each group.
        /// </summary>
        public Task<List<ScanningQueueDatabaseRecord>> GetScanningQueueInfoAsync()
        {
            return ScanningQueueDatabaseRecords
                .OrderBy(ScanProgressTypeOrder())
                .ThenByDescending(x => x.Priority)
                .Take(100)
                .AsNoTracking()
                .ToListAsync();
        }

        /// <summary>
        /// Counts all queue rows of the given type, so the count is not capped at the 100 rows
        /// returned above.
        /// </summary>
        public Task<int> GetCountByTypeAsync(ScanProgressType scanType)
        {
            return ScanningQueueDatabaseRecords.CountAsync(x => x.ScanType == scanType);
        }

        /// <summary>
        /// Returned as an expression tree so Entity Framework can turn the ranking into SQL inside
        /// the ORDER BY; for example, an InIPProcess row ranks 1 and sorts before an InQueue row
        /// ranked 2.
        /// </summary>
        private static System.Linq.Expressions.Expression<Func<ScanningQueueDatabaseRecord, int>> ScanProgressTypeOrder()
        {
            return p =>
            p.ScanType == ScanProgressType.InQueue ? 2 : 
            p.ScanType == ScanProgressType.InProcess ? 0 :
            p.ScanType == ScanProgressType.InIPQueue ? 3 :
            p.ScanType == ScanProgressType.InIPProcess ? 1 : 4;
        }

        /// <summary>
        /// Reads the row count and allocated size of dbo.tblChangeTracking from the catalog views;
        /// total_pages counts 8 KB pages, so dividing by 128 gives megabytes, and the result is
        /// null when no such table exists.
        /// </summary>
        public virtual Task<JournalSizeRowCount> GetJournalSizeAndRowCountAsync()
        {
            var journalSizeQuery = @"SELECT  p.rows AS RowCounts, 
                                CAST(SUM(a.total_pages) / 128 AS NUMERIC(36, 2)) AS TotalSize
                        FROM        sys.tables t
                        INNER JOIN  sys.indexes i ON t.OBJECT_ID = i.object_id
                        INNER JOIN  sys.partitions p ON i.object_id = p.OBJECT_ID AND i.index_id = p.index_id
                        INNER JOIN  sys.allocation_units a ON p.partition_id = a.container_id
                        INNER JOIN  sys.schemas s ON t.schema_id = s.schema_id
                        WHERE       t.Name = 'tblChangeTracking' and s.Name = 'dbo'
                        GROUP       BY t.Name, s.Name, p.Rows;";

            return Database
                .SqlQuery<JournalSizeRowCount>(journalSizeQuery)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Combines three queries: file size and free space in megabytes from sys.database_files
        /// (SIZE counts 8 KB pages), then the server name, then the version text, and the last two
        /// fall back to an empty string.
        /// </summary>
        public virtual async Task<DatabaseInfo> GetDatabaseInfoAsync()
        {
            var sizeInfo = await Database.SqlQuery<QueryableDatabaseInfo>(@"SELECT CAST(SUM(SIZE / 128) AS INT) AS 'Size' ,
                                                    CAST(SUM(SIZE / 128.0 - CAST(FILEPROPERTY(name, 'SpaceUsed') AS int) / 128.0) AS INT) AS 'Available'
                                            FROM sys.database_files;")
                .FirstOrDefaultAsync();

            var instanceName = await Database
                .SqlQuery<string>("SELECT @@servername")
                .FirstOrDefaultAsync() ?? string.Empty;

            var details = await Database
                .SqlQuery<string>("SELECT @@version")
                .FirstOrDefaultAsync() ?? string.Empty;

            // Connection shows the data source and catalog from the connection string joined by a
            // backslash, so a data source "SRV" and catalog "db1" give "SRV\db1".
            var connectionStringBuilder = new SqlConnectionStringBuilder(_config.DatabaseConnectionString);

            // On SQL Express, free space is counted against a fixed 10240 MB ceiling instead of
            // the allocated files: with Size 3000 and Available 500, used is 2500 and available is
            // reported as 7740.
            return new DatabaseInfo
            {
                Connection = connectionStringBuilder.DataSource + "\\" + connectionStringBuilder.InitialCatalog,
                Size = sizeInfo.Size.ToString(),
                AvailableSize = _config.IsSqlExpress ? (10240 - (sizeInfo.Size - sizeInfo.Available)).ToString() : sizeInfo.Available.ToString(),
                UsedSize = (sizeInfo.Size - sizeInfo.Available).ToString(),
                Details = details,
                InstanceName = instanceName
            };
        }

        /// <summary>
        /// Must run before GetIsPrimaryScanningServer; it keeps the first row's ScanningServerName,
        /// or null when the table is empty.
        /// </summary>
        public virtual async Task CacheCloudInfoAsync()
        {
            _scanServerNameConnectedToCloud = await Database.SqlQuery<string>(
                "SELECT ScanningServerName as AssetServerName FROM tsyscloudconfiguration").FirstOrDefaultAsync();
        }

        /// <summary>
        /// Loads every asset server with its version, then runs one count query per server in turn
        /// to fill in assets first seen in the last 30 days and total scanned assets.
        /// </summary>
        public virtual async Task<IEnumerable<AssetServerDatabaseInfo>> GetAssetServerInfoAsync()
        {
            var asServerInfo = await Database.SqlQuery<AssetServerDatabaseInfo>("SELECT Servername AS AssetServerName, Version FROM tsysASServers")
                .ToListAsync();

            foreach (var asServer in asServerInfo)
            {
                // The count query always yields exactly one row because both of its columns are
                // scalar subqueries, so dm is not null here.
                var dm = await GetLastScannedCountInfoAsync(asServer.AssetServerName);
                asServer.NewAssetsLast30Days = dm.NewAssetsLast30Days;
                asServer.TotalScannedAssets = dm.TotalScannedAssets;
            }

            return asServerInfo;
        }

        /// <summary>
        /// Uses an exact, case-sensitive match against the cached name. Until CacheCloudInfoAsync
        /// has loaded a name, this returns false for any non-null server name and true for a null
        /// one.
        /// </summary>
        public virtual bool GetIsPrimaryScanningServer(string assetServerName)
        {
            return string.Equals(assetServerName, _scanServerNameConnectedToCloud, StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Picks one status in priority order. It is Stopped if the server has not polled within 90
        /// seconds of database time, Scanning if any queue row names it, Errors if any of its
        /// assets has an error row, and Running otherwise.
        /// </summary>
        public virtual async Task<InstallationData.GRPC.ScanServerStatus> GetStatusInfoAsync(string asServerName)
        {
            var query = @"SELECT Servername FROM tsysASServers WHERE (Servicelastpolled >= DATEADD(s, - 90, GETDATE())) AND (Servername = @servername)";
            var isRunning = await Database.SqlQuery<string>(query, new SqlParameter("servername", asServerName)).FirstOrDefaultAsync();
            if (string.IsNullOrWhiteSpace(isRunning))
                return InstallationData.GRPC.ScanServerStatus.Stopped;

            // This count names its database explicitly, unlike the other queries, which use the
            // catalog of the connection.
            var scanningQuery = @"SELECT COUNT([ScanID]) As ScanningCount FROM [ralvorixdb].[dbo].[tsysCurrentScans] WHERE (Scanserver = @servername)";
            var isScanning = await Database.SqlQuery<int>(scanningQuery, new SqlParameter("servername", asServerName)).FirstOrDefaultAsync() > 0;
            if (isScanning)
                return InstallationData.GRPC.ScanServerStatus.Scanning;

            var errorQuery = @"SELECT COUNT(DISTINCT e.AssetId) AS errorCount 
                                FROM tblErrors e 
                                JOIN tblAssets a ON a.AssetID = e.AssetID 
                                WHERE a.Scanserver = @ScanServer";
            var errors = await Database.SqlQuery<int>(errorQuery, new SqlParameter("ScanServer", asServerName)).FirstOrDefaultAsync() > 0;

            return errors
                ? InstallationData.GRPC.ScanServerStatus.Errors
                :InstallationData.GRPC.ScanServerStatus.Running;
        }

        /// <summary>
        /// Returns both counts in one row. Both counts include only assets that have a custom row
        /// and a known asset type, and count(distinct) stops the joins from counting an asset
        /// twice. The 30-day count leaves out asset type 66, while the total includes it.
        /// </summary>
        private Task<AssetServerDatabaseInfo> GetLastScannedCountInfoAsync(string asServerName)
        {
            var query = @"SELECT 
                                            (SELECT count(distinct tblAssets.AssetID)
											FROM tblAssets   
											INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID   
											LEFT OUTER JOIN tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID   
											INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType  
											WHERE (tblAssets.Firstseen > DATEADD(DAY, -30, GETDATE())) AND (tblAssets.Assettype <> 66)  
											and tblAssets.Scanserver = @ScanServer) AS newAssetsLast30Days,
											(SELECT count(distinct tblAssets.AssetID)
											FROM tblAssets   
											INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID   
											LEFT OUTER JOIN tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID   
											INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType  
											WHERE tblAssets.Scanserver = @ScanServer) AS totalScannedAssets";

            return Database.SqlQuery<AssetServerDatabaseInfo>(query,
                    new SqlParameter("ScanServer", asServerName)).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Reads the flag from the first TsysConfig row; false when the table is empty.
        /// </summary>
        public Task<bool> GetExtendedDisplayInfoAsync()
        {
            return Database.SqlQuery<bool>("SELECT IsExtendedDisplayScanningEnabled FROM TsysConfig").FirstOrDefaultAsync();
        }

        /// <summary>
        /// Treats the input as database-local time and subtracts the cached offset, so an offset of
        /// 120 turns 14:00 into 12:00, which is then marked as DateTimeKind.Utc.
        /// </summary>
        public virtual async Task<DateTime> DateTimeAsUtcAsync(DateTime dateTime)
        {
            var timeDiff = await GetDatabaseTimeDiffAsync();

            var dateToUtc = dateTime.AddMinutes(-timeDiff);
            return new DateTime(dateToUtc.Ticks, DateTimeKind.Utc);
        }

        /// <summary>
        /// For each kind of scan target, takes the latest scan time among this server's targets and
        /// drops kinds never scanned. It returns the most recent kind's name and time, or null when
        /// nothing has been scanned.
        /// </summary>
        public virtual Task<ScanningTargetInfo> GetLastMessageAsync(string asServerName)
        {
            var query = @"
                SELECT ISNULL(scantype, '') AS [Name], LastScanned AS LastScanned
                    FROM
                    (
                        SELECT 'Active Directory Domain' AS scantype, MAX(LastScanned) AS LastScanned
                        FROM tsysASDomains
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Workgroup' AS scantype, MAX(LastScanned) AS LastScanned
                        FROM tsysASWorkgroups
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'IP Range' AS scantype, MAX(LastIPscan) AS LastScanned
                        FROM tsysIPScanRanges
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Asset Group' AS scantype, MAX(LastAssetTypescan) AS LastScanned
                        FROM tsysAssetGroupScan
                        WHERE tsysAssetGroupScan.Type = '1' AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Asset Type' AS scantype, MAX(LastAssetTypescan) AS LastScanned
                        FROM tsysAssetGroupScan
                        WHERE tsysAssetGroupScan.Type = '2' AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Asset Report' AS scantype, MAX(LastAssetTypescan) AS LastScanned
                        FROM tsysAssetGroupScan
                        WHERE tsysAssetGroupScan.Type = '3' AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Windows Computer' AS scantype, MAX(LastScanned)
                        FROM tsysAdsischedule
                        WHERE scantype = 1 AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Active Directory Computer Path' AS scantype, MAX(LastScanned)
                        FROM tsysAdsischedule
                        WHERE scantype = 2 AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Active Directory User Path' AS scantype, MAX(LastScanned)
                        FROM tsysUserSchedule
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Windows Computer (Eventlog only)' AS scantype, MAX(LastScanned)
                        FROM tsyslogschedule
                        WHERE scantype = 1 AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'Active Directory Path (Eventlog only)' AS scantype, MAX(LastScanned)
                        FROM tsyslogschedule
                        WHERE scantype = 2 AND Servername = @ScanServer
                        UNION ALL
                        SELECT 'AWS Region' AS scantype, MAX(Lastscanned)
                        FROM tsysAWSScanningRegion
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Office 365' AS scantype, MAX(Lastscanned)
                        FROM tsysO365ScanningTarget
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Azure' AS scantype, MAX(Lastscanned)
                        FROM tsysAzureScanningTarget
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Intune' AS scantype, MAX(Lastscanned)
                        FROM tsysIntuneScanningTarget
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'Chrome OS' AS scantype, MAX(LastScanned)
                        FROM tsysChromeOsScanningTarget
                        WHERE ServerName = @ScanServer
                        UNION ALL
                        SELECT 'AirWatch' AS scantype, MAX(Lastscanned)
                        FROM tsysAirWatchScanningTarget
                        WHERE Servername = @ScanServer
                        UNION ALL
                        SELECT 'SCCM' AS scantype, MAX(LastScanned)
                        FROM tsysSccmScanningTarget
                        WHERE ServerName = @ScanServer
                    ) AS scope
                    WHERE scope.LastScanned IS NOT NULL
                    ORDER BY LastScanned DESC;
                    ";

            return Database.SqlQuery<ScanningTargetInfo>(query,
                new SqlParameter("ScanServer", asServerName))
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Subtracting a later UtcNow from the fetched GetDate() makes the difference fall slightly
        /// short. A server at UTC+2 yields about 1:59:59, which truncates to 119 minutes, and the
        /// +1 for a clock ahead of UTC restores 120. A server at UTC-5 yields about -5:00:00, which
        /// is -300 with no adjustment.
        /// </summary>
        private async Task<int> GetDatabaseTimeDiffAsync()
        {
            // After the first call the cached offset is returned, so the value stays fixed for
            // this context's lifetime.
            if (_datetimeDiff.HasValue)
                return _datetimeDiff.GetValueOrDefault();

            var dbTime = await Database.SqlQuery<DateTime>("SELECT GetDate()").FirstOrDefaultAsync();
            var timeDiff = dbTime.Subtract(DateTime.UtcNow);
            _datetimeDiff = (timeDiff.Hours * 60) + timeDiff.Minutes;
            if (DateTime.UtcNow < dbTime)
                _datetimeDiff = _datetimeDiff + 1;

            return _datetimeDiff.GetValueOrDefault();
        }
    }
}
