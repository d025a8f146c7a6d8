/*
 * Declares one call taking only a database context, with no user list passed in.
 */
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL
{
    public interface IWebTabManager
    {
        void AddNonItDevicesPageForAllUsers(IDbContext context);
    }
}
