/*
 * Reads ExtendedDisplayUni rows through the shared repository base and runs a stored procedure for
 * them. The lookup returns the first row whose model and manufacturer both match exactly. The
 * other method sends a UTC age cutoff and a batch size, taken from configuration, to a stored
 * procedure in a single raw SQL call.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.ExtendedDisplay;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ExtendedDisplay;
using System;
using PrineMex.Utilities;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace PrineMex.DL.Repositories.ExtendedDisplay
{
    [System.CLSCompliant(false)]
    public sealed class ExtendedDisplayUniRepository : RepositoryBase<ExtendedDisplayUni>, IExtendedDisplayUniRepository
    {
        public ExtendedDisplayUniRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Queries the supplied context directly, without a ContextManager, and returns null when
        /// no row matches both values.
        /// </summary>
        public ExtendedDisplayUni GetByModelAndManufacturer(string model, string manufacturer, IDbContext context)
        {
            return this.GetDbSet(context).FirstOrDefault(eu => eu.Model == model && eu.Manufacturer == manufacturer);
        }

        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            using (var contextPackage = new ContextManager(DbContextFactory, dbContext))
            {
                // Sql parameters
                var bulkRemovalCount = ConfigurationReader.GetIntSetting("BulkDeleteOfTemporaryTableEntriesAmount", 10000);
                // The cutoff is in UTC, so with numberOfDays 30 it is the current UTC time minus
                // 30 days; 0 gives now, and a negative value gives a time in the future.
                DateTime numberOfDaysAgo = DateTime.UtcNow.AddDays(-numberOfDays);
                var numberOfDaysAgoParameter = new SqlParameter("@NumberOfDaysAgo", numberOfDaysAgo);
                var bulkRemovalCountParameter = new SqlParameter("@BulkRemovalCount", bulkRemovalCount);

                // Execute the query
                ((DbContext)contextPackage.Context).Database.ExecuteSqlRaw("EXEC CleanupOldExtendedDisplayUnisInLoop @NumberOfDaysAgo, @BulkRemovalCount;", numberOfDaysAgoParameter, bulkRemovalCountParameter);
            }
        }
    }    
}
