/*
 * Looks up OidKey records belonging to a single target.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Oid;

namespace PrineMex.DL.Repositories;

public class OidKeyRepository : RepositoryBase<OidKey>, IOidKeyRepository
{
    public OidKeyRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    /// <summary>
    /// Returns every OidKey whose TargetId equals targetId, or an empty list when none exist.
    /// </summary>
    public IList<OidKey> GetOidKeys(int targetId, IDbContext context)
    {
        return FindBy(x => x.TargetId == targetId, context);
    }
}
