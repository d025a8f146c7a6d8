/*
 * Reads performance-counter scan data: one scan by id with its metrics through EF Core, and each
 * asset's latest scan time through command text run on a connection the caller supplies. The
 * second path sends asset ids in batches and merges every batch's rows into one dictionary.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.PerformanceCounters
{
    public partial class PerformanceCountersScanRepository : RepositoryBase<PerformanceCountersScan>, IPerformanceCountersScanRepository
    {
        public PerformanceCountersScanRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public PerformanceCountersScan FindByIdWithMetrics(int id, IDbContext context)
        {
            // ContextManager pairs the factory with the caller's context and is disposed when the
            // method returns, so the query runs before then.
            using var contextManager = new ContextManager(DbContextFactory, context);
            // AsSingleQuery loads the scan and its Metrics in one SQL statement; FirstOrDefault
            // returns null when no scan has this id.
            return GetDbSet(contextManager.Context).AsSingleQuery().Where(x => x.Id == id).Include(x => x.Metrics).FirstOrDefault();
        }

        public Dictionary<int, DateTime> GetLastScanDateTimes(IList<int> assetsToScan, IDB db, IDbConnection cn)
        {
            // Assets with no returned row stay absent from the result rather than getting a
            // default time.
            Dictionary<int, DateTime> lastScans = new Dictionary<int, DateTime>(assetsToScan.Count);
            // Ids go out in chunks of at most 100 per command, so 250 ids give three commands of
            // 100, 100 and 50.
            foreach (var assetChunk in assetsToScan.Slice(sliceSize: 100))
            {
                using DataTable dt = db.ExecuteDataset(cn, GetLastScanDateTimesCommandText + string.Join(",", assetChunk) + GetLastScanDateTimesCommandTextWhere);
                foreach (DataRow dr in dt.Rows)
                {
                    // Column 0 holds the asset id and column 1 its scan time.
                    int assetId = Utils.FixDbNullInt(dr[0]);
                    // If an asset comes back in more than one row, the first row read wins and
                    // later rows are skipped instead of making Add throw.
                    if (!lastScans.ContainsKey(assetId))
                    {
                        lastScans.Add(assetId, Utils.FixDbNullDateTime(dr[1]));
                    }
                }
            }
            return lastScans;
        }
    }
}
