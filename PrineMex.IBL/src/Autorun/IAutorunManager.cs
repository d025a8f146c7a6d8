/*
 * Declares one call returning a sequence of integer ids from a given database context.
 */
using Ralvorix.EF.Toolkit;
using System.Collections.Generic;

namespace PrineMex.IBL.Autorun
{
    public interface IAutorunManager
    {
        IEnumerable<int> GetAllDistinctAutorunUniIds(IDbContext dbContext);
    }
}
