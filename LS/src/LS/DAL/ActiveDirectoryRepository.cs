using System;
using System.Collections.Generic;
using LS.Models.ActiveDirectory;

namespace LS.DAL
{
    /// <summary>Reads an asset's Active Directory data: its computer object (tblADComputers) and what hangs on it.</summary>
    public class ActiveDirectoryRepository
    {
        public List<BitLockerRecoveryKey> GetBitLockerRecoveryKeys(int assetId)
        {
            return Utils.DataTableToList<BitLockerRecoveryKey>(DB.ExecuteDataset(@"SELECT tblADBitLockerRecoveryKey.RecoveryKey
                FROM tblADBitLockerRecoveryKey
                INNER JOIN tblADComputers ON tblADComputers.ADObjectID = tblADBitLockerRecoveryKey.AdObjectId
                WHERE tblADComputers.AssetID = @assetId
                ORDER BY tblADBitLockerRecoveryKey.idADBitLockerRecoveryKey", DB.NewDBParameter("@assetId", assetId)));
        }

        /// <summary>The groups the asset's computer object is a direct member of, by name.</summary>
        public List<AdGroup> GetAssetAdGroups(int assetId)
        {
            return Utils.DataTableToList<AdGroup>(DB.ExecuteDataset(@"SELECT tblADGroups.name AS Name, tblADGroups.Description
                FROM tblADGroups
                INNER JOIN tblADMembership ON tblADMembership.ParentAdObjectID = tblADGroups.ADObjectID
                INNER JOIN tblADComputers ON tblADComputers.ADObjectID = tblADMembership.ChildAdObjectID
                WHERE tblADComputers.AssetID = @assetId
                ORDER BY tblADGroups.name", DB.NewDBParameter("@assetId", assetId)));
        }

        /// <summary>When the asset's computer object was last scanned in Active Directory; null when it never was.</summary>
        public DateTime? GetLastScan(int assetId)
        {
            object lastScanned = DB.ExecuteScalar(@"SELECT tblADObjects.LastScanned
                FROM tblADObjects
                INNER JOIN tblADComputers ON tblADComputers.ADObjectID = tblADObjects.ADObjectID
                WHERE tblADComputers.AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));
            return lastScanned == null || lastScanned == DBNull.Value ? null : (DateTime)lastScanned;
        }
    }
}
