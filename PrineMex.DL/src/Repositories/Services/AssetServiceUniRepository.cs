/*
 * Manages unified service records. It lists the records that no asset-service row points to, and
 * it deletes asset-service rows tied to stale or missing assets in bounded batches with raw SQL.
 * Both operations run inside a ContextManager over the given context. The delete goes straight to
 * the database and does not go through change tracking.
 */
namespace PrineMex.DL.Repositories.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Services;
    using PrineMex.IDL.Services;
    using PrineMex.Utilities;

    using Microsoft.Data.SqlClient;
    using Microsoft.EntityFrameworkCore;

    [System.CLSCompliant(false)]
    public class AssetServiceUniRepository : RepositoryBase<AssetServiceUni>, IAssetServiceUniRepository
    {
        public AssetServiceUniRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IEnumerable<AssetServiceUni> GetAllUnusedAssetServiceUnis(IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // A record counts as unused when its Services collection is empty. The list is
                // built before the manager is disposed.
                return this.GetDbSet(contextManager.Context)
                    .Where(asu => !asu.Services.Any())
                    .ToList();
            }
        }

        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            using var contextManager = new ContextManager(DbContextFactory, dbContext);
            // The batch size is read from configuration, and 10000 is the default passed to the
            // reader.
            int removeAssetChunkSize = ConfigurationReader.GetIntSetting(SettingConstants.REMOVE_ASSETS_CHUNK_SIZE, 10000);
            // The cutoff is UTC now minus numberOfDays. With 30, assets last scanned more than 30
            // days ago qualify, as do rows whose asset has no tblAssetsProp row. Each call deletes
            // at most one batch, so a larger backlog needs repeated calls.
            var removeAssetsOlderThan = DateTime.UtcNow.AddDays(-numberOfDays);
            
            ((DbContext)contextManager.Context).Database.ExecuteSqlRaw(@"
                DELETE TOP(@batchSize)
                FROM ugAssetServices
                WHERE ServiceUniqueId IN
                      (
                          SELECT ugu.UniqueId
                          FROM ugAssetServices ugs
                              JOIN tblUnifiedServices ugu
                                  ON ugu.UniqueId = ugs.ServiceUniqueId
                              LEFT JOIN tblAssetsProp a
                                  ON a.assetid = ugs.assetid
                          WHERE a.assetid IS NULL
                                OR a.Scanned < @scannedDate
                      );
            ",
                new SqlParameter("@scannedDate", removeAssetsOlderThan),
                new SqlParameter("@batchSize", removeAssetChunkSize));
        }
    }
}
