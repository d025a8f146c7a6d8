/*
 * Loads the stored website clicks so they can be sent, then deletes a sent batch. Both calls wrap
 * the supplied context in a ContextManager built from the factory and disposed when the call ends.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public class WebsiteClickRepository : RepositoryBase<WebsiteClick>, IWebsiteClickRepository
    {
        public WebsiteClickRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<WebsiteClick> GetWebsiteClicksToSend(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // ToList loads the rows before the using block ends, so the returned list does not
                // depend on the manager.
                return GetDbSet(contextManager.Context).ToList();
            }
        }
        
        public void RemoveSentWebsiteClicks(List<WebsiteClick> websiteClicks, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Pass the clicks that GetWebsiteClicksToSend returned, so that clicks recorded
                // since then stay stored for the next send.
                RemoveAndSaveMultiple(websiteClicks, contextManager.Context);
            }
        }
    }
}
