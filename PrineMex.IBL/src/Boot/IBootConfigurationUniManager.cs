/*
 * Declares lookup of BootConfigurationUni entries from a context and removal of a supplied
 * sequence. The lookup's result type matches the removal's parameter, so one can feed the other.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Boot;

namespace PrineMex.IBL.Boot
{
    public interface IBootConfigurationUniManager
    {
        void RemoveAndSaveMultiple(IEnumerable<BootConfigurationUni> unusedBootConfigUnis, IDbContext dbContext);
        IEnumerable<BootConfigurationUni> GetUnusedBootConfigurationUnis(IDbContext dbContext);
    }
}
