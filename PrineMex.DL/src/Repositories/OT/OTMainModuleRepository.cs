/*
 * Loads one MainModule by Id, together with its ExtendedInformation and ScannedBy navigations. The
 * query goes through a ContextManager that wraps the caller's context.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using System;
using System.Linq;
using PrineMex.Domain.OT;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.OT;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.OT
{
    [System.CLSCompliant(false)]
    public class OTMainModuleRepository : RepositoryBase<MainModule>, IOTMainModuleRepository
    {
        public OTMainModuleRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        public MainModule GetByMainModuleId(Guid id, IDbContext context)
        {
            using (ContextManager contextCtxManager = new ContextManager(DbContextFactory, context))
            {
                // Both Include calls make EF Core fetch these navigations in the same query, so
                // they are filled on the returned entity. The result is null when no row has the
                // Id.
                return GetDbSet(contextCtxManager.Context).Include(mm => mm.ExtendedInformation).Include(mm => mm.ScannedBy)
                    .FirstOrDefault(mm => mm.Id == id);
            }
        }
    }
}
