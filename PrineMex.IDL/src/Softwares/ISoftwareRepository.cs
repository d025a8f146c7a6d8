/*
 * Data access for an asset's Software rows. Variants also load unis or catalog info for one or
 * many assets, and there are lookups by software id or by asset and name. It also gives the
 * asset's last-scanned date, the distinct SoftwareUni ids, and duplicate-row asset ids sized by a
 * count argument.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Softwares;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.Softwares
{
    [CLSCompliant(false)]
    public interface ISoftwareRepository : IRepositoryBase<Software>
    {
        IList<Software> GetSoftwareAndUnisByAssetId(int assetId, IDbContext context);
        IList<Software> GetSoftwareAndCatalogInfoByAssetIds(List<int> assetIds, IDbContext context);
        Software GetBySoftwareId(int softwareId, IDbContext context);
        IList<Software> GetByAssetIdAndSoftwareName(int assetId, string softwareName, IDbContext context);
        DateTime GetLastScannedByAssetId(int assetId, IDbContext context);
        IEnumerable<int> GetAllDistinctSoftwareUniIds(IDbContext context);
        IList<int> GetDuplicateSoftwareAssetIds(IDbContext context, int amountOfAssetIdsToTake);
        ICollection<Software> GetSoftwareByAssetIdOrderedByMostRecent(int assetId, IDbContext context);
    }
}
