/*
 * Reads BusConfig rows through the caller's IDbContext. Each method wraps that context and the
 * inherited DbContextFactory in a ContextManager, then queries the BusConfig set of the manager's
 * Context. Related entities are not included.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.OT;
using PrineMex.IDL.OT;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.OT
{
    public class OTBusConfigRepository : RepositoryBase<BusConfig>, IOTBusConfigRepository
    {
        public OTBusConfigRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        public BusConfig GetById(Guid busConfigId, IDbContext context)
        {
            using (ContextManager context2 = new ContextManager(DbContextFactory, context))
            {
                // Returns null when no BusConfig has this Id.
                return GetDbSet(context2.Context).FirstOrDefault(bs => bs.Id == busConfigId);
            }
        }

        public List<BusConfig> GetByMainModuleId(Guid mainModuleId, IDbContext context)
        {
            using (ContextManager context2 = new ContextManager(DbContextFactory, context))
            {
                // ToList runs the query before the using block disposes the manager. An unmatched
                // MainModuleId gives an empty list, not null.
                return GetDbSet(context2.Context).Where(bs => bs.MainModuleId == mainModuleId).ToList();
            }
        }
    }
}
