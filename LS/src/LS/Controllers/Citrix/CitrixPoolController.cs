/*
 * Reads the Citrix pool inventory and the hosts, guests, storages, networks, disk images,
 * templates and appliances under each pool. GetPoolsForWidget loads every pool, then calls the
 * internal ByPoolId helpers for each one with full=false, so each query selects only a few summary
 * columns. Most lookups reach deeper objects through subqueries nested from pool to host to
 * storage. Single-object lookups return the first row or null, and GetMasterHostAssetIdByAssetId
 * chains two of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using System.Data;
using LS.Models.Citrix;
using LS.Models;

namespace LS.Controllers.Citrix
{
    public class CitrixPoolController
    {
        /// <summary>
        /// Each flag adds one query per pool, and guests load only when hosts is also true, at one
        /// query per host. With all flags set, 2 pools of 3 hosts each cost 1 + 2 × (1 + 3 + 4) =
        /// 17 queries. Every collection is set, to an empty list when its flag is off, so callers
        /// need no null checks.
        /// </summary>
        public static List<CitrixPool> GetPoolsForWidget(bool hosts, bool guests, bool storages, bool networks, bool vdis, bool templates)
        {
            var pools = Utils.DataTableToList<CitrixPool>(DB.ExecuteDataset(@"SELECT PoolId, AssetID, Name FROM tblCitrixPool ORDER BY Name"));
            foreach (var pool in pools)
            {
                if (hosts == true)
                {
                    pool.Hosts = GetHostsByPoolId(pool.PoolId, false);
                    // The SQL already orders by Name, so ThenBy(IsMaster) only reorders hosts that
                    // share a name, sorting them by IsMaster ascending.
                    pool.Hosts = pool.Hosts.OrderBy(x => x.Name).ThenBy(x => x.IsMaster).ToList();

                    foreach (var host in pool.Hosts)
                    {
                        host.Guests = guests ? GetGuestsByHostId(host.HostId, false) : new List<CitrixGuest>();
                    }
                }
                else
                {
                    pool.Hosts = new List<CitrixHost>();
                }
                pool.Storages = storages ? GetStoragesByPoolId(pool.PoolId, false) : new List<CitrixStorage>();
                pool.Networks = networks ? GetNetworksByPoolId(pool.PoolId, false) : new List<CitrixNetwork>();
                pool.VirtualDiskImages = vdis ? GetVirtualDiskImagesByPoolId(pool.PoolId, false) : new List<CitrixVirtualDiskImage>();
                pool.Templates = templates ? GetTemplatesByPoolId(pool.PoolId, false) : new List<CitrixTemplate>();
            }
            return pools;
        }

        /// <summary>
        /// A two-argument call picks this overload. A one-argument call binds to the public
        /// GetStoragesByPoolId(int) below, because C# prefers the candidate that needs no default
        /// arguments. Storages of every host in the pool are returned, and the short form keeps
        /// Shared and HostId.
        /// </summary>
        internal static List<CitrixStorage> GetStoragesByPoolId(int poolId, bool full = true)
        {
            return Utils.DataTableToList<CitrixStorage>(DB.ExecuteDataset(
                @"SELECT " + (full ? "*" : "Name, VirtualAllocation, Shared, HostId") + " FROM tblCitrixStorage WHERE tblCitrixStorage.HostId IN (SELECT HostID FROM tblCitrixHost WHERE PoolId = @poolId) ORDER BY tblCitrixStorage.Name", DB.NewDBParameter("@poolId", poolId)));
        }

        internal static List<CitrixHost> GetHostsByPoolId(int poolId, bool full = true)
        {
            return Utils.DataTableToList<CitrixHost>(DB.ExecuteDataset(@"SELECT " + (full ? "*" : "HostId, AssetID, Name, IsMaster") + " FROM tblCitrixHost WHERE PoolId = @poolId ORDER BY Name", DB.NewDBParameter("@poolId", poolId)));
        }

        /// <summary>
        /// Only IsMaster = 1 rows qualify; if several do, the first by Name is returned.
        /// </summary>
        public static CitrixHost GetMasterHostByPoolId(int poolId, bool full=true)
        {
            DataTable result = DB.ExecuteDataset(@"SELECT " + (full ? "*" : "HostId, AssetID, Name, IsMaster") + " FROM tblCitrixHost WHERE PoolId = @poolId AND IsMaster = 1 ORDER BY Name", DB.NewDBParameter("@poolId", poolId));
            if (result.Rows.Count > 0)
            {
                return Utils.DataRowToObject<CitrixHost>(result.Rows[0]);
            }
            return null;
        }

        internal static List<CitrixGuest> GetGuestsByHostId(int hostId, bool full = true)
        {
            return Utils.DataTableToList<CitrixGuest>(DB.ExecuteDataset(@"SELECT " + (full ? "tblCitrixGuest.*" : "tblCitrixGuest.GuestId, tblCitrixGuest.AssetID, tblCitrixGuest.Name") + @", tsysAssetTypes.AssetTypeIcon16 AS Icon FROM tblCitrixGuest 
                                        INNER JOIN tblAssets ON tblAssets.AssetID = tblCitrixGuest.AssetID 
                                        INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                        WHERE HostId = @hostId ORDER BY Name", DB.NewDBParameter("@hostId", hostId)));
        }

        /// <summary>
        /// The left joins keep assets of the asset type filtered in the query that either have no
        /// host row or whose host's PoolId has no pool row. Name comes from AssetName, and Icon is
        /// the same fixed file name for every result.
        /// </summary>
        public static List<CitrixHost> GetXenserversWithMissingPool()
        {
            return Utils.DataTableToList<CitrixHost>(DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName AS Name, 'XENserver1_16.png' AS Icon FROM tblAssets 
                                        LEFT OUTER JOIN tblCitrixHost ON tblCitrixHost.AssetID = tblAssets.AssetID
                                        LEFT OUTER JOIN tblCitrixPool ON tblCitrixPool.PoolId = tblCitrixHost.PoolId WHERE Assettype = 52 
                                        AND tblCitrixPool.PoolId IS NULL ORDER BY tblAssets.AssetName"));
        }

        public static CitrixPool GetPoolByAssetId(int assetId)
        {
            DataTable result = DB.ExecuteDataset(@"SELECT * FROM tblCitrixPool WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
            if (result.Rows.Count > 0)
            {
                return Utils.DataRowToObject<CitrixPool>(result.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Filters on the PoolId stored in each interface row, without going through hosts.
        /// </summary>
        public static List<CitrixPhysicalInterface> GetPhysicalInterfacesByPoolId(int poolId)
        {
            return Utils.DataTableToList<CitrixPhysicalInterface>(DB.ExecuteDataset(@"SELECT * FROM tblCitrixPhysicalInterface WHERE PoolId = @poolId", DB.NewDBParameter("@poolId", poolId)));
        }

        public static List<CitrixVirtualInterface> GetVirtualInterfacesByPoolId(int poolId)
        {
            return Utils.DataTableToList<CitrixVirtualInterface>(DB.ExecuteDataset(@"SELECT * FROM tblCitrixVirtualInterface WHERE PoolId = @poolId", DB.NewDBParameter("@poolId", poolId)));
        }

        public static CitrixStorage GetStorageByStorageId(int storageId)
        {
            DataTable result = DB.ExecuteDataset(@"SELECT * FROM tblCitrixStorage WHERE StorageId = @storageId", DB.NewDBParameter("@storageId", storageId));
            if (result.Rows.Count > 0)
            {
                return Utils.DataRowToObject<CitrixStorage>(result.Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Returns the shared storages of only one host in the pool. That host is picked by TOP(1)
        /// without ORDER BY, so the query does not fix which one it is, and DISTINCT merges
        /// identical rows.
        /// </summary>
        public static List<CitrixStorage> GetStoragesByPoolId(int poolId)
        {
            return Utils.DataTableToList<CitrixStorage>(DB.ExecuteDataset(
                @"SELECT DISTINCT Name, Description, PhysicalSize, PhysicalUtilization, Type, ContentType, [Clustered], IsToolsStorage, LocalCache, Shared, 
                                       Tags, VirtualAllocation FROM tblCitrixStorage
                                       WHERE HostId IN (SELECT TOP(1) HostId FROM tblCitrixHost WHERE PoolId = @poolId ) 
                                       AND Shared = 1", DB.NewDBParameter("@poolId", poolId)));
        }

        internal static List<CitrixNetwork> GetNetworksByPoolId(int poolId, bool full=true)
        {
            return Utils.DataTableToList<CitrixNetwork>(DB.ExecuteDataset(@"SELECT " + (full ? "*" : "Name, NetworkId") + " FROM tblCitrixNetwork WHERE PoolId = @poolId ORDER BY Name", DB.NewDBParameter("@poolId", poolId)));
        }

        internal static List<CitrixTemplate> GetTemplatesByPoolId(int poolId, bool full = true)
        {
            return Utils.DataTableToList<CitrixTemplate>(DB.ExecuteDataset(@"SELECT " + (full ? "*" : "Name" ) + " FROM tblCitrixTemplate WHERE PoolId = @poolId ORDER BY Name", DB.NewDBParameter("@poolId", poolId)));
        }

        /// <summary>
        /// Disk images are reached from pool to hosts to storages through nested IN subqueries, and
        /// full=false keeps only Name.
        /// </summary>
        internal static List<CitrixVirtualDiskImage> GetVirtualDiskImagesByPoolId(int poolId, bool full = true)
        {
            return Utils.DataTableToList<CitrixVirtualDiskImage>(DB.ExecuteDataset(
                @"SELECT " + (full ? "*" : "Name") + @" FROM tblCitrixVirtualDiskImage WHERE StorageId IN 
                (SELECT StorageId FROM tblCitrixStorage WHERE HostId IN (SELECT HostId FROM tblCitrixHost WHERE PoolId = @poolId))", DB.NewDBParameter("@poolId", poolId)));
        }

        /// <summary>
        /// assetId is the pool's own asset ID, not a host's; returns null when no pool row has it
        /// or the pool has no master host.
        /// </summary>
        internal static int? GetMasterHostAssetIdByAssetId(int assetId)
        {
            var pool = GetPoolByAssetId(assetId);

            if (pool == null)
            {
                return null;
            }

            return GetMasterHostByPoolId(pool.PoolId, false)?.AssetId;
        }

        internal static List<CitrixAppliance> GetAppliancesByPoolId(int poolId)
        {
            // The left join with COUNT(tblCitrixGuest.GuestID) gives 0 for appliances with no
            // guests instead of dropping them. Grouping on all the selected appliance columns
            // yields one row per appliance.
            return Utils.DataTableToList<CitrixAppliance>(DB.ExecuteDataset(@"SELECT tblCitrixAppliance.ApplianceId, tblCitrixAppliance.PoolId, tblCitrixAppliance.Name, tblCitrixAppliance.Description, COUNT(tblCitrixGuest.GuestID) AS guests
                                     FROM tblCitrixAppliance LEFT OUTER JOIN tblCitrixGuest ON tblCitrixGuest.ApplianceId = tblCitrixAppliance.ApplianceId 
                                     WHERE tblCitrixAppliance.PoolId = @poolId
                                     GROUP BY tblCitrixAppliance.ApplianceId, tblCitrixAppliance.PoolId, tblCitrixAppliance.Name, tblCitrixAppliance.Description", DB.NewDBParameter("@poolId", poolId)));
        }
    }
}
