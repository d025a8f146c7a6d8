namespace PrineMex.DL.Repositories;

/// <summary>
/// Names of the SQL parameters the repositories' raw SQL binds.
/// </summary>
internal static class ParameterNames
{
    public const string ParamScanServerName = "@ScanServerName";
    public const string Name = "Name";
}

/// <summary>
/// SQL that AsServerRepository runs outside EF: the per-server parts of the status queries of
/// PrineMex.Status (Data/Database/Queries.cs), for the server in @ScanServerName.
/// </summary>
internal static class IAsServerRepositoryQueries
{
    /// <summary>
    /// One row: the assets first seen in the last 30 days (type 66 excluded), then all scanned
    /// assets of the server.
    /// </summary>
    public const string GetTotalScannedAndLast30DaysScannedByServerQuery = @"
SELECT
    (SELECT COUNT(DISTINCT tblAssets.AssetID)
     FROM tblAssets
     INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID
     INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
     WHERE tblAssets.Firstseen > DATEADD(DAY, -30, GETDATE()) AND tblAssets.Assettype <> 66
       AND tblAssets.Scanserver = @ScanServerName) AS NewAssetsLast30Days,
    (SELECT COUNT(DISTINCT tblAssets.AssetID)
     FROM tblAssets
     INNER JOIN tblAssetCustom ON tblAssets.AssetID = tblAssetCustom.AssetID
     INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
     WHERE tblAssets.Scanserver = @ScanServerName) AS TotalScannedAssets";

    /// <summary>
    /// One row per scan type of the server: the type's name and when it last ran.
    /// </summary>
    public const string GetScanServerLastScannedDateAndTypeQuery = @"
SELECT scantype, MAX(LastScanned) AS LastScanned
FROM
(
    SELECT 'Active Directory Domain' AS scantype, LastScanned, Servername FROM tsysASDomains
    UNION ALL SELECT 'Workgroup', LastScanned, Servername FROM tsysASWorkgroups
    UNION ALL SELECT 'IP Range', LastIPscan, Servername FROM tsysIPScanRanges
    UNION ALL SELECT 'Asset Group', LastAssetTypescan, Servername FROM tsysAssetGroupScan WHERE tsysAssetGroupScan.Type = '1'
    UNION ALL SELECT 'Asset Type', LastAssetTypescan, Servername FROM tsysAssetGroupScan WHERE tsysAssetGroupScan.Type = '2'
    UNION ALL SELECT 'Asset Report', LastAssetTypescan, Servername FROM tsysAssetGroupScan WHERE tsysAssetGroupScan.Type = '3'
    UNION ALL SELECT 'Windows Computer', LastScanned, Servername FROM tsysAdsischedule WHERE scantype = 1
    UNION ALL SELECT 'Active Directory Computer Path', LastScanned, Servername FROM tsysAdsischedule WHERE scantype = 2
    UNION ALL SELECT 'Active Directory User Path', LastScanned, Servername FROM tsysUserSchedule
    UNION ALL SELECT 'Windows Computer (Eventlog only)', LastScanned, Servername FROM tsyslogschedule WHERE scantype = 1
    UNION ALL SELECT 'Active Directory Path (Eventlog only)', LastScanned, Servername FROM tsyslogschedule WHERE scantype = 2
    UNION ALL SELECT 'AWS Region', Lastscanned, Servername FROM tsysAWSScanningRegion
    UNION ALL SELECT 'Office 365', Lastscanned, Servername FROM tsysO365ScanningTarget
    UNION ALL SELECT 'Azure', Lastscanned, Servername FROM tsysAzureScanningTarget
    UNION ALL SELECT 'Intune', Lastscanned, Servername FROM tsysIntuneScanningTarget
    UNION ALL SELECT 'Chrome OS', LastScanned, Servername FROM tsysChromeOsScanningTarget
    UNION ALL SELECT 'AirWatch', Lastscanned, Servername FROM tsysAirWatchScanningTarget
    UNION ALL SELECT 'SCCM', LastScanned, Servername FROM tsysSccmScanningTarget
) AS scope
WHERE scope.Servername = @ScanServerName
GROUP BY scantype";
}
