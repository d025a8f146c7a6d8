/*
 * Autorun repository contract that adds a query for the distinct AutorunUni ids found across
 * autoruns.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Autorun;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Autorun
{
    public interface IAutorunRepository : IRepositoryBase<Domain.Autorun.Autorun>
    {
        IEnumerable<int> GetAllDistinctAutorunUniIds(IDbContext context);
    }
}
