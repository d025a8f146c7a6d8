using System.Data;

namespace LS.DAL
{
    public class AssetRepository
    {


        public AssetRepository()
        {
        }

        public string GetAssetName(int assetId)
        {
            string query = @"SELECT assetname FROM tblAssets WHERE AssetID = @assetId";

            // Returns null when no asset has the given id.
            return DB.ExecuteScalar(query, DB.NewDBParameter("@assetId", assetId))?.ToString();
        }

        public void DeleteAsset(int assetId)
        {
            DB.ExecuteNonQuery("DELETE FROM tblAssets WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId));
        }

        public void DeleteAssetRelation(int assetId)
        {
            // Removes links where the asset is either the parent or the child.
            DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE ParentAssetID = @ParentAssetID OR ChildAssetID = @ChildAssetID",
                DB.NewDBParameter("@ParentAssetID", assetId),
                DB.NewDBParameter("@ChildAssetID", assetId));
        }

        public DataTable GetAssetUniqueFields(int assetId)
        {
            return DB.ExecuteDataset("SELECT Domain, AssetName, Mac, Assettype, IPAddress, AssetUnique FROM tblAssets WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId));
        }

        public void UpdateAssetUnique(string assetUnique, int assetId)
        {
            DB.ExecuteNonQuery("UPDATE tblAssets SET AssetUnique = @AssetUnique WHERE AssetID = @AssetID",
                DB.NewDBParameter("@AssetUnique", assetUnique),
                DB.NewDBParameter("@AssetID", assetId));
        }

        /// <summary>
        /// checks if  Has Unique Asset and Unique Asset Is Still The Same.
        /// </summary>
        public bool AssetHasUniqueAssetUnique(string assetUnique, int assetId)
        {
            // Returns true when no other asset has this AssetUnique value.
            return DB.ExecuteDataset("SELECT AssetID FROM tblAssets WHERE AssetID <> @AssetID AND AssetUnique = @AssetUnique",
                DB.NewDBParameter("@AssetID", assetId),
                DB.NewDBParameter("@AssetUnique", assetUnique)).Rows.Count == 0;
        }

        /// <summary>
        /// get all assets with the same unique but not the same asset id.
        /// </summary>
        public DataTable GetAssetDataForAssetUnique(string assetUnique, int assetId)
        {
            return DB.ExecuteDataset("SELECT * FROM tblAssets WHERE Assetunique=@Assetunique AND AssetID <> @AssetID",
                DB.NewDBParameter("@Assetunique", assetUnique),
                DB.NewDBParameter("@AssetID", assetId));
        }

        public DataTable GetLimitedNetworkInfo(int assetId)
        {
            // The right join keeps the asset even when no switch has seen its MAC, leaving the
            // switch columns null; assets without a MAC are filtered out.
            string queryDevice = @"SELECT tblAssets.IPAddress, COALESCE (tblAssets.Mac, '') AS Mac, tblSNMPAssetMac.IfIndex, tblAssets_1.AssetID AS Switchassetid, 
                                                 tblAssets_1.AssetName AS switchassetname, tblSNMPInfo.Portname, tblSNMPInfo.IfDescription,tblSNMPInfo.ifName, tblSNMPInfo.ifAlias, tblSNMPAssetMac.LastSeen
                                                 FROM tblSNMPAssetMac LEFT JOIN
                                                 tblAssets AS tblAssets_1 ON tblSNMPAssetMac.AssetID = tblAssets_1.AssetID RIGHT JOIN
                                                 tblAssets ON tblSNMPAssetMac.AssetMacAddress = tblAssets.Mac LEFT JOIN
                                                 tblSNMPInfo ON tblAssets_1.AssetID = tblSNMPInfo.AssetID AND tblSNMPInfo.IfIndex = tblSNMPAssetMac.IfIndex
                                                 WHERE     (COALESCE (tblAssets.Mac, '') <> '') AND (tblAssets.AssetID = @AssetID) ORDER BY tblSNMPAssetMac.LastSeen DESC";

            // Results are ordered by LastSeen, newest first, so the first row is the most recent
            // switch port.
            return DB.ExecuteDataset(queryDevice, true, DB.NewDBParameter("@AssetID", assetId));
        }

          /// <summary>
        /// Gets the details of an asset type.
        /// </summary>
        /// <returns>An ADO.NET data-table containing the asset types.</returns>
        public DataTable GetAssetType(int assetId)
        {

            string query = @"SELECT AssetType FROM tblAssets WHERE AssetID = @AssetID";

            return DB.ExecuteDataset(query, DB.NewDBParameter("@AssetID", assetId));
        }


        /// <summary>
        /// Since the legacy code in this class refers to 'AssetType' as either an 
        /// Operating System type, host type, or host type category, this method has been mapped back 
        /// to the HostTypeId as well. It is preferred to use this method, or any other HostType method
        /// when referring to host type classification (and confusion)
        /// </summary>
        public int GetHostType(int assetId)
        {
            // HostTypeId is read here instead of AssetType, whose meaning varies from place to
            // place.
            string query = @"SELECT HostTypeId FROM tblAssets
                                                WHERE AssetID = @AssetID";
            
            // A missing asset or a NULL HostTypeId is passed through FixDbNull before being
            // returned as an int.
            return Utils.FixDbNull<int>(DB.ExecuteScalar(query, DB.NewDBParameter("@AssetID", assetId)));
        }

        /// <summary>
        /// Gets domain for asset
        /// </summary>
        public string GetDomainForAsset(int assetId)
        {
            return Utils.FixDbNull<string>(DB.ExecuteScalar("SELECT Domain FROM tblAssets WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId)));
        }

        /// <summary>
        /// Asset scan server
        /// </summary>
        public string GetScanServer(int assetId)
        {
            return Utils.FixDbNull<string>(DB.ExecuteScalar("SELECT Scanserver FROM tblAssets WHERE AssetID = @AssetID", DB.NewDBParameter("@AssetID", assetId)));
        }

        /// <summary>
        /// Count all assets.
        /// </summary>
        public int GetAssetCount()
        {
            // COUNT always returns exactly one row, so reading Rows[0][0] is always in range.
            return (int)DB.ExecuteDataset("SELECT COUNT(AssetID) AS totalCount FROM tblAssets").Rows[0][0];
        }
    }
}
