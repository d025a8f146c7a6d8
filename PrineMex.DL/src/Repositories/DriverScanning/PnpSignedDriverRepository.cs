/*
 * Reads PnpSignedDriver rows through a ContextManager built from the factory and the given
 * context, and returns the distinct DriverUniId values they reference.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.DriverScanning;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.DriverScanning;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories.DriverScanning
{
    public class PnpSignedDriverRepository : RepositoryBase<PnpSignedDriver>, IPnpSignedDriverRepository
    {
        public PnpSignedDriverRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Repeated ids collapse to one entry through Distinct, and an empty table gives an empty
        /// list rather than null.
        /// </summary>
        public IEnumerable<int> GetAllDistinctPnpDriverUniIds(IDbContext dbContext)
        {
            using ContextManager contextManager = new (this.DbContextFactory, dbContext);
            // The query is materialized here, so it runs before the context
            // manager has been disposed.
            return this.GetDbSet(contextManager.Context).Select(x => x.DriverUniId).Distinct().ToList();
        }
    }
}
