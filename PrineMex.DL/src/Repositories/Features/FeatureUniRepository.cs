/*
 * Finds FeatureUni rows that no Feature refers to, and runs a stored procedure for older rows.
 * That method reads a batch size from configuration and computes a UTC cutoff. It passes both as
 * named SQL parameters through the context's Database facade, so the work happens on the server.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Features;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Features;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using PrineMex.Utilities;
using System;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace PrineMex.DL.Repositories.Features
{
    [CLSCompliant(false)]
    public class FeatureUniRepository : RepositoryBase<FeatureUni>, IFeatureUniRepository
    {
        public FeatureUniRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Returns only FeatureUni rows whose Features navigation is empty; the Any test is part of
        /// the query, so the database evaluates it.
        /// </summary>
        public IEnumerable<FeatureUni> GetAllUnusedFeatureUnis(IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context: dbContext))
            {
                // ToList runs the query, so results are loaded before the using block ends.
                return this.GetDbSet(contextManager.Context).Where(funi => !funi.Features.Any()).ToList();
            }
        }

        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            using (var contextPackage = new ContextManager(DbContextFactory, dbContext))
            {
                // Sql parameters
                var bulkRemovalCount = ConfigurationReader.GetIntSetting("BulkDeleteOfTemporaryTableEntriesAmount", 10000);
                // With numberOfDays 7 the cutoff is the current UTC time minus seven days; the
                // batch size comes from a setting, with 10000 passed as the default.
                DateTime numberOfDaysAgo = DateTime.UtcNow.AddDays(-numberOfDays);
                var numberOfDaysAgoParameter = new SqlParameter("@NumberOfDaysAgo", numberOfDaysAgo);
                var bulkRemovalCountParameter = new SqlParameter("@BulkRemovalCount", bulkRemovalCount);

                // Execute the query
                ((DbContext)contextPackage.Context).Database.ExecuteSqlRaw("EXEC CleanupOldFeatureUnisInLoop @NumberOfDaysAgo, @BulkRemovalCount;", numberOfDaysAgoParameter, bulkRemovalCountParameter);
            }
        }
    }
}
