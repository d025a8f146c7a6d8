using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Intune;
using PrineMex.IDL;
using PrineMex.IDL.Intune;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;

namespace PrineMex.DL.Repositories.Intune
{
    public class IntuneContainerRepository : RepositoryBase<IntuneContainer>, IIntuneContainerRepository
    {
        public IntuneContainerRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }

        public IntuneContainer GetByAppId(Guid appId, IDbContext context)
        {
            // Uses the caller's context when one is given; otherwise the ContextManager provides
            // one for this call only.
            using (var contextManager = new ContextManager(DbContextFactory, context, null))
            {
                // AppId is stored as text, so the Guid is compared in its default hyphenated
                // string form; returns null when no container matches. (A container has no customer: no
                // entity, table or column holds one, so none is loaded.)
                return
                    GetDbSet(contextManager.Context)
                    .Include(i => i.IntuneApplications)
                    .Include(i => i.IntuneDevices)
                    .FirstOrDefault(i=> i.AppId==appId.ToString());
            }
        }

        /// <summary>
        /// Loads a tenant container together with its devices, each device's asset and that asset's
        /// custom data.
        /// </summary>
        public IntuneContainer GetByTenantId(Guid tenantId, IDbContext context, bool disableTracking = false)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // With disableTracking, the returned graph is detached, so edits to it are not
                // saved by this context.
                return (disableTracking ? GetDbSet(contextManager.Context).AsNoTracking() : GetDbSet(contextManager.Context))
                    .Include(i => i.IntuneDevices)
                        .ThenInclude(i => i.Asset)
                            .ThenInclude(i => i.AssetCustom)
                    .FirstOrDefault(i => i.TenantId == tenantId);
            }
        }
    }
}
