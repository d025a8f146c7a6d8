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

        /// <summary>When the asset's computer object was last scanned in Active Directory; null when it never was.</summary>
        public DateTime? GetLastScan(int assetId)
        {
            object lastScanned = DB.ExecuteScalar(@"SELECT tblADObjects.LastScanned
                FROM tblADObjects
                INNER JOIN tblADComputers ON tblADComputers.ADObjectID = tblADObjects.ADObjectID
                WHERE tblADComputers.AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));
            return lastScanned == null || lastScanned == DBNull.Value ? (DateTime?)null : (DateTime)lastScanned;
        }
    }
}
