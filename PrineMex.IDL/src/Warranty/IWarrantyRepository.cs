/*
 * Adds a query for the ids of assets whose warranty results failed and are to be rescanned.
 */
using System.Collections.Generic;
using PrineMex.Domain.Warranty;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.Warranty
{
    public interface IWarrantyRepository : IRepositoryBase<Domain.Warranty.Warranty>
    {
        List<int> GetAllFailedAssetWarrantiesToRescan(IDbContext context);
    }
}
