/*
 * Declares fetching one SystemPackage by id through a caller-supplied IDbContext.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IBL.Deployment
{
    public interface ISystemPackageManager
    {
        SystemPackage GetSystemPackage(int packageId, IDbContext context);
    }
}
