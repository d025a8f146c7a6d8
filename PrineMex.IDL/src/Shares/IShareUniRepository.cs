/*
 * Returns unused ShareUni records, and removes and saves records older than a given number of
 * days, mirroring the AssetServiceUni repository.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Shares;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Shares
{
    public interface IShareUniRepository : IRepositoryBase<ShareUni>
    {
        IEnumerable<ShareUni> GetAllUnusedShareUnis(IDbContext dbContext);
        void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext);
    }
}
