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
                // Materialises the ids before the using block may dispose the context, so the
                // caller can enumerate them after that context is gone.
                return GetDbSet(contextManager.Context).Select(qfe => qfe.QuickFixEngineeringUniId).Distinct().ToList();
            }
        }

        public IEnumerable<string> GetHotFixIdsByAssetId(int assetId, IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // Yields each hotfix id once, sorted ascending, for one asset; also materialised
                // before the context is released.
                return GetDbSet(contextManager.Context)
                    .Where(qfe => qfe.AssetId == assetId)
                    .Select(qfe => qfe.QuickFixEngineeringUni.HotFixId).Distinct()
                    .OrderBy(x => x)
                    .ToList();
            }
        }
    }
}
