/*
 * Provides three ways to choose which assets to scan, each a nested AssetScanSource whose
 * GetAssets yields one AssetScanInfo per selected asset on the owner's server. The sources select
 * by asset group (built dynamically or read as a static membership), by scan method, or by a
 * report whose AssetIDs are matched against the server's assets. Each source keeps a reference to
 * its owning cached row to read ThisServer and, for groups, TblAssetGroups. The GetAssets methods
 * are iterators, so the queries run only when the result is enumerated.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using PrineMex.DL.Repositories;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

using System.Data;

namespace PrineMex.BL.DatabaseCache
{
    public partial class TsysAssetGroupScanCachedRow : CachedSchedule, ICachedData<int>
    {
        #region Methods

        /// <summary>
        /// Selects the assets that belong to one asset group, identified by its link ID.
        /// </summary>
        private sealed class AssetGroupSource : AssetScanSource
        {
            private readonly int _assetGroupLinkId;
            private readonly TsysAssetGroupScanCachedRow _owner;

            public AssetGroupSource(TsysAssetGroupScanCachedRow owner, int assetGroupLinkId)
            {
                _owner = owner;
                _assetGroupLinkId = assetGroupLinkId;
            }

            public override IEnumerable<AssetScanInfo> GetAssets(IDbConnection connection)
            {
                // The group row is looked up at enumeration time, so it reflects the cache's
                // contents at that moment.
                var row = _owner.TblAssetGroups.GetData(_assetGroupLinkId);

                DataTable assetTable;

                // build the asset group based on the query (for dynamic groups), or the asset table (for static groups)
                if (row.Dynamic)
                {
                    // Dynamic groups are built by the repository's query builder, which does not
                    // receive the connection passed to GetAssets.
                    assetTable = new DynamicGroupRepository().Querybuilder(row.ID, _owner.ThisServer, 0, true);
                }
                else
                {
                    // Static groups are the server's assets whose AssetGroupLinkID equals the
                    // group's ID.
                    assetTable = DB.Instance.ExecuteDataset(connection, @"SELECT * FROM tblAssets WHERE Server = @SERVER AND AssetGroupLinkID = @AssetGroupLinkID", DB.Instance.NewDBParameter(@"SERVER", _owner.ThisServer), DB.Instance.NewDBParameter(@"AssetGroupLinkID", row.ID));
                }


                // Whichever path ran, the table must contain the columns AssetID, IPAddress,
                // DNSName and Assettype. The description reads, for example, "Assetgroup 5:
                // Servers (dynamic group)".
                foreach (DataRow dataRow in assetTable.Rows)
                {
                    yield return new AssetScanInfo()
                    {
                        AssetID = Utils.FixDbNull<int>(dataRow[@"AssetID"]),
                        IPAddress = Utils.FixDbNull<string>(dataRow[@"IPAddress"]),
                        DNSName = Utils.FixDbNull<string>(dataRow[@"DNSName"]),
                        Assettype = (AssetTypes)Utils.FixDbNull<int>(dataRow[@"Assettype"]),
                        ScanMethodDescription = @"Assetgroup " + row.ID + ": " + row.Name + (row.Dynamic ? @" (dynamic group)" : "")
                    };
                }
            }
        }

        /// <summary>
        /// Selects assets by the numeric scan method recorded in tblAssets.IDMethod.
        /// </summary>
        private sealed class ScanMethodSource : AssetScanSource
        {
            private readonly int _scanMethod;
            private readonly TsysAssetGroupScanCachedRow _owner;

            public ScanMethodSource(TsysAssetGroupScanCachedRow owner, int scanMethod)
            {
                _owner = owner;
                _scanMethod = scanMethod;
            }

            public override IEnumerable<AssetScanInfo> GetAssets(IDbConnection connection)
            {
                DataTable table = new System.Data.DataTable();
                // Scan method 71 is handled apart from the others: it takes every asset on the
                // server with NetworkDevice = 0, whatever its IDMethod.
                if (_scanMethod == 71)
                {
                    table = DB.Instance.ExecuteDataset(connection, @"SELECT * FROM tblAssets WHERE Server = @SERVER AND NetworkDevice = 0", DB.Instance.NewDBParameter(@"SERVER", _owner.ThisServer), DB.Instance.NewDBParameter(@"IDMethod", 52));
                }
                else
                {
                    // For any other method, the selection is the server's assets whose IDMethod
                    // equals the requested value. For example, 52 yields the description
                    // "ScanMethod 52".
                    table = DB.Instance.ExecuteDataset(connection, @"SELECT * FROM tblAssets WHERE Server = @SERVER AND (IDMethod = @IDMethod OR (IDMethod < 82 AND @IDMethod = 71 AND IDMethod != 0))", DB.Instance.NewDBParameter(@"SERVER", _owner.ThisServer), DB.Instance.NewDBParameter(@"IDMethod", _scanMethod));
                }

                foreach (DataRow dataRow in table.Rows)
                {
                    yield return new AssetScanInfo()
                    {
                        AssetID = Utils.FixDbNull<int>(dataRow[@"AssetID"]),
                        IPAddress = Utils.FixDbNull<string>(dataRow[@"IPAddress"]),
                        DNSName = Utils.FixDbNull<string>(dataRow[@"DNSName"]),
                        Assettype = (AssetTypes)Utils.FixDbNull<int>(dataRow[@"Assettype"]),
                        ScanMethodDescription = @"ScanMethod " + _scanMethod
                    };
                }
            }
        }

        /// <summary>
        /// Selects assets from the result of a report, identified by a string ID.
        /// </summary>
        private sealed class ReportGroupSource : AssetScanSource
        {
            private readonly string _assetGroupLinkId;
            private readonly TsysAssetGroupScanCachedRow _owner;

            public ReportGroupSource(TsysAssetGroupScanCachedRow owner, string assetGroupLinkId)
            {
                _owner = owner;
                _assetGroupLinkId = assetGroupLinkId;
            }

            public override IEnumerable<AssetScanInfo> GetAssets(IDbConnection connection)
            {
                var idsInAssetGroup = new List<int>();
                var assetTable = new List<int>();

                // A null or empty ID makes the iterator end without yielding anything.
                if (!string.IsNullOrEmpty(_assetGroupLinkId)) // If an asset group is specified, use that group
                {
                    // The report's SQL is fetched by ID and run on the caller's connection. Its
                    // result must include an AssetID column.
                    var tsql = DB.Instance.GetReportSQL(_assetGroupLinkId);
                    var query = DB.Instance.ExecuteDataset(connection, tsql);

                    // If the report returns no rows, nothing is yielded and the server's assets
                    // are never loaded.
                    if (query.Rows.Count > 0)
                    {
                        var rows = DB.Instance.ExecuteDataset(connection, @"SELECT * FROM tblAssets WHERE Server = @SERVER", DB.Instance.NewDBParameter(@"SERVER", _owner.ThisServer));

                        foreach (DataRow dataRow in rows.Rows)
                        {
                            idsInAssetGroup.Add(Utils.FixDbNull<int>(dataRow[@"AssetID"]));
                        }

                        foreach (DataRow dataRow in query.Rows)
                        {
                            assetTable.Add(Utils.FixDbNull<int>(dataRow[@"AssetID"]));
                        }


                        // Report IDs are walked in report order, and each one is searched for
                        // among the server's assets. IDs not found on this server are skipped, and
                        // an ID repeated in the report is yielded again. For example, if the
                        // report returns 3, 7, 3 and the server has assets 3 and 5, the output is
                        // asset 3 twice.
                        foreach (var ID in assetTable)
                        {
                            foreach (DataRow dataRow in rows.Rows)
                            {
                                var AssetId = Utils.FixDbNull<int>(dataRow[@"AssetID"]);
                                if (AssetId == ID)
                                {
                                    yield return new AssetScanInfo
                                    {
                                        AssetID = Utils.FixDbNull<int>(dataRow[@"AssetID"]),
                                        IPAddress = Utils.FixDbNull<string>(dataRow[@"IPAddress"]),
                                        DNSName = Utils.FixDbNull<string>(dataRow[@"DNSName"]),
                                        Assettype = (AssetTypes)Utils.FixDbNull<int>(dataRow[@"Assettype"]),
                                        ScanMethodDescription = @"Specific Asset Group " + _assetGroupLinkId
                                    };
                                    // Stops after the first matching server row, so one report ID
                                    // yields at most one asset.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
