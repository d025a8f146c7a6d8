/*
 * Keeps one indirect-scan row per asset and scanner kind. It creates the row the first time and
 * otherwise refreshes its LastChanged stamp. The single-asset method looks the row up in the given
 * context and passes it to the inherited entity overload. The bulk method loads matching rows
 * untracked, stamps them, then sends updates and inserts in chunks of 1000. Both take an optional
 * timestamp and otherwise ask the date-time service for the database time.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The PrineMex.DL.Repositories namespace.
/// </summary>
namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// The indirect scan repository
    /// </summary>
    /// <seealso cref="PrineMex.DL.Repositories.Base.RepositoryBase{PrineMex.Domain.IndirectScan}" />
    /// <seealso cref="PrineMex.IDL.IIndirectScanRepository" />
    [System.CLSCompliant(false)]
    public class IndirectScanRepository : RepositoryBase<IndirectScan>, IIndirectScanRepository
    {
        private readonly IDateTimeService dateTimeService;

        public IndirectScanRepository(IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
            : base(dbContextFactory) {
            // Rejected at construction because both methods call the service whenever no timestamp
            // is passed.
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }
        /// <summary>
        /// Adds the or update and save.
        /// </summary>
        /// <param name="assetId">The asset identifier.</param>
        /// <param name="scannedBy">The scanned by.</param>
        /// <param name="context">The context.</param>
        /// <returns>IndirectScan.</returns>
        public IndirectScan AddOrUpdateAndSave(int assetId, ScannedBy scannedBy, IDbContext context, DateTime? dateTime = null)
        {
            var date = dateTime == null ? this.dateTimeService.GetDatabaseDateTime() : dateTime.Value;

            // Rows are keyed by the pair of asset and scanner kind; only the first match is
            // touched.
            var indirectScan = this.FirstOrDefault(x => x.AssetId == assetId && x.ScannedById == scannedBy, context);

            if (indirectScan == null)
            {
                indirectScan = new IndirectScan
                {
                    AssetId = assetId,
                    ScannedById = scannedBy,
                    LastChanged = date
                };
            }
            else
            {
                indirectScan.LastChanged = date;
            }
            
            // Both branches end in the inherited entity overload, using the same context.
            return AddOrUpdateAndSave(indirectScan, context);
        }
        /// <summary>
        /// Adds the or update and save in Bulk.
        /// </summary>
        /// <param name="assetIds">The asset list.</param>
        /// <param name="context">The context.</param>
        /// <param name="scannedBy">The scanned by.</param>
        public void AddOrUpdateBulkAndSave(List<int> assetIds, ScannedBy scannedBy, IDbContext context, DateTime? dateTime = null)
        {

            // One stamp is shared by every row updated or inserted in this call.
            var date = dateTime == null ? this.dateTimeService.GetDatabaseDateTime() : dateTime.Value;

            var indirectScanList = this.FindByAsNoTracking(x => assetIds.Contains(x.AssetId) && x.ScannedById == scannedBy, context);

            // Lazy, so it is evaluated at the ToList below. Example: ids [1, 2, 3] with stored
            // rows for 1 and 3 give updates for 1 and 3 and an insert for 2. An id listed twice
            // and not yet stored yields two new entities.
            var indirectScanNotInDatabase = assetIds.Where(x => !indirectScanList.Select(t => t.AssetId).Contains(x));

            indirectScanList.ForEach(item => item.LastChanged = date);

            // Existing rows are sent through the chunked bulk update rather than by saving tracked
            // changes.
            foreach (var item in Utils.Chunk(indirectScanList, 1000))
            {
                this.BulkUpdateAndSave(item, context);
            }

            foreach (var item in Utils.Chunk(indirectScanNotInDatabase.Select(x=> new IndirectScan
            {
                AssetId = x,
                ScannedById = scannedBy,
                LastChanged = date
            }).ToList(), 1000))
            {
                this.BulkInsertAndSave(item, context, false);
            }
        }
    }
}
