/*
 * Reads software history rows for a single asset and finds assets whose history holds duplicate
 * rows. Both queries get their context from a ContextManager built from DbContextFactory and the
 * passed context, and call ToList while it is still in scope.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Softwares;
using PrineMex.IDL.Softwares;
using Ralvorix.EF.Toolkit;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Softwares
{
    /// <summary>
    ///  Implements the ISoftwareHistoryRepository interface
    /// </summary>
    [System.CLSCompliant(false)]
    public class SoftwareHistoryRepository : RepositoryBase<SoftwareHistory>, ISoftwareHistoryRepository
    {
        /// <inheritdoc />
        public SoftwareHistoryRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <inheritdoc />
        public ICollection<SoftwareHistory> GetSoftwareHistoryByAssetIdOrderedByMostRecent(int assetId,
            IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            // Rows come back untracked, so edits to them are not saved through this context; ties
            // on LastChanged are broken by the later InstallDate.
            return GetDbSet(contextManager.Context)
                .AsNoTracking()
                .Where(s => s.AssetId == assetId)
                .OrderByDescending(s => s.LastChanged)
                .ThenByDescending(s => s.InstallDate)
                .ToList();
        }

        /// <summary>
        /// Rows count as duplicates when all nine grouped fields match. Example: asset 5 with two
        /// identical rows yields [5]. At most amountOfAssetIdsToTake ids are returned, in no set
        /// order.
        /// </summary>
        public IList<int> GetDuplicateSoftwareHistAssetIds(IDbContext context, int amountOfAssetIdsToTake)
        {
            using var contextMananger = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextMananger.Context)
                .GroupBy(history =>
                    new
                    {
                        history.AssetId,
                        history.SoftwareId,
                        history.SoftwareVersion,
                        history.InstallDate,
                        history.Action,
                        history.CurrentUser,
                        history.MSI,
                        history.MsStore,
                        history.Is32Bit
                    })
                .Where(group => group.Count() > 1)
                .Select(g => g.Key.AssetId)
                .Distinct()
                .Take(amountOfAssetIdsToTake)
                .ToList();
        }
    }
}
