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

        /// <summary>The asset's SCCM record (the most recently scanned one), or null.</summary>
        public SccmAsset GetSccmAssetByAssetId(int assetId)
        {
            return Utils.DataTableToList<SccmAsset>(DB.ExecuteDataset("SELECT TOP 1 * FROM Inv.SccmAsset WHERE AssetId = @assetId ORDER BY LastScanDate DESC",
                DB.NewDBParameter("@assetId", assetId))).FirstOrDefault();
        }

        /// <summary>
        /// The software the service's SccmSoftwareMap stores; its table and column names are hidden strings in the
        /// service, so they are named here by the placeholders that mapping yields.
        /// </summary>
        public List<SccmSoftware> GetSccmSoftwares(int sccmAssetId)
        {
            return Utils.DataTableToList<SccmSoftware>(DB.ExecuteDataset(@"SELECT [[string -2003538415]]] AS DisplayName, [[string -2003545053]]] AS Version, [[string -2003426815]]] AS Publisher,
                    [[string -2003454413]]] AS InstallDate, [[string -2003426772]]] AS Is64Bit
                FROM [[string -2003549132]]].[[string -2003426917]]] WHERE [[string -2003426753]]] = @sccmAssetId ORDER BY 1",
                DB.NewDBParameter("@sccmAssetId", sccmAssetId)));
        }

        public List<SccmNetworkAdapter> GetSccmNetworkAdapters(int sccmAssetId)
        {
            return Utils.DataTableToList<SccmNetworkAdapter>(DB.ExecuteDataset("SELECT [Index], IpAddress, IpSubnet, MacAddress, ServiceName FROM DataAccess.SccmNetworkAdapters WHERE SccmAssetId = @sccmAssetId ORDER BY [Index]",
                DB.NewDBParameter("@sccmAssetId", sccmAssetId)));
        }

        public DataTable GetAssetsForSccmSiteId(int sccmSiteId)
        {
            return DB.ExecuteDataset("SELECT * FROM Inv.SccmAsset WHERE SccmSiteId = @sccmSiteId ORDER BY Name", DB.NewDBParameter("@sccmSiteId", sccmSiteId));
        }
    }
}
