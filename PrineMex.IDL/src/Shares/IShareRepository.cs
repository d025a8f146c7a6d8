/*
 * Adds a query for the distinct ShareUni ids found on Share records.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Shares;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Shares
{
    public interface IShareRepository : IRepositoryBase<Share>
    {
        IEnumerable<int> GetAllDistinctShareUniIds(IDbContext dbContext);
    }
}
