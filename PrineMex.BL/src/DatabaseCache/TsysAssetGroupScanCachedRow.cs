/*
 * Three private scan strategies each turn a database query into a lazy sequence of AssetScanInfo
 * records for this server: assets of one asset group, assets returned by a report, or assets of
 * one asset type. Each GetRange works through the caller's connection. Because the methods are
 * iterators, no query runs until enumeration begins, so the connection must stay open until
 * enumeration ends. The fields scanConfig, assetId, workgroup and assetTypeId are set elsewhere in
 * these partial classes.
 */
using System.Data;

using PrineMex.BL.Deployment;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public partial class TsysAssetGroupScanCachedRow : CachedSchedule, ICachedData<int>
{
    private sealed partial class AssetGroupScanRowsIterator : IScanStrategy
    {
        public IEnumerable<AssetScanInfo> GetRange(IDbConnection connection)
        {
            // The group record is found by the assetId field. Its Dynamic flag picks the query,
            // and its Id and Name go into every description.
            var agcr = scanConfig.TblAssetGroups.GetData(assetId);
            DataTable dtAssets;
            if (agcr.Dynamic)
            {
                // Dynamic groups get their members from the query builder for this server rather
                // than from a stored list.
                dtAssets = new DynamicGroupRepository().Querybuilder(agcr.Id, scanConfig.ThisServer, connection, 0, true, false);
            }
            else
            {
                // Static groups use the stored procedure, keyed by this server and the group Id.
                dtAssets = DB.Instance.ExecuteDataset(connection, "sys_GetAssetsForAssetgroupScan",
                    DB.Instance.NewDBParameter("ThisServer", scanConfig.ThisServer), DB.Instance.NewDBParameter("AssetGroupID", agcr.Id));
            }
            foreach (DataRow dr in dtAssets.Rows)
            {
                // One record per returned row. For group 5 named Servers, not dynamic, the
                // description reads "[Asset group scan] Assetgroupid: 5 Assetgroupname: Servers
                // Scan Type: Static".
                yield return new AssetScanInfo
                {
                    AssetID = Utils.FixDbNullInt(dr["assetid"]),
                    IPAddress = Utils.FixDbNull<string>(dr["IPAddress"]),
                    DNSName = Utils.FixDbNull<string>(dr["DNSName"]),
                    Assettype = (AssetTypes)Utils.FixDbNullInt(dr["assettype"]),
                    ScanMethodDescription = "[Asset group scan] Assetgroupid: " + agcr.Id.ToString() + " Assetgroupname: " + agcr.Name + " Scan Type: " +
                       (agcr.Dynamic ? "Dynamic" : "Static")
                };
            }
        }
    }

    private sealed partial class ReportScanRowsIterator : IScanStrategy
    {
        public IEnumerable<AssetScanInfo> GetRange(IDbConnection connection)
        {
            List<int> oids = [];
            // A null or empty workgroup yields an empty sequence with no query run.
            if (!string.IsNullOrEmpty(workgroup))
            {
                var sql = DB.Instance.GetReportSQL(workgroup);
                var dataTable = DB.Instance.ExecuteDataset(connection, sql);
                if (dataTable.Rows.Count > 0)
                {
                    // The retainable assets for this server are fetched only once, and only when
                    // the report returned rows.
                    var retainAssetsTbl = DB.Instance.ExecuteDataset(connection, "sys_GetAssetsThatCanBeRetained", DB.Instance.NewDBParameter("ThisServer", scanConfig.ThisServer));
                    foreach (DataRow dr in dataTable.Rows)
                    {
                        oids.Add(Utils.FixDbNullInt(dr["assetid"]));
                    }
                    // Output follows report order. A report id with no retainable row is skipped,
                    // and an id listed twice in the report is yielded twice. Each report id scans
                    // the whole retain table.
                    foreach (int oid in oids)
                    {
                        foreach (DataRow dr in retainAssetsTbl.Rows)
                        {
                            if (Utils.FixDbNullInt(dr["assetid"]) == oid)
                            {
                                yield return new AssetScanInfo
                                {
                                    AssetID = Utils.FixDbNullInt(dr["assetid"]), //= oid by definition in where above
                                    IPAddress = Utils.FixDbNull<string>(dr["IPAddress"]),
                                    DNSName = Utils.FixDbNull<string>(dr["DNSName"]),
                                    Assettype = (AssetTypes)Utils.FixDbNullInt(dr["assettype"]),
                                    ScanMethodDescription = "[Report scope] " + workgroup
                                };
                                // Stops at the first matching retain row, so duplicate rows there
                                // give one record per report id.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    private sealed partial class AssetTypeScanRowsIterator : IScanStrategy
    {
        public IEnumerable<AssetScanInfo> GetRange(IDbConnection connection)
        {
            var assettable = new DataTable();
            // Type 71 is sent to the local-agent procedure with type 52, yet its description still
            // shows 71.
            if (assetTypeId == 71)
            {
                assettable = DB.Instance.ExecuteDataset(connection, "sys_GetAssetsForLocalAgentScan",
                 DB.Instance.NewDBParameter("ThisServer", scanConfig.ThisServer),
                 DB.Instance.NewDBParameter("@AssetTypeID", 52));
            }
            else
            {
                assettable = DB.Instance.ExecuteDataset(connection, "sys_GetAssetsForTypeScan",
               DB.Instance.NewDBParameter("ThisServer", scanConfig.ThisServer),
               DB.Instance.NewDBParameter("@AssetTypeID", assetTypeId));
            }
            foreach (DataRow dr in assettable.Rows)
            {
                // For assetTypeId 12 the description reads "[Asset type scan] Assettype: 12".
                yield return new AssetScanInfo
                {
                    AssetID = Utils.FixDbNullInt(dr["assetid"]),
                    IPAddress = Utils.FixDbNull<string>(dr["IPAddress"]),
                    DNSName = Utils.FixDbNull<string>(dr["DNSName"]),
                    Assettype = (AssetTypes)Utils.FixDbNullInt(dr["assettype"]),
                    ScanMethodDescription = "[Asset type scan] Assettype: " + assetTypeId.ToString()
                };
            }
        }
    }
}
