/*
 * Counts stored auto-update errors for one version. It reads them through the base repository's
 * set for the context that a ContextManager gives, built from the factory and the caller's
 * context.
 */
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL.AutoUpdater;

namespace PrineMex.DL.Repositories.AutoUpdater
{
    public class AutoUpdateErrorRepository : RepositoryBase<AutoUpdateError>, IAutoUpdateErrorRepository
    {
        #region Constructors
        public AutoUpdateErrorRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
        #endregion
        #region Queries
        public int GetErrorCountByVersion(string version, IDbContext context)
        {
            using (var manager = new ContextManager(DbContextFactory, context))
            {
                // Count runs the query at once, so the number is computed before the using block
                // disposes the manager; only rows whose VersionInternal equals the given version
                // are counted.
                return GetDbSet(manager.Context).Count(error => error.VersionInternal == version);
            }
        }
        #endregion
    }
}
