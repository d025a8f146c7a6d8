/*
 * Stores and queries PnpSignedDriverUni rows, the de-duplicated driver descriptions that
 * signed-driver records point to through PnpSignedDrivers. Each method wraps the caller's context
 * in a disposed ContextManager, so results are materialized before returning. Lookups run either
 * through EF sets or, for hashing and bulk deletion, through raw SQL against
 * tP3rPnpSoftwareSignedDriverUni. GetUniqueKey and the cleanup query both rely on that table's
 * PairHash and LastUpdatedTimestamp columns.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.DriverScanning;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.DriverScanning;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.DriverScanning
{
    [System.CLSCompliant(false)]
    public class PnpSignedDriverUniRepository : RepositoryBase<PnpSignedDriverUni>, IPnpSignedDriverUniRepository
    {
        public PnpSignedDriverUniRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public Dictionary<string, int> GetAllAsNameAndId(IDbContext context)
        {
            using ContextManager contextManager = new(this.DbContextFactory, context);
            // The whole set is enumerated into memory and grouped case-insensitively, so "HP
            // Universal" with id 3 and "hp universal" with id 7 become one key holding whichever
            // id came first. If GetDbSet yields null, the method returns null.
            return this.GetDbSet(contextManager.Context)
                ?.ToLookup(x => x.DeviceName, x => x.Id, StringComparer.InvariantCultureIgnoreCase)
                .ToDictionary(x => x.Key, x => x.First(), StringComparer.InvariantCultureIgnoreCase);
        }

        public int GetUniqueKey(IDB db, IDbContext dbContext, PnpSignedDriverUni pnpSignedDriverUni)
        {
            using ContextManager contextManager = new(this.DbContextFactory, dbContext);
            // The connection is null when the managed context is not an EF DbContext.
            DbConnection connection = (contextManager.Context as DbContext)?.Database?.GetDbConnection();
            // The interpolation inserts only fixed SQL text, never values: a blank or whitespace
            // field becomes the literal N'_NULL', otherwise its parameter, so null and "  " hash
            // alike. The five values are concatenated in this fixed order, hashed with SHA2_256
            // and compared with PairHash. All five parameters are always sent, even those the text
            // no longer refers to.
            return db.GetUniqueKey(
                connection,
                $@"SELECT -- SQL-PARAMETERIZED -- PairHash -- (We are escaping NULLs in the SQL Query since HASHBYTES and CONCAT do not support NULLs) --
        [PnpSoftwareSignedDriverId] FROM [tP3rPnpSoftwareSignedDriverUni]
        WHERE PairHash = 
        HASHBYTES('SHA2_256',CONCAT({(string.IsNullOrWhiteSpace(pnpSignedDriverUni.DeviceName) ? "N'_NULL'" : "COALESCE(@pnpsoftwaresigneddrivername, N'_NULL')")},
                    {(string.IsNullOrWhiteSpace(pnpSignedDriverUni.Description) ? "N'_NULL'" : "COALESCE(@name, N'_NULL')")},
                    {(string.IsNullOrWhiteSpace(pnpSignedDriverUni.DeviceClass) ? "N'_NULL'" : "COALESCE(@className, N'_NULL')")},
                    {(string.IsNullOrWhiteSpace(pnpSignedDriverUni.DriverProviderName) ? "N'_NULL'" : "COALESCE(@manufacturer, N'_NULL')")},
                    {(string.IsNullOrWhiteSpace(pnpSignedDriverUni.Signer) ? "N'_NULL'" : "COALESCE(@signer, N'_NULL')")}
                   ))",
                "[PnpSoftwareSignedDriverId]",
                new[]
                {
                    db.NewDBParameter("pnpsoftwaresigneddrivername", pnpSignedDriverUni.DeviceName),
                    db.NewDBParameter("name", pnpSignedDriverUni.Description),
                    db.NewDBParameter("className", pnpSignedDriverUni.DeviceClass),
                    db.NewDBParameter("manufacturer", pnpSignedDriverUni.DriverProviderName),
                    db.NewDBParameter("signer", pnpSignedDriverUni.Signer)
                });
        }
        public IEnumerable<PnpSignedDriverUni> GetAllUnusedPnpDriverUnis(IDbContext dbContext)
        {
            using ContextManager contextManager = new(this.DbContextFactory, dbContext);
            // Related drivers are loaded for every row and the Count filter runs in memory after
            // AsEnumerable, so the full table crosses the wire before unused rows are kept.
            return this.GetDbSet(contextManager.Context).AsSingleQuery().Include(pnpSignedDriverUni => pnpSignedDriverUni.PnpSignedDrivers)
                .AsEnumerable().Where(pnpSignedDriverUni => pnpSignedDriverUni.PnpSignedDrivers.Count == 0).ToList();
        }

        public int RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            using var contextMgr = new ContextManager(DbContextFactory, dbContext);
            int commandTimeout = ConfigurationReader.GetIntSetting("RemoveOutDatedOlderDriverDataCommandTimeout", 10000);
            // For numberOfDays 30 the threshold is thirty days before the current UTC time; rows
            // updated earlier qualify.
            DateTime outdatedThreshold = DateTime.UtcNow.AddDays(-numberOfDays);

            // The SQL runs at once without SaveChanges and deletes at most 1000 rows per call,
            // only those with no referencing tP3rPnpSoftwareSignedDriver row and an older
            // timestamp. Callers needing a full purge repeat until the returned count is zero.
            int rowsAffected = ((DbContext)contextMgr.Context).Database.ExecuteSqlRaw(
                $@"WITH ToDelete AS
                    (
                    	SELECT TOP 1000 [uni].Id AS id
                    	FROM tP3rPnpSoftwareSignedDriverUni uni
                    	LEFT JOIN tP3rPnpSoftwareSignedDriver oth ON oth.PnpSoftwareSignedDriverId = uni.Id
                    	WHERE oth.PnpSoftwareSignedDriverId IS NULL
                   	 AND uni.LastUpdatedTimestamp < @toUpdateTime
                    )
                    DELETE uni
                    FROM tP3rPnpSoftwareSignedDriverUni uni
                    JOIN ToDelete td on uni.Id = td.id",
                new SqlParameter("toUpdateTime", outdatedThreshold),
                new SqlParameter("commandTimeout", commandTimeout));

            return rowsAffected;
        }
    }
}
