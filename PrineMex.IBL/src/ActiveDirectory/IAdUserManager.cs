/*
 * Declares removal by username and domain, listing users with excluded domains, and listing user
 * domain names, all against a caller-supplied context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using System.Collections.Generic;

namespace PrineMex.IBL.ActiveDirectory
{
    /// <summary>
    /// Opts the interface out of CLS compliance checking.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IAdUserManager
    {
        void RemoveBy(string username, string userDomain, IDbContext context);
        List<AdUser> GetAll(IDbContext context, List<string> excludedDomains);
        List<string> GetAllUserDomains(IDbContext context);
    }
}
