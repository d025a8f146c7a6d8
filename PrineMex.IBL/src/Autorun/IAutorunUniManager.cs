/*
 * Declares one call returning a sequence of AutorunUni entries, given a database context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Autorun;
using System.Collections.Generic;

namespace PrineMex.IBL.Autorun
{
    public interface IAutorunUniManager
    {
        IEnumerable<AutorunUni> GetUnusedAutorunUnis(IDbContext dbContext);
    }
}
