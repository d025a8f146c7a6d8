/*
 * Manages a database queue of recognition work items. Peek and Dequeue share one ordered base
 * query, and Dequeue deletes exactly the rows it has just read. Inserts go through stored
 * procedures that take their lists as table-valued parameters. A join query finds assets that have
 * fingerprints but neither a recognition row nor a queue entry. Each public method runs its work
 * inside a ContextManager built from the factory and the context passed in.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using PrineMex.Logging;

namespace PrineMex.DL.Repositories.Recognition
{
    public partial class SystemRecognitionQueueRepository : RepositoryBase<SystemRecognitionQueue>, ISystemRecognitionQueueRepository
    {
        public SystemRecognitionQueueRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) {}

        /// <summary>
        /// Any exception is logged and swallowed, so callers get an empty list both on failure and
        /// when the queue is empty.
        /// </summary>
        public IList<SystemRecognitionQueue> Peek(int nrOfItems, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                IList<SystemRecognitionQueue> retVal = new List<SystemRecognitionQueue>();

                try
                {
                    retVal = GetBaseQueueQuery(nrOfItems, ctx.Context).ToList();
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.Recognition, LogLevel.Error, ex, "Error while peeking items in the queue");
                }

                return retVal;
            }
        }

        /// <summary>
        /// Unlike Peek, this has no try/catch, so failures from the read or the delete reach the
        /// caller.
        /// </summary>
        public IList<SystemRecognitionQueue> Dequeue(int nrOfItems, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                var queueEntries = GetBaseQueueQuery(nrOfItems, ctx.Context);

                // The list must be materialized before the delete. The query is deferred, so
                // running it afterwards would return nothing for the rows just removed.
                var result = queueEntries.ToList();

                // ExecuteDelete runs at once against the database, outside SaveChanges. It removes
                // the rows by the Ids that were just read, so only those rows are deleted.
                var ids = result.Select(x => x.Id).ToList();
                ctx.Context.Set<SystemRecognitionQueue>().Where(x => ids.Contains(x.Id)).ExecuteDelete();

                return result;
            }
        }

        /// <summary>
        /// A group whose smallest and largest AssetID are equal has only one asset. For example, a
        /// MAC on rows for asset 5 and asset 5 is kept, while one on assets 5 and 7 is dropped.
        /// </summary>
        private static IQueryable<string> GetUniqueMacAddresses(IDbContext context)
        {
            var baseQuery = context.Set<Domain.AssetMacAddress>()
                .GroupBy(x => x.Mac)
                .Where(g => g.Min(x => x.AssetID) == g.Max(x => x.AssetID))
                .Select(g => g.Key);

            return baseQuery;
        }

        public List<int> GetAssetIdsWithoutAnyRecognitionDataAndNotInQueue(IDbContext context = null)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                var assetFingerPrints = ctx.Context.Set<AssetFingerPrint>();
                var assetRecognitions = ctx.Context.Set<AssetRecognition>();

                // This left join keeps every fingerprint, with ar0 null when the asset has no
                // recognition row.
                var assetFingerPrintsWithoutRecognition =
                    (from afp in assetFingerPrints
                     join ar in assetRecognitions on afp.AssetId equals ar.AssetId into arOuter
                     from ar0 in arOuter.DefaultIfEmpty()
                     select new { afp, ar0 });

                var srqOuter = ctx.Context.Set<SystemRecognitionQueue>();

                // A second left join to the queue lets the where clause keep only assets missing
                // from both recognitions and the queue.
                var assetIdsToQueue =
                    from a in assetFingerPrintsWithoutRecognition
                    join q0 in srqOuter on a.afp.AssetId equals q0.AssetId into srqOuter0
                    from q in srqOuter0.DefaultIfEmpty()
                    where a.ar0 == null && q == null
                    select a.afp.AssetId;

                // Distinct is needed because an asset with several fingerprints yields one row per
                // fingerprint. For example, asset 3 with two fingerprints appears twice before
                // Distinct and once after.
                return assetIdsToQueue.Distinct().ToList();
            }
        }

        public int RemoveIds(IList<long> ids, IDbContext context)
        {
            var removed = 0;

            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                // An empty list skips the database call and returns 0. A null list would throw at
                // Count.
                if (ids.Count > 0)
                {
                    removed += ctx.Context.Set<SystemRecognitionQueue>()
                        .Where(x => ids.Contains(x.Id))
                        .ExecuteDelete();
                }
            }

            return removed;
        }

        public int InsertAssetIdsNotAlreadyInQueue(IEnumerable<int> assetIds, int priority, DateTime dateAdded, IDbContext context)            
        {
            // A null list returns 0 without a database call, but an empty one still runs the
            // procedure.
            if (assetIds == null)
                return 0;

            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                // The parameters bind by their names in the EXEC text, so their order in the
                // argument list does not have to match.
                return ctx.Context.Database.ExecuteSqlRaw(
                    "EXEC InsertIntoAssetRecognitionQueue @priority, @dateAdded, @assetIds",
                    TvpHelper.CreateIntListParameter("@assetIds", assetIds),
                    new SqlParameter("@priority", priority),
                    new SqlParameter("@dateAdded", dateAdded)
                    );
            }
        }

        public int InsertMacAddressesNotAlreadyInQueue(IEnumerable<string> macAddresses, int priority, DateTime dateAdded, IDbContext context)
        {
            if (macAddresses == null)
                return 0;

            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                return ctx.Context.Database.ExecuteSqlRaw(
                    "EXEC InsertIntoAssetRecognitionMacQueue @priority, @dateAdded, @macAddresses",
                    TvpHelper.CreateMacListParameter("@macAddresses", macAddresses),
                    new SqlParameter("@priority", priority),
                    new SqlParameter("@dateAdded", dateAdded));
            }
        }

        /// <summary>
        /// Lower Priority values come first, and ties go to the earlier DateAdded. Take is applied
        /// after the ordering, so with priorities 1, 1 and 2 and nrOfItems 2, both priority-1 items
        /// are returned, oldest first.
        /// </summary>
        private static IQueryable<SystemRecognitionQueue> GetBaseQueueQuery(int nrOfItems, IDbContext context)
        {
            return context.Set<SystemRecognitionQueue>()
                .OrderBy(x => x.Priority)
                .ThenBy(x => x.DateAdded)
                .Take(nrOfItems);
        }
    }
}
