/*
 * Builds lazy sequences of AssetScanInfo for a scheduled scan from three sources: an asset group
 * (dynamic or static), a discovery method, or a custom asset report checked against the current
 * inventory. Every method is an iterator, so no query runs until the caller starts enumerating.
 * The passed connection must stay usable until enumeration finishes. Each result row is mapped
 * from the same four columns, and a description naming the source is attached.
 */
using System.Data;
using System.Collections.Generic;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Extensions;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.BaseClasses;
using PrineMex.BL.Scanning;
using PrineMex.DL.Repositories;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public partial class TsysAssetGroupScanCachedRow : CachedSchedule, ICachedData<int>
    {
        /// <summary>
        /// Resolves the group from this row's ID, then loads its assets with a query that depends
        /// on whether the group is dynamic.
        /// </summary>
        public IEnumerable<AssetScanInfo> GetAssetsToScan(IDbConnection connection)
        {
            var info = TblAssetGroups.GetData(ID);
            DataTable data = null;
            // Dynamic groups have no stored membership, so the repository builds their asset list
            // at run time from the group's criteria.
            if (info.Dynamic)
            {
                data = new DynamicGroupRepository().Querybuilder(info.ID, ThisServer, connection, 0, true, false);
            }
            else
            {
                // Static groups are read directly from tAssets by group id, limited to active
                // assets that also pass the State and Scanned filters in the query.
                data = DB.Instance.ExecuteDataset(connection, "SELECT * FROM tAssets WHERE (tAssets.Active=1) AND (tAssets.State<>8) AND (tAssets.Scanned<=1) and tAssets.assetgroupid=@AssetGroupid", DB.Instance.NewDBParameter("@ThisServer", ThisServer), DB.Instance.NewDBParameter("@AssetGroupid", info.ID));
            }
            foreach (DataRow dr in data.Rows)
            {
                AssetScanInfo ascaninfo = new AssetScanInfo()
                {
                    AssetID = dr["AssetID"].FixDbNullInt(),
                    IPAddress = dr["IPAddress"].FixDbNull<string>(),
                    DNSName = dr["AssetName"].FixDbNull<string>(),
                    Assettype = (AssetTypes)dr["AssetType"].FixDbNullInt(),
                    ScanMethodDescription = "Scanning group: " + info.ID + " " + info.Name + (info.Dynamic ? " (Dynamic)" : string.Empty)
                };
                yield return ascaninfo;
            }
            yield break;
        }

        /// <summary>
        /// Returns the assets found by one discovery method, choosing the query by the method id.
        /// </summary>
        public IEnumerable<AssetScanInfo> GetDiscoveredAssetsToScan(int assetDiscoveryMethodId, IDbConnection idbConnection)
        {
            DataTable assetDiscoveryRows;
            // Id 71 is routed to the PowerShell-discovered query. That query gets a fixed
            // parameter value of 52 rather than the passed id, though the description below still
            // shows the passed id.
            if (assetDiscoveryMethodId == 71)
            {
                assetDiscoveryRows = DB.Instance.ExecuteDataset(idbConnection, SQL.PowerShellDiscoveredTableSELECT, DB.Instance.NewDBParameter("@ThisServer", ThisServer), DB.Instance.NewDBParameter("@assetdiscoverymethodid", 52));
            }
            else
            {
                assetDiscoveryRows = DB.Instance.ExecuteDataset(idbConnection, SQL.TsysDiscoveredAssetSELECT, DB.Instance.NewDBParameter("@ThisServer", ThisServer), DB.Instance.NewDBParameter("@assetdiscoverymethodid", assetDiscoveryMethodId));
            }
            foreach (DataRow dr in assetDiscoveryRows.Rows)
            {
                AssetScanInfo ascaninfo = new AssetScanInfo()
                {
                    AssetID = dr["AssetID"].FixDbNullInt(),
                    IPAddress = dr["IPAddress"].FixDbNull<string>(),
                    DNSName = dr["AssetName"].FixDbNull<string>(),
                    Assettype = (AssetTypes)dr["AssetType"].FixDbNullInt(),
                    ScanMethodDescription = "Scanning assets discovered with discovery method: " + assetDiscoveryMethodId.ToString()
                };
                yield return ascaninfo;
            }
            yield break;
        }

        /// <summary>
        /// Yields inventory details for each asset id in the custom report. A null or empty report
        /// name, or a report with no rows, yields nothing.
        /// </summary>
        public IEnumerable<AssetScanInfo> GetAssetsToScan(string customAssetReport, IDbConnection connection)
        {
            var assetsToScan = new List<int>();
            var currentAssets = new List<int>();
            if (!string.IsNullOrEmpty(customAssetReport))
            {
                var sql = DB.Instance.GetReportSQL(customAssetReport);
                var customAssets = DB.Instance.ExecuteDataset(connection, sql);

                // The inventory query runs only when the report returned at least one row.
                if (customAssets.Rows.Count > 0)
                {
                    var currentInventory = DB.Instance.ExecuteDataset(connection, SQL.TAssetSELECTextended, DB.Instance.NewDBParameter("@ThisServer", ThisServer));

                    foreach (DataRow dr in currentInventory.Rows)
                    {
                        currentAssets.Add(dr["AssetID"].FixDbNullInt());
                    }

                    foreach (DataRow dr in customAssets.Rows)
                    {
                        assetsToScan.Add(dr["AssetID"].FixDbNullInt());
                    }

                    // Output follows the report's order, and report ids missing from the inventory
                    // are dropped. For example, report ids 5, 3, 5 against an inventory holding 3
                    // and 5 yield 5, 3, 5.
                    foreach (var assetToScan in assetsToScan)
                    {
                        foreach (DataRow dr in currentInventory.Rows)
                        {
                            if (dr["AssetID"].FixDbNullInt() == assetToScan)
                            {
                                AssetScanInfo ascaninfo = new AssetScanInfo()
                                {
                                    AssetID = dr["AssetID"].FixDbNullInt(),
                                    IPAddress = dr["IPAddress"].FixDbNull<string>(),
                                    DNSName = dr["AssetName"].FixDbNull<string>(),
                                    Assettype = (AssetTypes)dr["AssetType"].FixDbNullInt(),
                                    ScanMethodDescription = "Scanning asset report " + customAssetReport
                                };
                                yield return ascaninfo;

                                // Stops at the first matching inventory row, so each report entry
                                // yields at most one result.
                                break;
                            }
                        }
                    }
                }
            }

            yield break;
        }
    }
}
