/*
 * Declares one call returning a sequence of integer ids, given a database context.
 */
using Ralvorix.EF.Toolkit;
using System.Collections.Generic;

namespace PrineMex.IBL.Boot
{
    public interface IBootConfigurationManager
    {
        IEnumerable<int> GetAllDistinctBootConfigurationUniIds(IDbContext dbContext);
    }
}
