/*
 * Data access for per-asset service rows. It finds started services matching an asset and a
 * service name, gets the asset's last-scanned date, and lists the distinct AssetServiceUni ids.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Services;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL.Services
{
    public interface IAssetServiceRepository : IRepositoryBase<AssetService>
    {
        IList<AssetService> GetStartedByAssetIdAndServiceName(int assetId, string serviceName, IDbContext dbContext);
        DateTime GetLastScannedByAssetId(int assetId, IDbContext dbContext);
        IEnumerable<int> GetAllDistinctAssetServiceUniIds(IDbContext dbContext);
    }
}
