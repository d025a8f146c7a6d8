using System.Collections.Generic;
using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.QuickFixes;
using PrineMex.IDL.QuickFixes;

namespace PrineMex.DL.Repositories.QuickFixes
{
    [System.CLSCompliant(false)]
    public class QuickFixEngineeringRepository : RepositoryBase<QuickFixEngineering>, IQuickFixEngineeringRepository
    {
        public QuickFixEngineeringRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IEnumerable<int> GetAllDistinctQuickFixEngineeringUniIds(IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // Returns a deferred query built on a context the using block may dispose, so the
                // caller must enumerate it while that context is still alive.
                return GetDbSet(contextManager.Context).Select(qfe => qfe.QuickFixEngineeringUniId).Distinct();
            }
        }

        public IEnumerable<string> GetHotFixIdsByAssetId(int assetId, IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // Yields each hotfix id once, sorted ascending, for one asset; also deferred until
                // enumerated.
                return GetDbSet(contextManager.Context)
                    .Where(qfe => qfe.AssetId == assetId)
                    .Select(qfe => qfe.QuickFixEngineeringUni.HotFixId).Distinct()
                    .OrderBy(x => x);
            }
        }
    }
}
