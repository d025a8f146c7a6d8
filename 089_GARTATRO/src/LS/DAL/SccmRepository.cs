using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models.Sccm;

namespace LS.DAL
{
    /// <summary>Reads what the scanning service stored of SCCM servers (Sccm_Servers), their sites (Sccm_Sites) and their assets (Inv.SccmAsset).</summary>
    public class SccmRepository
    {
        public SccmServer GetSccmServerByAssetId(int assetId)
        {
            return Utils.DataTableToList<SccmServer>(DB.ExecuteDataset("SELECT Sccm_ServerID AS SccmServerId, * FROM Sccm_Servers WHERE AssetID = @assetId",
                DB.NewDBParameter("@assetId", assetId))).FirstOrDefault();
        }

        public List<SccmSite> GetSccmSitesBySccmServerId(int sccmServerId)
        {
            return Utils.DataTableToList<SccmSite>(DB.ExecuteDataset("SELECT Sccm_SiteID AS SccmSiteId, Sccm_ServerID AS SccmServerId, * FROM Sccm_Sites WHERE Sccm_ServerID = @sccmServerId ORDER BY Name",
                DB.NewDBParameter("@sccmServerId", sccmServerId)));
        }

        public SccmSite GetSccmSiteBySccmSiteId(int sccmSiteId)
        {
            return Utils.DataTableToList<SccmSite>(DB.ExecuteDataset("SELECT Sccm_SiteID AS SccmSiteId, Sccm_ServerID AS SccmServerId, * FROM Sccm_Sites WHERE Sccm_SiteID = @sccmSiteId",
                DB.NewDBParameter("@sccmSiteId", sccmSiteId))).FirstOrDefault();
        }

        public DataTable GetAssetsForSccmSiteId(int sccmSiteId)
        {
            return DB.ExecuteDataset("SELECT * FROM Inv.SccmAsset WHERE SccmSiteId = @sccmSiteId ORDER BY Name", DB.NewDBParameter("@sccmSiteId", sccmSiteId));
        }
    }
}
