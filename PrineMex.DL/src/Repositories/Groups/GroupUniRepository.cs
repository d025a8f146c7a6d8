/*
 * Finds GroupUni rows with no Group attached and sends an age cutoff and a batch size to a stored
 * procedure. Both paths use a ContextManager built from the factory and the caller's context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Groups;
using PrineMex.IDL.Groups;
using PrineMex.Utilities;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Groups
{
    [CLSCompliant(false)]
    public class GroupUniRepository : RepositoryBase<GroupUni>, IGroupUniRepository
    {
        public GroupUniRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public IEnumerable<GroupUni> GetAllUnusedGroupUnis(IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context: dbContext))
            {
                // The filter runs in SQL as a NOT EXISTS over groups. The result is materialized
                // before the context manager is disposed.
                return this.GetDbSet(contextManager.Context).Where(guni => !guni.Groups.Any()).ToList();
            }
        }

        /// <summary>
        /// The work is a single ExecuteSqlRaw call on the manager's context. The context is cast to
        /// DbContext because the raw SQL call needs its Database facade, and the procedure receives
        /// the cutoff and the batch size as named parameters.
        /// </summary>
        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            using (var contextPackage = new ContextManager(DbContextFactory, dbContext))
            {
                // Sql parameters
                var bulkRemovalCount = ConfigurationReader.GetIntSetting("BulkDeleteOfTemporaryTableEntriesAmount", 10000);
                // With numberOfDays 90 the cutoff is the current UTC time minus 90 days; a
                // negative value moves the cutoff into the future.
                DateTime numberOfDaysAgo = DateTime.UtcNow.AddDays(-numberOfDays);
                var numberOfDaysAgoParameter = new SqlParameter("@NumberOfDaysAgo", numberOfDaysAgo);
                var bulkRemovalCountParameter = new SqlParameter("@BulkRemovalCount", bulkRemovalCount);

                // Execute the query
                ((DbContext)contextPackage.Context).Database.ExecuteSqlRaw("EXEC CleanupOldGroupUnisInLoop @NumberOfDaysAgo, @BulkRemovalCount;", numberOfDaysAgoParameter, bulkRemovalCountParameter);
            }
        }
    }
}
