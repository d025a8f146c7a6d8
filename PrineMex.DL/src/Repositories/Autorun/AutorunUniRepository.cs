/*
 * Finds and purges AutorunUni rows that no Autorun row references. Both methods open a
 * ContextManager from the base factory and the caller's context. The query copies its matches into
 * a list, so they remain usable after the manager is disposed. The purge runs one raw SQL delete
 * in the database and removes only a capped batch of old, unreferenced rows.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using PrineMex.Domain.Autorun;
using PrineMex.IDL.Autorun;

namespace PrineMex.DL.Repositories.Autorun
{
    [CLSCompliant(false)]
    public class AutorunUniRepository : RepositoryBase<AutorunUni>, IAutorunUniRepository
    {
        public AutorunUniRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Returns records no Autorun row points at; the results are read into memory before
        /// the context manager is disposed.
        /// </summary>
        public IEnumerable<AutorunUni> GetUnusedAutorunUnis(IDbContext dbContext)
        {
            using var context = new ContextManager(DbContextFactory, dbContext);
            return GetDbSet(context.Context).
                Where(e => !e.Autoruns.Any()).
                ToList();
        }

        /// <summary>
        /// A single call deletes at most the limit, so any further qualifying rows remain until a
        /// later call; the NOT EXISTS test applies the same unused rule as GetUnusedAutorunUnis.
        /// </summary>
        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            using var context = new ContextManager(DbContextFactory, dbContext);
            // 10000 is passed as the default value for the setting lookup.
            var deletionLimit = ConfigurationReader.GetIntSetting("Autoruns.Deletion.Limit", 10000);

            // The cutoff is taken in UTC. For example, numberOfDays 30 deletes rows updated more
            // than 30 days before now.
            DateTime date = DateTime.UtcNow.AddDays(-numberOfDays);
            ((DbContext)context.Context).Database.ExecuteSqlRaw(
                string.Format("DELETE TOP(@DeletionLimit) FROM dbo.AutorunUni" +
                        " WHERE UpdatedAt < @updatedAt" +
                        " AND NOT EXISTS (SELECT 1 FROM dbo.Autorun WHERE AutorunUniId = AutorunUni.Id)"),
            new SqlParameter("@updatedAt", date), new SqlParameter("@DeletionLimit", deletionLimit));
        }
    }
}
