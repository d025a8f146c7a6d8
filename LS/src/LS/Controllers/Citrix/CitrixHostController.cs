/*
 * Reads the inventory of a single Citrix host, found by its asset ID or host ID, into model
 * objects. Each method runs one parameterized query and maps the rows through
 * Utils.DataTableToList or DataRowToObject. Single-object lookups return the first row or null.
 * The HostId from GetHostByAssetId and the StorageId values from GetStoragesByHostId are the keys
 * the other lookups take.
 */
using LS.Models;
using LS.Models.Citrix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace LS.Controllers.Citrix
{
    public class CitrixHostController
    {
        /// <summary>
        /// Guests are matched through the hosts whose AssetId equals assetId, and full=false
        /// selects only GuestId, AssetID and Name. The inner joins add each guest's asset type icon
        /// as Icon, so a guest without a matching asset or asset type row is left out.
        /// </summary>
        public static List<CitrixGuest> GetGuestsByAssetId(int assetId, bool full=true)
        {
            return Utils.DataTableToList<CitrixGuest>(DB.ExecuteDataset(@"SELECT " + (full ? "tblCitrixGuest.*" : "tblCitrixGuest.GuestId, tblCitrixGuest.AssetID, tblCitrixGuest.Name") + @", tsysAssetTypes.AssetTypeIcon16 AS Icon FROM tblCitrixGuest 
                                        INNER JOIN tblAssets ON tblAssets.AssetID = tblCitrixGuest.AssetID 
                                        INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.AssetType
                                        WHERE tblCitrixGuest.HostId IN (SELECT HostId from tblCitrixHost WHERE AssetId = @assetId) ORDER BY tblCitrixGuest.Name", DB.NewDBParameter("@assetId", assetId)));
        }

        public static List<CitrixPhysicalInterface> GetPhysicalInterfacesByHostId(int hostId)
        {
            // Interfaces are reached through the tblCitrixHostPhysicalInterface link table, and
            // the WHERE on the link table's HostId keeps only interfaces linked to hostId.
            DataTable result = DB.ExecuteDataset(@"SELECT tblCitrixPhysicalInterface.* 
                                        FROM tblCitrixHostPhysicalInterface 
                                        RIGHT OUTER JOIN tblCitrixPhysicalInterface ON tblCitrixPhysicalInterface.InterfaceId = tblCitrixhostPhysicalInterface.InterfaceId
                                        WHERE tblCitrixHostPhysicalInterface.HostId = @hostId", DB.NewDBParameter("@hostId", hostId));

            return Utils.DataTableToList<CitrixPhysicalInterface>(result);
        }

        /// <summary>
        /// Returns null when the asset has no host row; if several rows match, only the first is
        /// used.
        /// </summary>
        public static CitrixHost GetHostByAssetId(int assetId)
        {
            DataTable result = DB.ExecuteDataset(@"SELECT * FROM tblCitrixHost WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));
            if (result.Rows.Count > 0)
            {
                return Utils.DataRowToObject<CitrixHost>(result.Rows[0]);
            }
            return null;
        }

        public static List<CitrixStorage> GetStoragesByHostId(int hostId)
        {
            // DISTINCT over the listed columns collapses rows that repeat the same storage values.
            return Utils.DataTableToList<CitrixStorage>(DB.ExecuteDataset(
                                        @"SELECT DISTINCT StorageId, HostId, Name, Description, PhysicalSize, PhysicalUtilization, Type, ContentType, [Clustered], 
                                       IsToolsStorage, LocalCache, Shared, Tags, VirtualAllocation
                                       FROM tblCitrixStorage
                                       WHERE HostId = @hostId", DB.NewDBParameter("@hostId", hostId)));
        }

        public static List<CitrixPhysicalBlockDevice> GetPhysicalBlockDevicesByStorageId(int storageId)
        {
            return Utils.DataTableToList<CitrixPhysicalBlockDevice>(DB.ExecuteDataset(@"SELECT CurrentlyAttached, Location, Username, Type, Version FROM tblCitrixPhysicalBlockDevice WHERE StorageId = @storageId", DB.NewDBParameter("storageId", storageId)));
        }

        public static List<CitrixVirtualDiskImage> GetVirtualDiskImagesByStorageId(int storageId)
        {
            return Utils.DataTableToList<CitrixVirtualDiskImage>(DB.ExecuteDataset(@"SELECT Name, Description, AllowCaching, IsASnapshot, Location, Managed, MetadataLatest, Missing, OnBoot, 
                PhysicalUtilisation, ReadOnly, Sharable, StorageLock, Tags, Type, VirtualSize FROM tblCitrixVirtualDiskImage WHERE StorageId = @storageId", DB.NewDBParameter("storageId", storageId)));
        }

        /// <summary>
        /// Unfiltered: returns every info type row.
        /// </summary>
        public static List<CitrixHostExtraInfoType> GetExtraInfoTypes()
        {
            DataTable result = DB.ExecuteDataset("SELECT * FROM tblCitrixHostExtraInfoTypes");
            return Utils.DataTableToList<CitrixHostExtraInfoType>(result);
        }

        /// <summary>
        /// Returns the icon name of the first matching info type, or null when the ID is unknown.
        /// </summary>
        public static string GetExtraInfoTypeIcon(int infoTypeId)
        {
            DataTable result = DB.ExecuteDataset(@"SELECT ExtraInfoTypeIcon16 FROM tblCitrixHostExtraInfoTypes WHERE InfoTypeId = @infoTypeId", DB.NewDBParameter("@infoTypeId", infoTypeId));

            if (result.Rows.Count > 0)
            {
                return Utils.DataTableToList<CitrixGuestExtraInfoType>(result).First().ExtraInfoTypeIcon16;
            }
            return null;
        }
    }
}
