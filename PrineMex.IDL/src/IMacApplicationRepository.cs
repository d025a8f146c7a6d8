/*
 * MacApplication repository contract with two reads per asset, one that includes software unis and
 * one ordered by recency. It also adds queries for distinct software uni ids and for asset ids
 * that have duplicate applications.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Mac;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL
{
    public interface IMacApplicationRepository : IRepositoryBase<MacApplication>
    {
        IList<MacApplication> GetByAssetIdWithSoftwareUnis(int assetId, IDbContext context);

        IEnumerable<int> GetAllDistinctSoftwareUniIds(IDbContext context);

        IList<int> GetDuplicateMacApplicationAssetIds(IDbContext context, int amountOfAssetsToTake);

        ICollection<MacApplication> GetByAssetIdOrderedByMostRecent(int assetId, IDbContext context);
    }
}
