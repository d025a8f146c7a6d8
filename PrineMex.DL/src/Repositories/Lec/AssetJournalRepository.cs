using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.DBProducer;
using PrineMex.IDL.Lec;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Lec
{
    /// <summary>
    /// Repository for managing asset journal records.
    /// </summary>
    public class AssetJournalRepository : RepositoryBase<AssetJournalRecord>, IAssetJournalRepository
    {
        public AssetJournalRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Retrieves a collection of asset journal records from the database based on the specified parameters.
        /// </summary>
        /// <param name="context">The database context to use for the operation.</param>
        /// <param name="numberOfRows">The number of rows to retrieve. Default is 5000.</param>
        /// <returns>A collection of <see cref="AssetJournalRecord"/> objects.</returns>
        public ICollection<AssetJournalRecord> Take(IDbContext context, int numberOfRows = 5000)
        {
            // ContextManager works with the supplied context or a context from the factory, and
            // the using statement disposes it once the query has been materialised by ToList.
            using var contextManager = new ContextManager(DbContextFactory, context);
            // Ordering by Id before Take makes the batch deterministic: the lowest ids come first,
            // so a batch of 5000 holds the 5000 oldest records. A zero or negative count yields an
            // empty list.
            return GetDbSet(contextManager.Context).OrderBy(t => t.Id).Take(numberOfRows).ToList();
        }

        /// <summary>
        /// Retrieves the maximum ID from the asset journal records in the database.
        /// </summary>
        /// <param name="context">The database context to use for the operation.</param>
        /// <returns>The maximum ID, or 0 if no records exist.</returns>
        public long GetMaxId(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            // Only the Id column is projected and sorted. On an empty table FirstOrDefault returns
            // the default long, 0, so callers cannot tell "no rows" from a record with id 0.
            return GetDbSet(contextManager.Context).Select(t => t.Id).OrderByDescending(t => t).FirstOrDefault();
        }
    }
}
