/*
 * Returns unused AssetServiceUni records, and removes and saves records older than a given number
 * of days.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Services;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Services
{
    public interface IAssetServiceUniRepository : IRepositoryBase<AssetServiceUni>
    {
        IEnumerable<AssetServiceUni> GetAllUnusedAssetServiceUnis(IDbContext dbContext);
        void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext);
    }
}
