/*
 * Declares removal of one AdGroup and retrieval of all groups as a list, each given the caller's
 * database context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using System.Collections.Generic;

namespace PrineMex.IBL.ActiveDirectory
{
    public interface IAdGroupManager
    {
        void Remove(AdGroup group, IDbContext context);
        List<AdGroup> GetAllIncludingAdObjects(IDbContext context);
    }
}
