using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums;

namespace PrineMex.DL.Repositories
{
    public partial class AssetRepository
    {
        /// <summary>
        /// Records the asset's cloud status (IAssetCloudStatusRepository): one row an asset in tblAssetCloudStatus,
        /// updated when it stands, else added.
        /// </summary>
        public void UpsertCloudStatus(IDbConnection dbConnection, int assetId, CloudStatus cloudStatus)
        {
            if (DB.Instance.ExecuteNonQuery(dbConnection, "UPDATE tblAssetCloudStatus SET CloudStatus = @cloudStatus WHERE AssetID = @assetId",
                    DB.Instance.NewDBParameter("@cloudStatus", (int)cloudStatus), DB.Instance.NewDBParameter("@assetId", assetId)) == 0)
            {
                DB.Instance.ExecuteNonQuery(dbConnection, "INSERT INTO tblAssetCloudStatus (AssetID, CloudStatus) VALUES (@assetId, @cloudStatus)",
                    DB.Instance.NewDBParameter("@assetId", assetId), DB.Instance.NewDBParameter("@cloudStatus", (int)cloudStatus));
            }
        }
    }
}
