/*
 * Reads and removes the stored VMware inventory (hosts, guests, networks, datastores and their
 * disks, host and datastore clusters, datacenters and vCenters) through the static DB helper, and
 * turns result rows into model objects with Utils. Lookups usually start from an asset id:
 * GetHostId, GetGuestId or GetVcenterId turns it into the VMware key, and the other readers then
 * filter by that key. Cleanup works top-down on id arrays: the Get...Ids methods return the child
 * keys that the Delete..., Unlink... and SetToNull methods take. Those keys have to be read before
 * the rows holding them are deleted, because afterwards nothing links them back to their parent.
 * The class keeps no fields, so each method runs one standalone statement and calls share nothing
 * but the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using LS.Models.vCenter;

namespace LS.DAL
{
    /// <summary>
    /// Every member is internal and stateless, so one instance can serve any number of calls in any
    /// order; ordering only matters between reads of child ids and deletes of their parents.
    /// </summary>
    public class VmwareRepository
    {
        public VmwareRepository() { }

        /// <summary>
        /// Removes the disk rows of the given datastores. Collect the ids first, with
        /// GetDatastoreIdsForHost or a datacenter or cluster variant, while the datastore rows
        /// still exist. A null or empty array returns at once without touching the database,
        /// because an empty list would produce "IN ()", which SQL rejects.
        /// </summary>
        internal void DeleteDisksForDatastores(int[] datastoreIds)
        {
            if (datastoreIds == null || datastoreIds.Length == 0)
                return;
            // Integers joined with commas, so {3, 7, 12} becomes "3,7,12" and the statement ends
            // in "IN (3,7,12)"; the text holds only digits, minus signs and commas.
            var ids = string.Join(",", datastoreIds);
            DB.ExecuteNonQuery("DELETE FROM tblVmwareDisk WHERE DatastoreID IN (" + ids + ")");
        }

        /// <summary>
        /// Finds datastores whose InternalKey appears on more than one row. The subquery groups by
        /// InternalKey and keeps keys counted more than once, and the outer query lists each such
        /// row with its host's asset id and name. For example, if key K is stored for two hosts,
        /// both rows come back, ordered by asset name. Rows whose host has no tblVmwareInfo or
        /// tblAssets match drop out because of the inner joins.
        /// </summary>
        internal DataTable GetDuplicateDataStoreIdAssetIdCombination()
        {
            return DB.ExecuteDataset(@"SELECT d.InternalKey, h.AssetID, a.AssetName
                                        FROM tblVmwareDatastores d
                                        INNER JOIN tblVmwareInfo h ON h.VmwareID = d.HostID
                                        INNER JOIN tblAssets a ON h.AssetId = a.AssetID
                                        WHERE d.InternalKey IN (
	                                        SELECT InternalKey FROM tblVmwareDatastores
	                                        GROUP BY InternalKey
	                                        HAVING Count(*) > 1)
                                        ORDER BY a.AssetName");
        }

        /// <summary>
        /// Returns the guest linked to the asset, or null when there is no row. When several rows
        /// match, the whole table is converted and only the first element is used.
        /// </summary>
        internal VirtualMachine GetGuestByAssetId(int assetId)
        {
            var dt = DB.ExecuteDataset("SELECT * FROM tblVmwareGuest WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId));
            if (dt.Rows.Count > 0)
                return Utils.DataTableToList<VirtualMachine>(dt)[0];
            else
                return null;
        }

        /// <summary>
        /// Returns every snapshot row for the guest key, not the asset id, so callers usually
        /// resolve it first with GetGuestId. No rows gives an empty list from the converter.
        /// </summary>
        internal List<Snapshot> GetSnaphostsByGuestId(int guestId)
        {
            var dt = DB.ExecuteDataset("SELECT * FROM tblVmwareGuestSnapShots WHERE GuestID = @GuestID", DB.NewDBParameter("@GuestID", guestId));
            return Utils.DataTableToList<Snapshot>(dt);
        }

        /// <summary>
        /// The MacAddress column is renamed to Mac so the converter fills the model member of that
        /// name. DISTINCT collapses rows that are identical across all selected columns.
        /// </summary>
        internal List<VmwareGuestNetwork> GetNetworksByGuestId(int guestId)
        {
            var dt = DB.ExecuteDataset(@"SELECT DISTINCT tblVmwareGuestNetwork.GuestNetworkID, tblVmwareGuestNetwork.MacAddress AS Mac, tblVmwareGuestNetwork.Name, tblVmwareGuestNetwork.DnsAddresses,
                                        tblVmwareGuestNetwork.DomainName, tblVmwareGuestNetwork.IpAddress, tblVmwareGuestNetwork.SubnetMask, tblVmwareGuestNetwork.Ipv4DhcpEnabled, 
                                        tblVmwareGuestNetwork.Ipv6DhcpEnabled, tblVmwareGuestNetwork.Ipv6Addresses, tblVmwareGuestNetwork.IsConnected
                                        FROM tblVmwareGuestNetwork 
                                        WHERE tblVmwareGuestNetwork.GuestID = @GuestID", DB.NewDBParameter("@GuestID", guestId));
            return Utils.DataTableToList<VmwareGuestNetwork>(dt);
        }

        /// <summary>
        /// Removes all network rows for one guest key. Together with DeleteGuestSnapShots it clears
        /// a guest's child rows by GuestID.
        /// </summary>
        internal void DeleteGuestNetworks(int guestId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblVmwareGuestNetwork WHERE GuestID = @GuestID", DB.NewDBParameter("@GuestID", guestId));
        }

        internal void DeleteGuestSnapShots(int guestId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblVmwareGuestSnapShots WHERE GuestID = @GuestID", DB.NewDBParameter("@GuestID", guestId));
        }

        /// <summary>
        /// Scalar lookup of the guest key for an asset; the raw result, which can be a database
        /// null or no value, goes through Utils.FixDbNull&lt;int&gt; before it is returned as an
        /// int.
        /// </summary>
        internal int GetGuestId(int assetId)
        {
            return Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT GuestID FROM tblVmwareGuest WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId)));
        }

        /// <summary>
        /// Reads the tblVmwareInfo row for an asset and converts only the first matching row;
        /// returns null when none exists.
        /// </summary>
        internal Esxi GetHostByAssetId(int assetId)
        {
            var dt = DB.ExecuteDataset("SELECT * FROM tblVmwareInfo WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId));
            if (dt.Rows.Count > 0)
            {
                return Utils.DataRowToObject<Esxi>(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the guests on one host. With full false, a short list is returned: asset id, guest
        /// key aliased as Id, name and icon. With full true, the rich list is returned, with a
        /// computed Show value per row that is then corrected in memory.
        /// </summary>
        internal List<VirtualMachine> GetGuestsByHostId(int hostId, bool full = false)
        {
            if (full)
            {
                // Show is computed in SQL. It is 0 when the guest has more than one network MAC
                // and no asset id, -1 when the newest network change and the guest's lastchanged
                // are more than two days apart, and 1 otherwise. For a guest with no network rows,
                // GGG is null, both tests evaluate to unknown, and Show falls to 1. The network
                // join is used only to reach GGG; DISTINCT folds the repeated rows it creates,
                // since no network column is selected.
                var guests = Utils.DataTableToList<VirtualMachine>(DB.ExecuteDataset(@"SELECT DISTINCT tblVmwareGuest.Name, tblVmwareGuest.Memory, tblVmwareGuest.IsRunning, tblVmwareGuest.ToolsRunningStatus, 
                                                                tblVmwareGuest.ToolsVersion, tblVmwareGuest.ToolsVersionStatus, tblVmwareGuest.ToolsStatus, tblAssets.AssetID AS AssetID, 
                                                                tsysAssetTypes.AssetTypeIcon16 AS Icon, tblAssets.Domain, tblVmwareGuest.GuestID, tblvmwareguest.CpuCount, tblAssets.Lastseen, tblAssets.lasttried, tblVmwareGuest.lastchanged,
                                                                CASE WHEN tblVmwareGuest.GuestFullName IS NULL THEN tblAssets.Description ELSE tblVmwareGuest.GuestFullName END AS GuestFullName, 
                                                                CASE WHEN GGG.cnt > 1 AND tblAssets.AssetID IS NULL THEN 0 WHEN ABS(DATEDIFF(day, GGG.netchange, tblVmwareGuest.Lastchanged)) > 2 THEN -1 ELSE 1 END AS Show
                                                                FROM tblVmwareGuest
                                                                INNER JOIN tblAssets ON tblAssets.AssetID = tblVmwareGuest.AssetID
                                                                INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                                                                LEFT OUTER JOIN tblVmwareGuestNetwork ON tblVmwareGuestNetwork.GuestID = tblVmwareGuest.GuestID
                                                                LEFT OUTER JOIN
                                                                    (SELECT     COUNT(MacAddress) AS cnt, GuestID, MAX(lastchanged) AS netchange
                                                                    FROM          tblVmwareGuestNetwork AS tblVmwareGuestNetwork_1
                                                                    GROUP BY GuestID) AS GGG ON GGG.GuestID = tblVmwareGuestNetwork.GuestID
                                                                WHERE     (tblVmwareGuest.HostID = @HostID)
                                                                ORDER BY tblVmwareGuest.Name", DB.NewDBParameter("@HostID", hostId)));
                //fix issue with old asset id entry in tblVmwareguest
                for (int i = 0; i < guests.Count; i++)
                {
                    // Only rows whose Show is 0 are reconsidered here; rows with -1 or 1 keep
                    // their SQL value.
                    if (guests[i].Show == 0)
                    {
                        // The row counts as the first of its guest when it opens the list or its
                        // GuestId differs from the row before.
                        if (i == 0 || guests[i].GuestId != guests[i-1].GuestId)
                        {
                            // When the next row also has a different GuestId, or there is no next
                            // row, this guest has exactly one row in the list, and its 0 is raised
                            // to 1. Example: rows g5(0), g6(0), g6(1). At i=0, g5 is alone, so it
                            // becomes 1. At i=1, the next row is g6 again, so it stays 0. At i=2,
                            // Show is already 1 and is skipped. The check relies on rows of the
                            // same guest sitting next to each other.
                            if (i + 1 >= guests.Count || guests[i].GuestId != guests[i +1].GuestId)
                                guests[i].Show = 1;                            
                        }
                    }
                }
                // The list comes back in name order, with the in-memory Show corrections applied.
                return guests;
            }
            else
            {
                // The short form aliases GuestID to Id, while the full form selects it as GuestID;
                // the two lists therefore carry the guest key under different column names.
                return Utils.DataTableToList<VirtualMachine>(DB.ExecuteDataset(@"SELECT tblVmwareGuest.AssetID, tblVmwareGuest.GuestID AS Id, tblVmwareGuest.Name, tsysAssetTypes.AssetTypeIcon16 AS Icon FROM tblVmwareGuest 
                                        INNER JOIN tblAssets ON tblAssets.AssetID = tblVmwareGuest.AssetID
                                        INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AsseTType
                                        WHERE HostID = @HostID ORDER BY tblVmwareGuest.Name", DB.NewDBParameter("@HostID", hostId)));
            }
        }

        /// <summary>
        /// Lists a host's datastores through their disk rows. The inner join with tblvmwaredisk
        /// drops any datastore without a disk row. The full form adds capacity and limit columns
        /// plus the datacenter and datastore cluster names, which come back empty for stores linked
        /// to neither, thanks to the outer joins. The short form returns only the disk names. Both
        /// forms are sorted by disk name.
        /// </summary>
        internal List<Datastore> GetDatastoresByHostId(int hostId, bool full = false)
        {
            if (full)
            {
                return Utils.DataTableToList<Datastore>(DB.ExecuteDataset(@"SELECT tblVmwareDatastores.InternalKey, tblVmwareDatastores.Uncommitted, tblVmwareDatastores.Accessible, tblVmwareDatastores.MultipleHostAccess, tblVmwareDatastores.Type, 
                                        tblVmwareDatastores.MaintenanceMode, tblVmwareDatastores.MaxPhysicalRdmFileSize, tblVmwareDatastores.MaxVirtualRdmFileSize,
                                        tblVmwareDatastores.MaxFileSize, tblVmwareDatastores.MaxVirtualDiskCapacity, tblVmwareDatastores.MaxMemoryFileSize, tblVmwareDatastores.Timestamp, 
                                        tblVmwareDisk.Name, tblVmwareDisk.Url, tblVmwareDisk.TotalSpace, tblVmwareDisk.FreeSpace, tblVmwareDisk.lastchanged,
                                        tblVmwareDatacenters.DatacenterID, tblVmwareDatacenters.Name AS DatacenterName,
                                        tblVmwareDatastoreClusters.DatastoreClusterID, tblVmwareDatastoreClusters.Name AS DatastoreClusterName
                                        FROM tblVmwareDatastores 
                                        INNER JOIN tblvmwaredisk ON tblvmwaredisk.DatastoreID = tblVmwareDatastores.DatastoreID 
                                        LEFT OUTER JOIN tblVmwareDatacenters ON tblVmwareDatacenters.DatacenterID = tblVmwareDatastores.DatacenterID
                                        LEFT OUTER JOIN tblVmwareDatastoreClusters ON tblVmwareDatastoreClusters.DatastoreClusterID = tblVmwareDatastores.DatastoreClusterID
                                        WHERE HostID = @HostID ORDER BY tblvmwaredisk.Name", DB.NewDBParameter("@HostID", hostId)));
            }
            else
            {
                return Utils.DataTableToList<Datastore>(DB.ExecuteDataset(@"SELECT tblvmwaredisk.Name FROM tblVmwareDatastores 
                                    INNER JOIN tblvmwaredisk ON tblvmwaredisk.DatastoreID = tblVmwareDatastores.DatastoreID 
                                    WHERE HostID = @HostID ORDER BY tblvmwaredisk.Name", DB.NewDBParameter("@HostID", hostId)));
            }
        }

        /// <summary>
        /// One query serves both forms. The column list is extended when full is true, and the FROM
        /// clause starts with its own space so the concatenation stays valid either way. Results
        /// are sorted by network type and then name.
        /// </summary>
        internal List<VmwareNetwork> GetNetworksByHostId(int hostId, bool full = false)
        {
            return Utils.DataTableToList<VmwareNetwork>(DB.ExecuteDataset(@"SELECT tblVmwareNetwork.NetworkID AS Id, tblVmwareNetwork.Name, tblVmwareNetwork.NetworkType" + (full ? ", tblVmwareNetwork.MAC, tblVmwareNetwork.IPAddress, tblVmwareNetwork.Subnet, tblVmwareNetwork.lastchanged, tblVmwareNetwork.IPv6Addresses, tblVmwareNetwork.Speed, tblVmwareNetwork.Mtu" : "") + @" FROM tblVmwareNetwork
                                        WHERE tblVmwareNetwork.HostID = @HostID ORDER BY tblVmwareNetwork.NetworkType, tblVmwareNetwork.Name", DB.NewDBParameter("@HostID", hostId)));
        }

        /// <summary>
        /// Returns the first product-info row tied to the host key, or null when none exists.
        /// </summary>
        internal VmwareProductInfo GetProductInfoByHostId(int hostId)
        {
            var dt = DB.ExecuteDataset("SELECT * FROM tblVmwareProductInfo WHERE HostID = @hostId", DB.NewDBParameter("@hostId", hostId));
            if (dt.Rows.Count > 0)
            {
                return Utils.DataRowToObject<VmwareProductInfo>(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Pairs each host network with the switch ports where its MAC was seen. tblAssets is
        /// outer-joined to tblSNMPInfo first, and that pair is attached to tblSNMPAssetMac on both
        /// interface index and asset id. A network whose MAC was never seen still appears, with
        /// empty switch columns. A MAC seen on several ports produces one row per port; within a
        /// network, the newest LastSeen comes first. The table is returned unconverted.
        /// </summary>
        internal DataTable GetDbNetworksByHostId(int hostId)
        {
            return DB.ExecuteDataset(@"SELECT tblSNMPAssetMac.IfIndex, tblAssets.AssetID AS Switchassetid, tblAssets.AssetName AS switchassetname, 
                                        tblVmwareNetwork.MAC, tblVmwareNetwork.IPAddress, tblVmwareNetwork.Subnet, tblVmwareNetwork.Name, tblSNMPInfo.Portname, 
                                        tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen, tblVmwareNetwork.Mtu,
                                        tblVmwareNetwork.lastchanged, tblVmwareNetwork.NetworkType, tblVmwareNetwork.IPv6Addresses, tblVmwareNetwork.Speed                                                                        
                                        FROM tblVmwareNetwork
                                        LEFT OUTER JOIN tblSNMPAssetMac ON tblVmwareNetwork.MAC = tblSNMPAssetMac.AssetMacAddress
                                        LEFT OUTER JOIN tblAssets
                                        LEFT OUTER JOIN tblSNMPInfo 
                                        ON tblAssets.AssetID = tblSNMPInfo.AssetID  
                                        ON tblSNMPAssetMac.IfIndex = tblSNMPInfo.IfIndex AND tblSNMPAssetMac.AssetID = tblAssets.AssetID 
                                        WHERE     (tblVmwareNetwork.HostID = @HostID) 
                                        ORDER BY tblVmwareNetwork.NetworkType, tblVmwareNetwork.Name, tblSNMPAssetMac.LastSeen DESC", true, DB.NewDBParameter("@HostID", hostId));
        }

        /// <summary>
        /// Returns null when the dataset call gives null, an empty array when the host has no
        /// datastores, and otherwise the keys. Call it before DeleteHostDatastores so that
        /// DeleteDisksForDatastores still has ids to work with.
        /// </summary>
        internal int[] GetDatastoreIdsForHost(int hostId)
        {
            var dt = DB.ExecuteDataset("SELECT DatastoreID FROM tblVmwareDatastores WHERE HostID = @HostID", DB.NewDBParameter("@HostID", hostId));
            if (dt == null)
                return null;
            return dt.AsEnumerable().Select(x => x.Field<int>("DatastoreID")).ToArray();
        }

        /// <summary>
        /// Removes all network rows for the host key. This is one of the per-host deletes that
        /// clear child rows before DeleteHostRecord removes the host itself.
        /// </summary>
        internal void DeleteHostNetworks(int hostId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblVmwareNetwork WHERE HostID = @HostID", DB.NewDBParameter("@HostID", hostId));
        }

        internal void DeleteHostDatastores(int hostId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblVmwareDatastores WHERE HostID = @HostID", DB.NewDBParameter("@HostID", hostId));
        }

        internal void DeleteHostProductInfo(int hostId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblVmwareProductInfo WHERE HostID = @HostID", DB.NewDBParameter("@HostID", hostId));
        }

        /// <summary>
        /// Removes the host row itself, matched on VmwareID, which is the same key the other host
        /// methods call HostID.
        /// </summary>
        internal void DeleteHostRecord(int hostId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblVmwareInfo WHERE VmwareID = @VmwareID", DB.NewDBParameter("@VmwareID", hostId));
        }

        /// <summary>
        /// Scalar lookup of the host key for an asset, passed through Utils.FixDbNull&lt;int&gt;.
        /// This is the value the ...ByHostId methods and the per-host deletes expect.
        /// </summary>
        internal int GetHostId(int assetId)
        {
            return Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT VmwareID FROM tblVmwareInfo WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId)));
        }

        /// <summary>
        /// Returns the datacenter keys of a vCenter, or null when the dataset call gives null.
        /// These keys are the starting point for collecting cluster, datastore and host-cluster ids
        /// before DeleteDatacentersForVcenter removes the datacenter rows.
        /// </summary>
        internal int[] GetDatacenterIdsForVcenter(int vCenterId)
        {
            var dt = DB.ExecuteDataset("SELECT DatacenterID FROM tblVmwareDatacenters WHERE VcenterID = @VcenterID", DB.NewDBParameter("@VcenterID", vCenterId));
            if (dt == null)
                return null;
            return dt.AsEnumerable().Select(x => x.Field<int>("DatacenterID")).ToArray();
        }

        /// <summary>
        /// Unlike the delete helpers, a null or empty input yields an empty array, so the result
        /// can be passed straight into the next id lookup. A null return happens only when the
        /// dataset call itself gives null.
        /// </summary>
        internal int[] GetDatastoreClusterIdsForDatacenters(int[] datacenterIds)
        {
            if (datacenterIds == null || datacenterIds.Length == 0)
                return new int[0];
            var ids = string.Join(",", datacenterIds);
            var dt = DB.ExecuteDataset("SELECT DatastoreClusterID FROM tblVmwareDatastoreClusters WHERE DatacenterID IN (" + ids + ")");
            if (dt == null)
                return null;
            return dt.AsEnumerable().Select(x => x.Field<int>("DatastoreClusterID")).ToArray();
        }

        /// <summary>
        /// Returns the datastore keys inside the given datastore clusters, to be used for
        /// DeleteDisksForDatastores before the datastores or clusters are removed. An empty input
        /// returns an empty array without querying.
        /// </summary>
        internal int[] GetDatastoreIdsForDatastoreClusters(int[] datastoreClusterIds)
        {
            if (datastoreClusterIds == null || datastoreClusterIds.Length == 0)
                return new int[0];
            var ids = string.Join(",", datastoreClusterIds);
            var dt = DB.ExecuteDataset("SELECT DatastoreID FROM tblVmwareDatastores WHERE DatastoreClusterID IN(" + ids + ")");
            if (dt == null)
                return null;
            return dt.AsEnumerable().Select(x => x.Field<int>("DatastoreID")).ToArray();
        }

        /// <summary>
        /// Removes the datastore rows inside the clusters. SetDatastoreClusterIdToNullForDatastores
        /// is the alternative that keeps those rows and only clears their cluster link.
        /// </summary>
        internal void DeleteDatastoresForDatastoreClusters(int[] datastoreClusterIds)
        {
            if (datastoreClusterIds == null || datastoreClusterIds.Length == 0)
                return;
            var ids = string.Join(",", datastoreClusterIds);
            DB.ExecuteNonQuery("DELETE FROM tblVmwareDatastores WHERE DatastoreClusterID IN(" + ids + ")");
        }

        /// <summary>
        /// Removes the configuration-rule rows tied to the given datastore clusters. A null or
        /// empty array returns without a statement.
        /// </summary>
        internal void DeleteDastoreClusterConfigRulesForDatastoreClusters(int[] datastoreClusterIds)
        {
            if (datastoreClusterIds == null || datastoreClusterIds.Length == 0)
                return;
            var ids = string.Join(",", datastoreClusterIds);
            DB.ExecuteNonQuery("DELETE FROM tblVmwareDatastoreClusterConfigRules WHERE DatastoreClusterID IN(" + ids + ")");
        }
        
        /// <summary>
        /// Removes the per-VM override rows tied to the given datastore clusters. Like the rule
        /// delete, it works on cluster ids that must be gathered while the cluster rows still
        /// exist.
        /// </summary>
        internal void DeleteDatastoreClusterVirtualMachineOverridesForDatastoreClusters(int[] datastoreClusterIds)
        {
            if (datastoreClusterIds == null || datastoreClusterIds.Length == 0)
                return;
            var ids = string.Join(",", datastoreClusterIds);
            DB.ExecuteNonQuery("DELETE FROM tblVmwareDatastoreClusterVmOverrides WHERE DatastoreClusterID IN(" + ids + ")");
        }

        /// <summary>
        /// Removes the datastore cluster rows of the given datacenters. The cluster ids needed for
        /// their rules, overrides and datastores have to be read with
        /// GetDatastoreClusterIdsForDatacenters before this runs.
        /// </summary>
        internal void DeleteDatastoreClustersForDatacenters(int[] datacenterIds)
        {
            if (datacenterIds == null || datacenterIds.Length == 0)
                return;
            var ids = string.Join(",", datacenterIds);
            DB.ExecuteNonQuery("DELETE FROM tblVmwareDatastoreClusters WHERE DatacenterID IN (" + ids + ")");
        }

        /// <summary>
        /// Returns every datastore key under the given datacenters, whether or not the datastore is
        /// attached to a host.
        /// </summary>
        internal int[] GetDatastoreIdsForDatacenters(int[] datacenterIds)
        {
            if (datacenterIds == null || datacenterIds.Length == 0)
                return new int[0];
            var ids = string.Join(",", datacenterIds);
            var dt = DB.ExecuteDataset("SELECT DatastoreID FROM tblVmwareDatastores WHERE DatacenterID IN (" + ids + ")");
            if (dt == null)
                return null;
            return dt.AsEnumerable().Select(x => x.Field<int>("DatastoreID")).ToArray();
        }

        /// <summary>
        /// The same lookup as GetDatastoreIdsForDatacenters, narrowed to datastores with no HostId.
        /// These are the stores held directly by the datacenter rather than reported through a
        /// host.
        /// </summary>
        internal int[] GetDatastoreIdsForDatacentersThatDontHaveAHost(int[] datacenterIds)
        {
            if (datacenterIds == null || datacenterIds.Length == 0)
                return new int[0];
            var ids = string.Join(",", datacenterIds);
            var dt = DB.ExecuteDataset("SELECT DatastoreID FROM tblVmwareDatastores WHERE DatacenterID IN (" + ids + ") AND HostId IS NULL");
            if (dt == null)
                return null;
            return dt.AsEnumerable().Select(x => x.Field<int>("DatastoreID")).ToArray();
        }        

        /// <summary>
        /// Removes every datastore row under the given datacenters. UnlinkDatastoresFromDatacenters
        /// is the variant that keeps the rows and clears their DatacenterID.
        /// </summary>
        internal void DeleteDatastoresForDatacenters(int[] datacenterIds)
        {
            if (datacenterIds == null || datacenterIds.Length == 0)
                return;
            var ids = string.Join(",", datacenterIds);
            DB.ExecuteNonQuery("DELETE FROM tblVmwareDatastores WHERE DatacenterID IN(" + ids + ")");
        }
        
        /// <summary>
        /// The Select(x =&gt; x) pass yields the same comma list as joining the array directly, so
        /// the statement matches the other IN-list deletes.
        /// </summary>
        internal void DeleteHostClustersForDatacenters(int[] datacenterIds)
        {
            if (datacenterIds == null || datacenterIds.Length == 0)
                return;
            var ids = string.Join(",", datacenterIds.AsEnumerable().Select(x => x));
            DB.ExecuteNonQuery("DELETE FROM tblVmwareEsxiClusters WHERE DatacenterID IN(" + ids + ")");
        }

        /// <summary>
        /// Removes all datacenter rows of the vCenter by VcenterID. Ids of anything below them must
        /// be collected before this call.
        /// </summary>
        internal void DeleteDatacentersForVcenter(int vCenterId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblVmwareDatacenters WHERE VcenterID = @VcenterID", DB.NewDBParameter("@VcenterID", vCenterId));
        }

        internal void DeleteVcenterProductInfo(int vCenterId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblVmwareProductInfo WHERE VcenterID = @VcenterID", DB.NewDBParameter("@VcenterID", vCenterId));
        }

        /// <summary>
        /// Removes the vCenter row itself. Its datacenters and product info are held in other
        /// tables and are removed by their own calls.
        /// </summary>
        internal void DeleteVcenter(int vCenterId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblVmwareVcenters WHERE VcenterID = @VcenterID", DB.NewDBParameter("@VcenterID", vCenterId));
        }

        /// <summary>
        /// Scalar lookup of the vCenter key for an asset, passed through Utils.FixDbNull&lt;int&gt;
        /// before being returned.
        /// </summary>
        internal int GetVcenterId(int assetId)
        {
            return Utils.FixDbNull<int>(DB.ExecuteScalar("SELECT VcenterID FROM tblVmwareVcenters WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId)));
        }

        /// <summary>
        /// Returns every stored vCenter with its key renamed to Id and its asset id, with no filter
        /// or ordering.
        /// </summary>
        internal List<LS.Models.vCenter.VCenter> GetAllVcenters()
        {
            return Utils.DataTableToList<LS.Models.vCenter.VCenter>(DB.ExecuteDataset("SELECT VcenterID AS Id, AssetID AS AssetId FROM tblVmwareVcenters"));
        }

        /// <summary>
        /// Only the Name column is read, so the returned object carries nothing beyond what that
        /// column fills. Returns null when the vCenter has no product-info row.
        /// </summary>
        internal VmwareProductInfo GetCenterProductInfoByVCenterId(int vcenterId)
        {
            var pi = Utils.DataTableToList<VmwareProductInfo>(DB.ExecuteDataset("SELECT Name FROM tblVmwareProductInfo WHERE VCenterID = @vcenterId", DB.NewDBParameter("@vcenterId", vcenterId)));
            if (pi.Count > 0)
                return pi[0];
            else
                return null;
        }

        /// <summary>
        /// Reaches the product info from the asset id by joining through tblVmwareVcenters, so no
        /// separate GetVcenterId call is needed. The first match is returned, or null when there is
        /// none.
        /// </summary>
        internal VmwareProductInfo GetCenterProductInfoByAssetId(int assetId)
        {
            var pi = Utils.DataTableToList<VmwareProductInfo>(DB.ExecuteDataset(@"SELECT tblVmwareProductInfo.* FROM tblVmwareProductInfo 
                                                                INNER JOIN tblVmwareVcenters ON tblVmwareVcenters.VcenterID = tblVmwareProductInfo.VCenterID 
                                                                WHERE tblVmwareVcenters.AssetID = @assetId", DB.NewDBParameter("@assetId", assetId)));
            if (pi.Count > 0)
                return pi[0];
            else
                return null;
        }

        /// <summary>
        /// With full true all datacenter columns are read; otherwise only Name and DatacenterID
        /// are. Both forms are sorted by name.
        /// </summary>
        internal List<DataCenter> GetDataCentersByVCenterId(int vcenterId, bool full = false)
        {
            return Utils.DataTableToList<DataCenter>(DB.ExecuteDataset("SELECT " + (full ? "*" : "Name, DatacenterID") + " FROM tblVmwareDatacenters WHERE VcenterID = @vcenterId ORDER BY Name", DB.NewDBParameter("@vcenterId", vcenterId)));
        }

        /// <summary>
        /// Lists the names and keys of the datastore clusters in one datacenter, sorted by name.
        /// </summary>
        internal List<DatastoreCluster> GetDatastoreClustersByDataCenterId(int dataCenterId)
        {
            return Utils.DataTableToList<DatastoreCluster>(DB.ExecuteDataset("SELECT Name, DatastoreClusterID FROM tblVmwareDatastoreClusters WHERE DatacenterID = @datacenterId ORDER BY Name", DB.NewDBParameter("@datacenterId", dataCenterId)));
        }

        /// <summary>
        /// Lists only the disk names of the datastores in one datastore cluster. A datastore
        /// without a disk row is left out by the inner join.
        /// </summary>
        internal List<Datastore> GetDatastoresByDatastoreClusterId(int clusterId)
        {
            return Utils.DataTableToList<Datastore>(DB.ExecuteDataset(@"SELECT tblvmwaredisk.Name FROM tblVmwareDatastores INNER JOIN tblvmwaredisk ON tblvmwaredisk.DatastoreID = tblVmwareDatastores.DatastoreID 
                    WHERE tblVmwareDatastores.DatastoreClusterID = @datastoreClusterId ORDER BY tblvmwaredisk.Name", DB.NewDBParameter("@datastoreClusterId", clusterId)));
        }

        /// <summary>
        /// Returns all host clusters of a vCenter, each with its datacenter's name attached. A
        /// cluster whose datacenter row is missing drops out because of the inner join.
        /// </summary>
        internal List<EsxiCluster> GetHostClustersByVCenterId(int vcenterId)
        {
            return Utils.DataTableToList<EsxiCluster>(DB.ExecuteDataset(@"SELECT tblVmwareEsxiClusters.*, tblVmwareDatacenters.Name AS DatacenterName FROM tblVmwareEsxiClusters 
                                        INNER JOIN tblVmwareDatacenters On tblVmwareDatacenters.DatacenterID = tblVmwareEsxiClusters.DatacenterID
                                        WHERE tblVmwareDatacenters.VcenterID = @vcenterId", DB.NewDBParameter("@vcenterId", vcenterId)));
        }

        /// <summary>
        /// The datastore-cluster counterpart of GetHostClustersByVCenterId, sorted by datacenter
        /// name.
        /// </summary>
        internal List<DatastoreCluster> GetDatastoreClustersByVCenterId(int vcenterId)
        {
            return Utils.DataTableToList<DatastoreCluster>(DB.ExecuteDataset(@"SELECT tblVmwareDatastoreClusters.*, tblVmwareDatacenters.Name AS DatacenterName FROM tblVmwareDatastoreClusters
                                        INNER JOIN tblVmwareDatacenters On tblVmwareDatacenters.DatacenterID = tblVmwareDatastoreClusters.DatacenterID
                                        WHERE tblVmwareDatacenters.VCenterID = @vcenterId ORDER BY tblVmwareDatacenters.Name", DB.NewDBParameter("@vcenterId", vcenterId)));
        }

        /// <summary>
        /// Lists a vCenter's hosts with their guest counts. The guest join is a left join and COUNT
        /// skips nulls, so a host without guests gets NumGuests 0 rather than disappearing. Every
        /// other selected column appears in GROUP BY, so each host yields exactly one row. A host
        /// with no datacenter, no asset row or no asset type is omitted by the inner joins.
        /// </summary>
        internal List<Esxi> GetHostsByVCenterId(int vcenterId)
        {
            return Utils.DataTableToList<Esxi>(DB.ExecuteDataset(@"SELECT tblvmwareinfo.AssetID, tblAssets.AssetName AS Hostname, tblvmwareinfo.MemorySize, tblvmwareinfo.DomainName, tblvmwareinfo.numCpuCores,
                                      tblVmwareDatacenters.Name AS DatacenterName, tblVmwareEsxiClusters.Name AS EsxiClusterName, tsysAssetTypes.AssetTypeIcon16 AS Icon,
                                      tblvmwareinfo.Version, tblvmwareinfo.DatacenterID, tblvmwareinfo.EsxiClusterID, tblvmwareinfo.ConnectionState,tblassets.Lastseen,
                                      tblassets.Lasttried, tblvmwareinfo.lastchanged, tblvmwareinfo.PowerState,
                                      COUNT(tblVmwareGuest.GuestID) AS NumGuests FROM tblvmwareinfo
                                      INNER JOIN tblVmwareDatacenters On tblVmwareDatacenters.DatacenterID = tblvmwareinfo.DatacenterID
                                      LEFT OUTER JOIN tblVmwareEsxiClusters ON tblVmwareEsxiClusters.EsxiClusterID = tblvmwareinfo.EsxiClusterID
                                      LEFT OUTER JOIN tblVmwareGuest ON tblVmwareGuest.HostID = tblvmwareinfo.VmwareID
                                      INNER JOIN tblAssets ON tblassets.AssetID = tblVmwareInfo.AssetID
                                      INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                                      WHERE tblVmwareDatacenters.VcenterID = @vcenterId
                                      GROUP BY tblvmwareinfo.AssetID, tblAssets.AssetName, tblvmwareinfo.MemorySize, tblvmwareinfo.DomainName, tblvmwareinfo.numCpuCores,
                                      tblVmwareDatacenters.Name, tblVmwareEsxiClusters.Name, tsysAssetTypes.AssetTypeIcon16,
                                      tblvmwareinfo.Version, tblvmwareinfo.DatacenterID, tblvmwareinfo.EsxiClusterID, tblvmwareinfo.ConnectionState, tblvmwareinfo.lastchanged,
                                      tblvmwareinfo.PowerState, tblassets.Lastseen,tblassets.Lasttried
                                      ORDER BY tblAssets.AssetName", DB.NewDBParameter("@vcenterId", vcenterId)));
        }

        /// <summary>
        /// Lists every datastore under the vCenter's datacenters, with disk, datacenter and cluster
        /// details. DISTINCT folds identical rows, and datastores without a disk row or a
        /// datacenter are not returned.
        /// </summary>
        internal List<Datastore> GetDatastoresByVCenterId(int vcenterId)
        {
            return Utils.DataTableToList<Datastore>(DB.ExecuteDataset(@"SELECT DISTINCT tblVmwareDatastores.InternalKey, tblVmwareDatastores.Uncommitted, tblVmwareDatastores.Accessible, tblVmwareDatastores.MultipleHostAccess, tblVmwareDatastores.Type, 
                                        tblVmwareDatastores.MaintenanceMode, tblVmwareDatastores.MaxPhysicalRdmFileSize, tblVmwareDatastores.MaxVirtualRdmFileSize,
                                        tblVmwareDatastores.MaxFileSize, tblVmwareDatastores.MaxVirtualDiskCapacity, tblVmwareDatastores.MaxMemoryFileSize, tblVmwareDatastores.Timestamp, 
                                        tblVmwareDisk.Name, tblVmwareDisk.Url, tblVmwareDisk.TotalSpace, tblVmwareDisk.FreeSpace, tblVmwareDisk.lastchanged,
                                        tblVmwareDatacenters.DatacenterID, tblVmwareDatacenters.Name AS DatacenterName, tblVmwareDatastoreClusters.DatastoreClusterID,
                                        tblVmwareDatastoreClusters.Name AS DatastoreClusterName
                                        FROM tblVmwareDatastores 
                                        INNER JOIN tblvmwaredisk ON tblvmwaredisk.DatastoreID = tblVmwareDatastores.DatastoreID 
                                        INNER JOIN tblVmwareDatacenters ON tblVmwareDatacenters.DatacenterID = tblVmwareDatastores.DatacenterID
                                        LEFT OUTER JOIN tblVmwareDatastoreClusters ON tblVmwareDatastoreClusters.DatastoreClusterID = tblVmwareDatastores.DatastoreClusterID
                                        WHERE tblVmwareDatacenters.VCenterID = @vcenterId ORDER BY tblvmwaredisk.Name", DB.NewDBParameter("@vcenterId", vcenterId)));
        }

        /// <summary>
        /// Uses the same MAC-to-switch-port pairing as GetDbNetworksByHostId, widened to all hosts
        /// of the vCenter. It goes through each network's host and that host's datacenter, so
        /// networks of hosts with no datacenter are not included.
        /// </summary>
        internal DataTable GetNetworksByVCentertId(int vcenterId)
        {
            return DB.ExecuteDataset(@"SELECT tblSNMPAssetMac.IfIndex, tblAssets.AssetID AS Switchassetid, tblAssets.AssetName AS switchassetname, 
                                        tblVmwareNetwork.MAC, tblVmwareNetwork.IPAddress, tblVmwareNetwork.Subnet, tblVmwareNetwork.Name, tblSNMPInfo.Portname, 
                                        tblSNMPInfo.IfDescription, tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen, tblVmwareNetwork.Mtu,
                                        tblVmwareNetwork.lastchanged, tblVmwareNetwork.NetworkType, tblVmwareNetwork.IPv6Addresses, tblVmwareNetwork.Speed                                                                        
                                        FROM tblVmwareNetwork
                                        LEFT OUTER JOIN tblSNMPAssetMac ON tblVmwareNetwork.MAC = tblSNMPAssetMac.AssetMacAddress
                                        LEFT OUTER JOIN tblAssets
                                        LEFT OUTER JOIN tblSNMPInfo 
                                        ON tblAssets.AssetID = tblSNMPInfo.AssetID
                                        ON tblSNMPAssetMac.IfIndex = tblSNMPInfo.IfIndex AND tblSNMPAssetMac.AssetID = tblAssets.AssetID 
                                        INNER JOIN tblVmwareInfo ON tblVmwareInfo.VmwareID = tblVmwareNetwork.HostID
                                        INNER JOIN tblVmwareDatacenters ON tblVmwareDatacenters.DatacenterID = tblVmwareInfo.DatacenterID
                                        WHERE tblVmwareDatacenters.VcenterID = @vcenterId 
                                        ORDER BY tblVmwareNetwork.NetworkType, tblVmwareNetwork.Name, tblSNMPAssetMac.LastSeen DESC", true, DB.NewDBParameter("@vcenterId", vcenterId)); 
        }

        /// <summary>
        /// Keeps the datastore rows but clears their cluster link, so the clusters can be removed
        /// without deleting the stores.
        /// </summary>
        internal void SetDatastoreClusterIdToNullForDatastores(int[] datastoreClusterIds)
        {
            if (datastoreClusterIds == null || datastoreClusterIds.Length == 0)
                return;
            var ids = string.Join(",", datastoreClusterIds);
            DB.ExecuteNonQuery("UPDATE tblVmwareDatastores SET DatastoreClusterID = NULL WHERE DatastoreClusterID IN (" + ids + ")");
        }

        /// <summary>
        /// Keeps the datastore rows but sets their DatacenterID to NULL. After this they no longer
        /// match any of the datacenter-filtered queries in this class.
        /// </summary>
        internal void UnlinkDatastoresFromDatacenters(int[] datacenterIds)
        {
            if (datacenterIds == null || datacenterIds.Length == 0)
                return;
            var ids = string.Join(",", datacenterIds);
            DB.ExecuteNonQuery("UPDATE tblVmwareDatastores SET DatacenterID = NULL WHERE DatacenterID IN (" + ids + ")");
        }

        /// <summary>
        /// Returns the host-cluster keys under the given datacenters. These are needed by
        /// SetHostClusterIdToNullForHosts before DeleteHostClustersForDatacenters removes the
        /// clusters.
        /// </summary>
        internal int[] GetHostClusterIdsForDatacenters(int[] datacenterIds)
        {
            if (datacenterIds == null || datacenterIds.Length == 0)
                return new int[0];
            var ids = string.Join(",", datacenterIds);
            var dt = DB.ExecuteDataset("SELECT EsxiClusterID FROM tblVmwareEsxiClusters WHERE DatacenterID IN (" + ids + ")");
            if (dt == null)
                return null;
            return dt.AsEnumerable().Select(x => x.Field<int>("EsxiClusterID")).ToArray();
        }

        /// <summary>
        /// Keeps the host rows and clears their EsxiClusterID. Afterwards GetHostsByDataCenterId
        /// with includeClusterHosts false will list them as standalone hosts.
        /// </summary>
        internal void SetHostClusterIdToNullForHosts(int[] hostClusterIds)
        {
            if (hostClusterIds == null || hostClusterIds.Length == 0)
                return;
            var ids = string.Join(",", hostClusterIds);
            DB.ExecuteNonQuery("UPDATE tblVmwareInfo SET EsxiClusterID = NULL WHERE EsxiClusterID IN (" + ids + ")");
        }

        /// <summary>
        /// Keeps the host rows and sets their DatacenterID to NULL. After this, GetHostsByVCenterId
        /// no longer returns them, because it inner-joins the datacenter.
        /// </summary>
        internal void UnlinkDHostsFromDatacenters(int[] datacenterIds)
        {
            if (datacenterIds == null || datacenterIds.Length == 0)
                return;
            var ids = string.Join(",", datacenterIds);
            DB.ExecuteNonQuery("UPDATE tblVmwareInfo SET DatacenterID = NULL WHERE DatacenterID IN (" + ids + ")");
        }

        /// <summary>
        /// Returns the first host-cluster row with that key, or null when none exists.
        /// </summary>
        internal EsxiCluster GetClusterByClusterId(int clusterId)
        {
            var dt = DB.ExecuteDataset("SELECT * FROM tblVmwareEsxiClusters WHERE EsxiClusterID = @clusterId", DB.NewDBParameter("@clusterId", clusterId));
            if (dt.Rows.Count > 0)
            {
                return Utils.DataRowToObject<EsxiCluster>(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Lists the hosts in one host cluster, with the host key renamed to Id and the rows sorted
        /// by HostName.
        /// </summary>
        internal List<Esxi> GetHostsByHostClusterId(int clusterId)
        {
            return Utils.DataTableToList<Esxi>(DB.ExecuteDataset("SELECT HostName, VmwareID AS Id, AssetID FROM tblVmwareInfo WHERE EsxiClusterID = @esxiClusterId ORDER BY HostName", DB.NewDBParameter("@esxiClusterId", clusterId)));
        }

        /// <summary>
        /// Returns the full datacenter row for the key, or null when it is absent.
        /// </summary>
        internal DataCenter GetDataCenterByDataCenterId(int dataCenterId)
        {
            DataTable dt = DB.ExecuteDataset("SELECT * FROM tblVmwareDatacenters WHERE DatacenterID = @dataCenterId", DB.NewDBParameter("@dataCenterId", dataCenterId));
            if (dt.Rows.Count > 0)
            {
                return Utils.DataRowToObject<DataCenter>(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// With includeClusterHosts false, only hosts with no EsxiClusterID are returned, meaning
        /// hosts sitting directly in the datacenter. With true, the filter is dropped and clustered
        /// hosts are listed as well.
        /// </summary>
        internal List<Esxi> GetHostsByDataCenterId(int centerId, bool includeClusterHosts = false)
        {
            return Utils.DataTableToList<Esxi>(DB.ExecuteDataset("SELECT HostName, VmwareID AS Id, AssetID FROM tblVmwareInfo WHERE DatacenterID = @datacenterId" + (includeClusterHosts ? "" : " AND EsxiClusterID IS NULL") + " ORDER BY HostName", DB.NewDBParameter("@datacenterId", centerId)));
        }

        /// <summary>
        /// HostID IS NULL always applies, so only datacenter-level stores are listed. With
        /// includeClusterStores false, stores inside a datastore cluster are also excluded. The
        /// filter text is appended with a leading space, so both forms stay valid before ORDER BY.
        /// </summary>
        internal List<Datastore> GetDatastoresByDataCenterId(int centerId, bool includeClusterStores = false)
        {
            return Utils.DataTableToList<Datastore>(DB.ExecuteDataset(@"SELECT tblvmwaredisk.Name FROM tblVmwareDatastores INNER JOIN tblvmwaredisk ON tblvmwaredisk.DatastoreID = tblVmwareDatastores.DatastoreID 
                    WHERE HostID IS NULL AND tblVmwareDatastores.DatacenterID = @datacenterId" + (includeClusterStores ? "" : " AND DatastoreClusterID IS NULL") + " ORDER BY tblvmwaredisk.Name", DB.NewDBParameter("@datacenterId", centerId)));
        }

        /// <summary>
        /// Lists the names and keys of the host clusters in one datacenter, sorted by name.
        /// </summary>
        internal List<EsxiCluster> GetHostClustersByDataCenterId(int centerId)
        {
            return Utils.DataTableToList<EsxiCluster>(DB.ExecuteDataset("SELECT Name, EsxiClusterID FROM tblVmwareEsxiClusters WHERE DatacenterID = @datacenterId ORDER BY Name", DB.NewDBParameter("@datacenterId", centerId)));
        }
    }
}
