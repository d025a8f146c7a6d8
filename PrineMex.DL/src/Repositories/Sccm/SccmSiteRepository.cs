/*
 * Queries the SCCM site records of one SCCM server, building on the shared repository base and
 * running the query inside a ContextManager made from the factory and the caller's context.
 */
namespace PrineMex.DL.Repositories.Sccm
{
    using System.Collections.Generic;
    using System.Linq;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Sccm;
    using PrineMex.IDL.Sccm;

    using Microsoft.EntityFrameworkCore;

    public class SccmSiteRepository : RepositoryBase<SccmSite>, ISccmSiteRepository
    {
        public SccmSiteRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public List<SccmSite> GetSitesByServer(int sccmServerId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Rows come back untracked, and ToList runs the query before the manager is
                // disposed at the end of the using block.
                return GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .Where(s => s.SccmServerId == sccmServerId)
                    .ToList();
            }
        }
    }
}
