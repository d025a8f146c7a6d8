using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Autorun;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Autorun;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace PrineMex.DL.Repositories.Autorun
{
    public class AutorunRepository : RepositoryBase<PrineMex.Domain.Autorun.Autorun>, IAutorunRepository
    {
        public AutorunRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Distinct ids are computed by the database; the query is materialized before
        /// the using block ends.
        /// </summary>
        public IEnumerable<int> GetAllDistinctAutorunUniIds(IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return base.GetDbSet(contextManager.Context).Select(a => a.AutorunUniId).Distinct().ToList();
            }
        }
    }
}
