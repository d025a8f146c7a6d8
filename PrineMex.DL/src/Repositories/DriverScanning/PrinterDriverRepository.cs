/*
 * Reads PrinterDriver rows with the caller's context, returning either the linked uni names for
 * one asset or the set of distinct uni ids across all drivers.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.DriverScanning;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.DriverScanning;
using Ralvorix.EF.Toolkit;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.DriverScanning
{
    public class PrinterDriverRepository : RepositoryBase<PrinterDriver>, IPrinterDriverRepository
    {
        public PrinterDriverRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public List<string> GetNamesByAssetId(int assetId, IDbContext dbContext)
        {
            using ContextManager contextMgr = new(this.DbContextFactory, dbContext);
            // Drivers with no linked PrinterDriverUni are skipped; the list may repeat a name when
            // several drivers of the asset share one uni.
            return this.GetDbSet(contextMgr.Context).AsSingleQuery().Include(driver => driver.PrinterDriverUni)
                .Where(driver => driver.PrinterDriverUni != null && driver.AssetId == assetId).Select(driver => driver.PrinterDriverUni.Name).ToList();
        }

        /// <summary>
        /// Distinct runs in the database, so the ids come back without duplicates and in no
        /// guaranteed order.
        /// </summary>
        public IEnumerable<int> GetAllDistinctPrinterDriverUniIds(IDbContext dbContext)
        {
            using ContextManager contextManager = new(this.DbContextFactory, dbContext);
            // The query is materialized before the context
            // manager is disposed.
            return this.GetDbSet(contextManager.Context).Select(x => x.DriverUniId).Distinct().ToList();
        }
    }
}
