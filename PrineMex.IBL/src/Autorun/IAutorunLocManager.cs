/*
 * Declares one call removing a sequence of AutorunLoc records against a caller-supplied database
 * context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Autorun;
using System.Collections.Generic;

namespace PrineMex.IBL.Autorun
{
    public interface IAutorunLocManager
    {
        void RemoveAndSaveMultiple(IEnumerable<AutorunLoc> autorunLocs, IDbContext dbContext);
    }
}
