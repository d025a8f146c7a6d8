/*
 * Holds the SQL text the status code runs against the database as string constants with no
 * parameters. DatabaseQuery reports the size and free space of the current database, plus the
 * instance name and version, in one row. AssetServerInfoQuery returns one row per scanning server.
 * The five private constants are per-server aggregates whose text is repeated inline as derived
 * tables inside AssetServerInfoQuery, so an edit to one copy must be mirrored in the other for the
 * two to agree. Time windows use GETDATE(), so they follow the database server's local clock.
 */
namespace PrineMex.Status.Data.Database;

/// <summary>
/// Static container with no state; every member is fixed query text.
/// </summary>
public static class Queries
{
    /// <summary>
    /// sys.database_files sizes are counted in 8 KB pages, so dividing by 128 gives megabytes. SIZE
    /// / 128 is integer division per file, so a 1,300-page file counts as 10 MB, not 10.16.
    /// AvailableSize instead divides by 128.0 and subtracts the pages FILEPROPERTY reports as used,
    /// truncating only once at the final cast: 1,280 pages with 640 used gives 10.0 - 5.0 = 5 MB.
    /// The sums cover only the database the connection is currently using, and aggregating without
    /// GROUP BY yields a single row.
    /// </summary>
    public const string DatabaseQuery = @"
                    SELECT CAST(SUM(SIZE / 128) AS INT) AS 'Size' ,
                    CAST(SUM(SIZE / 128.0 - CAST(FILEPROPERTY(name, 'SpaceUsed') AS int) / 128.0) AS INT) AS 'AvailableSize',
                    @@servername as InstanceName,
                    @@version as Details
                    FROM sys.database_files";

    /// <summary>
    /// Picks, for each scan server, its most recent scan and the kind of target scanned. Each UNION
    /// ALL branch tags rows from one schedule or target table with a fixed label, and
    /// tsysAssetGroupScan, tsysAdsischedule and tsyslogschedule are each split into separate labels
    /// by their Type or scantype column. Rows with a NULL time are dropped before numbering.
    /// ROW_NUMBER ordered by LastScanned DESC then keeps row 1 per server, so a server whose every
    /// time is NULL gets no row, and two equal latest times leave the choice between them
    /// unspecified.
    /// </summary>
    private const string LastScannedQuery =
        @"
        select Servername, LastScanned, b.Name 
        from
        (
	        SELECT LastScanned AS LastScanned, Servername, ISNULL(scantype, '') AS [Name], ROW_NUMBER() OVER (PARTITION BY ServerName ORDER BY LastScanned DESC) AS RowNum
            FROM
            (
                SELECT 'Active Directory Domain' AS scantype, LastScanned AS LastScanned, Servername
                FROM tsysASDomains
                UNION ALL
                SELECT 'Workgroup' AS scantype, LastScanned AS LastScanned, Servername
                FROM tsysASWorkgroups
                UNION ALL
                SELECT 'IP Range' AS scantype, LastIPscan AS LastScanned, Servername
                FROM tsysIPScanRanges
		        UNION ALL
		        SELECT 'Asset Group' AS scantype, LastAssetTypescan AS LastScanned, Servername
                FROM tsysAssetGroupScan
                WHERE tsysAssetGroupScan.Type = '1' 
                UNION ALL
                SELECT 'Asset Type' AS scantype, LastAssetTypescan AS LastScanned, Servername
                FROM tsysAssetGroupScan
                WHERE tsysAssetGroupScan.Type = '2'
                UNION ALL
                SELECT 'Asset Report' AS scantype, LastAssetTypescan AS LastScanned, Servername
                FROM tsysAssetGroupScan
                WHERE tsysAssetGroupScan.Type = '3'
                UNION ALL
                SELECT 'Windows Computer' AS scantype, LastScanned, Servername
                FROM tsysAdsischedule
                WHERE scantype = 1 
                UNION ALL
                SELECT 'Active Directory Computer Path' AS scantype, LastScanned, Servername
                FROM tsysAdsischedule
                WHERE scantype = 2 
                UNION ALL
                SELECT 'Active Directory User Path' AS scantype, LastScanned, Servername
                FROM tsysUserSchedule
                UNION ALL
                SELECT 'Windows Computer (Eventlog only)' AS scantype, LastScanned, Servername
                FROM tsyslogschedule
                WHERE scantype = 1 
                UNION ALL
                SELECT 'Active Directory Path (Eventlog only)' AS scantype, LastScanned, Servername
                FROM tsyslogschedule
                WHERE scantype = 2 
                UNION ALL
                SELECT 'AWS Region' AS scantype, Lastscanned, Servername
                FROM tsysAWSScanningRegion
                UNION ALL
                SELECT 'Office 365' AS scantype, Lastscanned, Servername
                FROM tsysO365ScanningTarget
                UNION ALL
                SELECT 'Azure' AS scantype, Lastscanned, Servername
                FROM tsysAzureScanningTarget
                UNION ALL
                SELECT 'Intune' AS scantype, Lastscanned, Servername
                FROM tsysIntuneScanningTarget
                UNION ALL
                SELECT 'Chrome OS' AS scantype, LastScanned, Servername
                FROM tsysChromeOsScanningTarget
                UNION ALL
                SELECT 'AirWatch' AS scantype, Lastscanned, Servername
                FROM tsysAirWatchScanningTarget                        
                UNION ALL
                SELECT 'SCCM' AS scantype, LastScanned, Servername
                FROM tsysSccmScanningTarget
            ) AS scope
            WHERE scope.LastScanned IS NOT NULL
        ) b
        where RowNum = 1";

    /// <summary>
    /// Counts distinct assets per scan server first seen in the 30 days before GETDATE(), excluding
    /// asset type 66. The inner joins drop assets lacking a tblAssetCustom or tsysAssetTypes row,
    /// while the left join to tsysIPLocations filters nothing. A server with no such assets yields
    /// no row rather than a zero.
    /// </summary>
    private const string NewAssetsQuery =
        @"
            SELECT count(distinct tblAssets.AssetID) as newAssetsLast30Days, Scanserver
	        FROM tblAssets   
	        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID   
	        LEFT OUTER JOIN tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID   
	        INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType  
	        WHERE (tblAssets.Firstseen > DATEADD(DAY, -30, GETDATE())) AND (tblAssets.Assettype <> 66)
	        group by Scanserver";

    /// <summary>
    /// Uses the same joins and grouping as NewAssetsQuery but has no date window and no asset-type
    /// exclusion, so assets of any type and age are counted.
    /// </summary>
    private const string TotalAssetsQuery =
        "SELECT count(distinct tblAssets.AssetID) AS totalScannedAssets, Scanserver\r\n\t                        FROM tblAssets   \r\n\t                        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID   \r\n\t                        LEFT OUTER JOIN tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID   \r\n\t                        INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType group by Scanserver";

    /// <summary>
    /// Counts rows in tsysCurrentScans per scan server; servers with nothing in that table are
    /// absent from the result.
    /// </summary>
    private const string IsScanningQuery =
        "SELECT COUNT([ScanID]) As ScanningCount, Scanserver FROM tsysCurrentScans group by Scanserver";

    /// <summary>
    /// Counts assets with at least one error per scan server. DISTINCT makes an asset with several
    /// errors count once, and the join to tblAssets supplies Scanserver and drops errors whose
    /// AssetID matches no asset.
    /// </summary>
    private const string ScanningErrorsQuery =
        "SELECT COUNT(DISTINCT e.AssetId) AS errorCount, Scanserver\r\n\t                        FROM tblErrors e \r\n\t                        JOIN tblAssets a ON a.AssetID = e.AssetID \r\n\t                        group by Scanserver";

    /// <summary>
    /// Builds one row per tsysASServers entry by left-joining the per-server aggregates above, so a
    /// server missing from any of them still appears, with NULL in that column instead of 0.
    /// IsPrimary is 1 when some tsyscloudconfiguration row names the server. IsUp compares
    /// Servicelastpolled with 90 seconds before GETDATE(), since s means seconds in DATEADD: polled
    /// 60 seconds ago gives 1, 120 seconds ago gives 0. LastScannedAt and LastScannedMessage carry
    /// the latest scan time and its target label.
    /// </summary>
    public static readonly string AssetServerInfoQuery = @"
                        SELECT s.Servername AS ScanServerName, Version as ScanServerVersion, case when c.CloudConfigurationId is null then 0 else 1 end as 'IsPrimary', 
                        new.newAssetsLast30Days as NewAssetsLast30Days, total.totalScannedAssets as TotalScannedAssets, 
                        case when Servicelastpolled >= DATEADD(s, - 90, GETDATE()) then 1 else 0 end as 'IsUp', scanningCount.ScanningCount, errors.ErrorCount,
                        lastScanned.LastScanned as LastScannedAt, lastScanned.Name as LastScannedMessage
                        FROM tsysASServers s
                        LEFT JOIN tsyscloudconfiguration  c on c.ScanningServerName = s.Servername
                        LEFT JOIN (
            SELECT count(distinct tblAssets.AssetID) as newAssetsLast30Days, Scanserver
	        FROM tblAssets   
	        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID   
	        LEFT OUTER JOIN tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID   
	        INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType  
	        WHERE (tblAssets.Firstseen > DATEADD(DAY, -30, GETDATE())) AND (tblAssets.Assettype <> 66)
	        group by Scanserver) as new on new.Scanserver = s.Servername
                        LEFT JOIN (SELECT count(distinct tblAssets.AssetID) AS totalScannedAssets, Scanserver
	                        FROM tblAssets   
	                        INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID   
	                        LEFT OUTER JOIN tsysIPLocations ON tblAssets.LocationID = tsysIPLocations.LocationID   
	                        INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType group by Scanserver) as total on total.Scanserver = s.Servername
                        LEFT JOIN (SELECT COUNT([ScanID]) As ScanningCount, Scanserver FROM tsysCurrentScans group by Scanserver) as scanningCount on scanningCount.Scanserver = s.Servername
                        LEFT JOIN (SELECT COUNT(DISTINCT e.AssetId) AS errorCount, Scanserver
	                        FROM tblErrors e 
	                        JOIN tblAssets a ON a.AssetID = e.AssetID 
	                        group by Scanserver) as errors on errors.Scanserver = s.Servername
                        LEFT JOIN (
        select Servername, LastScanned, b.Name 
        from
        (
	        SELECT LastScanned AS LastScanned, Servername, ISNULL(scantype, '') AS [Name], ROW_NUMBER() OVER (PARTITION BY ServerName ORDER BY LastScanned DESC) AS RowNum
            FROM
            (
                SELECT 'Active Directory Domain' AS scantype, LastScanned AS LastScanned, Servername
                FROM tsysASDomains
                UNION ALL
                SELECT 'Workgroup' AS scantype, LastScanned AS LastScanned, Servername
                FROM tsysASWorkgroups
                UNION ALL
                SELECT 'IP Range' AS scantype, LastIPscan AS LastScanned, Servername
                FROM tsysIPScanRanges
		        UNION ALL
		        SELECT 'Asset Group' AS scantype, LastAssetTypescan AS LastScanned, Servername
                FROM tsysAssetGroupScan
                WHERE tsysAssetGroupScan.Type = '1' 
                UNION ALL
                SELECT 'Asset Type' AS scantype, LastAssetTypescan AS LastScanned, Servername
                FROM tsysAssetGroupScan
                WHERE tsysAssetGroupScan.Type = '2'
                UNION ALL
                SELECT 'Asset Report' AS scantype, LastAssetTypescan AS LastScanned, Servername
                FROM tsysAssetGroupScan
                WHERE tsysAssetGroupScan.Type = '3'
                UNION ALL
                SELECT 'Windows Computer' AS scantype, LastScanned, Servername
                FROM tsysAdsischedule
                WHERE scantype = 1 
                UNION ALL
                SELECT 'Active Directory Computer Path' AS scantype, LastScanned, Servername
                FROM tsysAdsischedule
                WHERE scantype = 2 
                UNION ALL
                SELECT 'Active Directory User Path' AS scantype, LastScanned, Servername
                FROM tsysUserSchedule
                UNION ALL
                SELECT 'Windows Computer (Eventlog only)' AS scantype, LastScanned, Servername
                FROM tsyslogschedule
                WHERE scantype = 1 
                UNION ALL
                SELECT 'Active Directory Path (Eventlog only)' AS scantype, LastScanned, Servername
                FROM tsyslogschedule
                WHERE scantype = 2 
                UNION ALL
                SELECT 'AWS Region' AS scantype, Lastscanned, Servername
                FROM tsysAWSScanningRegion
                UNION ALL
                SELECT 'Office 365' AS scantype, Lastscanned, Servername
                FROM tsysO365ScanningTarget
                UNION ALL
                SELECT 'Azure' AS scantype, Lastscanned, Servername
                FROM tsysAzureScanningTarget
                UNION ALL
                SELECT 'Intune' AS scantype, Lastscanned, Servername
                FROM tsysIntuneScanningTarget
                UNION ALL
                SELECT 'Chrome OS' AS scantype, LastScanned, Servername
                FROM tsysChromeOsScanningTarget
                UNION ALL
                SELECT 'AirWatch' AS scantype, Lastscanned, Servername
                FROM tsysAirWatchScanningTarget                        
                UNION ALL
                SELECT 'SCCM' AS scantype, LastScanned, Servername
                FROM tsysSccmScanningTarget
            ) AS scope
            WHERE scope.LastScanned IS NOT NULL
        ) b
        where RowNum = 1) as lastScanned on lastScanned.Servername = s.Servername";
}
