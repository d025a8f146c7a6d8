/*
 * Lists the distinct unified share ids used by share rows, querying the base repository's DbSet
 * through a ContextManager built from the factory and the caller's context.
 */
namespace PrineMex.DL.Repositories.Shares
{
    using System.Collections.Generic;
    using System.Linq;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Shares;
    using PrineMex.IDL.Shares;

    public class ShareRepository : RepositoryBase<Share>, IShareRepository
    {
        public ShareRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Each unified share id appears once however many share rows point to it.
        /// </summary>
        public IEnumerable<int> GetAllDistinctShareUniIds(IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // ToList runs the query before the using block disposes the context manager, so
                // the caller gets a filled list rather than a deferred query.
                return this.GetDbSet(contextManager.Context)
                    .Select(s => s.ShareUniqueId)
                    .Distinct()
                    .ToList();
            }
        }
    }
}
