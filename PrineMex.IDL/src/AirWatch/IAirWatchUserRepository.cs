/*
 * Declares AirWatch user data access on the shared base repository, adding a lookup by UUID.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AirWatch;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.AirWatch
{
    public interface IAirWatchUserRepository : IRepositoryBase<AirWatchUser>
    {
        AirWatchUser GetUserByUuid(string uuid, IDbContext contextManagerContext);
    }
}
