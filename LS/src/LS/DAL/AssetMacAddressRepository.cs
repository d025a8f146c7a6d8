/*
 * Looks up and inserts MAC address rows. The MAC is upper-cased before every query and insert, so
 * stored and searched values use the same case.
 */
using System;
using System.Data;

namespace LS.DAL
{
    public class AssetMacAddressRepository
    {

        public AssetMacAddressRepository()
        {
        }

        /// <summary>
        /// Leaves out rows for the given asset, so only other assets with that MAC are returned.
        /// Because the match uses LIKE, any % or _ in mac acts as a wildcard.
        /// </summary>
        public DataTable GetMacAddressDataForMacAddress(String mac, int assetId)
        {
            return DB.ExecuteDataset("SELECT * FROM tblAssetMacAddress WHERE Mac LIKE @Mac AND AssetID <> @AssetID",
                DB.NewDBParameter("@Mac", mac.ToUpper()),
                DB.NewDBParameter("@AssetID", assetId));
        }

        public DataTable GetMacAddressDataForMacAddress(String mac)
        {
            return DB.ExecuteDataset("SELECT * FROM tblAssetMacAddress WHERE Mac LIKE @Mac",
                DB.NewDBParameter("@Mac", mac.ToUpper()));
        }

        public void InsertNewMacAddress(String mac, int assetId)
        {
            DB.ExecuteNonQuery("INSERT tblAssetMacAddress (Mac, AssetID) VALUES (@Mac, @AssetID)",
                DB.NewDBParameter("@Mac", mac.ToUpper()),
                DB.NewDBParameter("@AssetID", assetId));
        }
    }
}
