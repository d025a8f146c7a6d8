/*
 * Extends the AutorunUni repository base with a query for unused entries and a removal based on
 * age, counted in days.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Autorun;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Autorun
{
    public interface IAutorunUniRepository : IRepositoryBase<AutorunUni>
    {
        IEnumerable<AutorunUni> GetUnusedAutorunUnis(IDbContext dbContext);

        void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext);
    }
}
