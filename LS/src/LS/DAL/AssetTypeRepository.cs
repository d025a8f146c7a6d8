/*
 * Looks up the name of a numeric asset type in tsysAssetTypes. It returns null when the scalar
 * query yields null.
 */
namespace LS.DAL
{
    public class AssetTypeRepository
    {
        public AssetTypeRepository()
        {
        }

        public string GetAssetTypename(int assetType)
        {
            string query = @"SELECT AssetTypename FROM tsysAssetTypes WHERE AssetType = @AssetType";

            return DB.ExecuteScalar(query,DB.NewDBParameter("@AssetType", assetType))?.ToString();
        }
    }
}
