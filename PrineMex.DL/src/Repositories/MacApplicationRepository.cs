/*
 * Reads MacApplication rows: lists for one asset, with or without their SoftwareUni, the distinct
 * SoftwareUni ids in use, and the assets that hold duplicate rows. Each query wraps the given
 * context in a ContextManager. Each query also runs with ToList inside the using block, so the
 * rows are loaded before that manager is disposed.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Mac;
using PrineMex.IDL;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    [CLSCompliant(false)]
    public class MacApplicationRepository : RepositoryBase<MacApplication>, IMacApplicationRepository
    {
        public MacApplicationRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory) { }
    

        /// <summary>
        /// Read-only load. With AsNoTracking, the context does not track the returned rows, so
        /// changes to them are not saved through it. AsSingleQuery fetches each SoftwareUni in the
        /// same joined SQL query rather than in a separate one.
        /// </summary>
        public IList<MacApplication> GetByAssetIdWithSoftwareUnis(int assetId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .AsSingleQuery()
                    .Where(x => x.AssetId == assetId)
                    .Include(i => i.SoftwareUni)
                    .ToList();
            }
        }

        /// <summary>
        /// Newest first by LastChanged, and rows with equal LastChanged are then ordered by
        /// InstallDate, newest first.
        /// </summary>
        public ICollection<MacApplication> GetByAssetIdOrderedByMostRecent(int assetId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .Where(x => x.AssetId == assetId)
                    .OrderByDescending(x => x.LastChanged)
                    .ThenByDescending(x => x.InstallDate)
                    .ToList();
            }
        }

        /// <summary>
        /// Each SoftwareUniId appears once, however many applications share it.
        /// </summary>
        public IEnumerable<int> GetAllDistinctSoftwareUniIds(IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .Select(x => x.SoftwareUniId)
                    .Distinct()
                    .ToList();
            }
        }

        public IList<int> GetDuplicateMacApplicationAssetIds(IDbContext context, int amountOfAssetsToTake)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // Rows count as duplicates only when all seven grouped fields match. For example,
                // two rows of asset 7 with the same SoftwareUniId, Version, Description, Path,
                // RuntimeEnvironment and Has64BitIntelCode form a group of 2, so 7 is returned.
                // Distinct keeps it to one entry even if it has several duplicate groups, and at
                // most amountOfAssetsToTake ids come back.
                return GetDbSet(contextManager.Context)
                    .GroupBy(x => new
                    {
                        x.AssetId,
                        x.SoftwareUniId,
                        x.Version,
                        x.Description,
                        x.Path,
                        x.RuntimeEnvironment,
                        x.Has64BitIntelCode
                    })
                    .Where(x => x.Count() > 1)
                    .Select(x => x.Key.AssetId)
                    .Distinct()
                    .Take(amountOfAssetsToTake)
                    .ToList();
            }
        }
    }
}
