/*
 * Manages unified share records. It returns the records that no share row references, and it
 * removes share rows linked to unscanned or missing assets in fixed-size batches. The removal is a
 * raw SQL DELETE sent directly to the database through the context held by a ContextManager, so no
 * SaveChanges is involved.
 */
namespace PrineMex.DL.Repositories.Shares
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Shares;
    using PrineMex.IDL.Shares;
    using PrineMex.Utilities;

    using Microsoft.Data.SqlClient;
    using Microsoft.EntityFrameworkCore;

    [System.CLSCompliant(false)]
    public class ShareUniRepository : RepositoryBase<ShareUni>, IShareUniRepository
    {
        public ShareUniRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IEnumerable<ShareUni> GetAllUnusedShareUnis(IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, dbContext))
            {
                // A share record counts as unused when its Shares collection is empty. ToList runs
                // the query before the manager is disposed.
                return this.GetDbSet(contextManager.Context)
                    .Where(asu => !asu.Shares.Any())
                    .ToList();
            }
        }

        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            using var contextManager = new ContextManager(DbContextFactory, dbContext);
            // The configured assets chunk size caps how many rows one call deletes, and 10000 is
            // the default handed to the reader.
            int removeAssetChunkSize = ConfigurationReader.GetIntSetting(SettingConstants.REMOVE_ASSETS_CHUNK_SIZE, 10000);
            // For example, numberOfDays 7 sets the cutoff to UTC now minus seven days. A share row
            // qualifies when its ShareUniqueId is used by a row whose asset was scanned earlier
            // than that or has no tblAssetsProp entry.
            var removeAssetsOlderThan = DateTime.UtcNow.AddDays(-numberOfDays);

            ((DbContext)contextManager.Context).Database.ExecuteSqlRaw(@"
                DELETE TOP(@batchSize)
                FROM ugShares
                WHERE ShareUniqueId IN
                      (
                          SELECT ugu.UniqueId
                          FROM ugShares ugs
                              JOIN tblUnifiedShares ugu
                                  ON ugu.UniqueId = ugs.ShareUniqueId
                              LEFT JOIN tblAssetsProp a
                                  ON a.assetid = ugs.assetid
                          WHERE a.assetid IS NULL
                                OR a.Scanned < @scannedDate
                      )
            ",
                new SqlParameter("@scannedDate", removeAssetsOlderThan),
                new SqlParameter("@batchSize", removeAssetChunkSize));
        }
    }
}
