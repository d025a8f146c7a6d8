/*
 * Looks up the HubLink for a hub, querying through a ContextManager that wraps the caller's
 * context and the inherited DbContextFactory.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.OT;
using PrineMex.IDL.OT;
using System;
using System.Linq;

namespace PrineMex.DL.Repositories.OT
{
    public class OTHubLinkRepository : RepositoryBase<HubLink>, IOTHubLinkRepository
    {
        public OTHubLinkRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        public HubLink GetHubLinkByHubId(Guid id, IDbContext context)
        {
            using (ContextManager contextCtxManager = new ContextManager(DbContextFactory, context))
            {
                // Returns the first link whose HubId matches, or null if there is none. No
                // ordering is applied when several links share that HubId.
                return GetDbSet(contextCtxManager.Context).FirstOrDefault(el => el.HubId == id);
            }
        }
    }
}
