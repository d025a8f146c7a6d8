/*
 * Data access for SoftwareHistory rows. It returns an asset's history ordered most recent first,
 * and a list of asset ids with duplicate history entries, sized by a count argument.
 */
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Softwares;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Softwares
{
    [CLSCompliant(false)]
    public interface ISoftwareHistoryRepository : IRepositoryBase<SoftwareHistory>
    {
        ICollection<SoftwareHistory> GetSoftwareHistoryByAssetIdOrderedByMostRecent(int assetId, IDbContext context);
        IList<int> GetDuplicateSoftwareHistAssetIds(IDbContext context, int amountOfAssetIdsToTake);
    }
}
