/*
 * Data access for SCCM assets. It looks them up by asset id or SCCM server id and fills a given
 * asset's child data. It also finds candidate server assets by name, domain and a list of site
 * ids.
 */
using System.Collections.Generic;
using PrineMex.Domain.Sccm;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Sccm
{
    public interface ISccmAssetRepository : IRepositoryBase<SccmAsset>
    {
        SccmAsset FindByAssetId(int id, IDbContext context = null);
        List<SccmAsset> GetAssetsByServer(int sccmServerId, IDbContext context = null);
        void FillSccmAssetChildren(SccmAsset sccmAssetToSave, IDbContext context);
        List<SccmAsset> GetPossibleSccmServers(string serverName, string serverDomain, List<int> siteIds, IDbContext context);
    }
}
