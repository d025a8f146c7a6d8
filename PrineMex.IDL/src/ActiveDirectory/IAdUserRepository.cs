/*
 * Extends the AdUser repository base with a lookup by AdObject id and a removal keyed by username
 * together with user domain.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ActiveDirectory
{
    public interface IAdUserRepository : IRepositoryBase<AdUser>
    {
        AdUser GetByAdObjectId(int adObjectId, IDbContext context);

        void RemoveBy(string username, string userdomain, IDbContext context);
    }
}
