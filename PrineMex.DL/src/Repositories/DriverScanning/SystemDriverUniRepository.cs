/*
 * Stores and reads SystemDriverUni records through Entity Framework Core and stored procedures.
 * Each method wraps the caller's context in a ContextManager that is disposed when the method
 * returns, so each result is built inside that block. The methods build a case-insensitive
 * name-to-id map, get a unique key from a procedure called with four descriptive fields, list
 * records that no SystemDriver uses, and delete records older than a number of days in batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.EFCore;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.DriverScanning;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.DriverScanning
{
    [CLSCompliant(false)]
    public class SystemDriverUniRepository : RepositoryBase<SystemDriverUni>, ISystemDriverUniRepository
    {
        public SystemDriverUniRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public Dictionary<string, int> GetAllAsNameAndId(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Names that differ only in case map to one key, the first id returned; a null
                // result from GetAll yields null, not an empty map.
                var systemDriverUnis = GetAll(contextManager.Context)?.ToLookup(sdu => sdu.Name, sdu => sdu.Id, StringComparer.InvariantCultureIgnoreCase).ToDictionary(x => x.Key, x => x.First(), StringComparer.InvariantCultureIgnoreCase);
                return systemDriverUnis;
            }
        }

        public int GetUniqueKey(IDB db, IDbContext dbContext, SystemDriverUni systemDriverUni)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // The connection is null when the context is not an EF DbContext, because the
                // conditional casts and the ?. calls stop there. The Name, Description, Caption
                // and DisplayName values are passed as parameters to the procedure.
                return db.GetUniqueKey(
                    (contextManager.Context as DbContext)?.Database?.GetDbConnection(),
                    DbTableNames.AssetSummary,
                    DbProcedureNames.PostSystemDriverUniComp,
                    new[]
                    {
                        db.NewDBParameter(ParameterNames.Name, systemDriverUni.Name),
                        db.NewDBParameter(nameof(SystemDriverUni.Description), systemDriverUni.Description),
                        db.NewDBParameter(nameof(SystemDriverUni.Caption), systemDriverUni.Caption),
                        db.NewDBParameter(nameof(SystemDriverUni.DisplayName), systemDriverUni.DisplayName),
                    });
            }
        }

        public IEnumerable<SystemDriverUni> GetAllUnusedSystemDriverUnis(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // AsEnumerable moves the zero-usage filter to memory, so every record and its
                // SystemDrivers are loaded first; the result is materialized before the
                // context manager is disposed.
                return GetDbSet(contextManager.Context).AsSingleQuery()
                    .Include(sd => sd.SystemDrivers)
                    .AsEnumerable()
                    .Where(sdu => sdu.SystemDrivers.Count == 0)
                    .ToList();
            }
        }

        public int RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                var batchSize = ConfigurationReader.GetIntSetting(ConfigOptions.SystemDriverUniCleanupBatchSize, 10000);
                // The cutoff is measured in UTC. For example, 30 gives the current time minus 30
                // days, and a negative value gives a future date.
                var date = DateTime.UtcNow.AddDays(-numberOfDays);

                // Unlike the conditional cast in GetUniqueKey, this direct cast throws
                // InvalidCastException when the context is not a DbContext. Only the procedure
                // name is put into the SQL text, and the date and batch size are sent as
                // parameters.
                var deletedEntities = ((DbContext)contextManager.Context).Database.ExecuteSqlRaw(
                    $"EXEC {DbProcedureNames.DeleteSystemDriverUnisOlderThan} @Date, @BatchSize",
                    new Microsoft.Data.SqlClient.SqlParameter("Date", date),
                    new Microsoft.Data.SqlClient.SqlParameter("BatchSize", batchSize));

                // This is the affected-row count that ExecuteSqlRaw gets back from the database.
                return deletedEntities;
            }
        }
    }
}
