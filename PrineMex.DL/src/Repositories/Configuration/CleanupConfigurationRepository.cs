/*
 * Reads cleanup configuration rows, either all of them or the one for a named server. Each read
 * goes through a context the caller passes, or one that ContextManager provides.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Configuration;
using PrineMex.IDL.Configuration;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Configuration
{
    public class CleanupConfigurationRepository : RepositoryBase<CleanupConfiguration>, ICleanupConfigurationRepository
    {
        public CleanupConfigurationRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// The DbSet is materialized before the ContextManager is disposed, so enumerating the result
        /// works even if the manager created its own context.
        /// </summary>
        public IEnumerable<CleanupConfiguration> GetAllCleanupConfigurations(IDbContext dbContext)
        {
            using var contextManager = new ContextManager(DbContextFactory, dbContext);
            return GetDbSet(contextManager.Context).ToList();
        }

        /// <summary>
        /// Returns null when no row's CleanupServer equals serverName. If several rows match, the
        /// one the database returns first is taken, because no ordering is applied.
        /// </summary>
        public CleanupConfiguration? GetCleanupConfiguration(string serverName, IDbContext dbContext)
        {
            using var contextManager = new ContextManager(DbContextFactory, dbContext);

            // FirstOrDefault runs the query at once, so the entity is loaded before the manager is
            // disposed.
            return GetDbSet(contextManager.Context)
                .FirstOrDefault(configuration => configuration.CleanupServer == serverName);
        }
    }
}
