/*
 * Removes duplicate software history rows asset by asset. It fetches a limited set of asset IDs
 * with duplicates on the caller's context, then opens a fresh context per asset, keeps one row per
 * group the comparer treats as equal, and bulk-deletes the rest in batches. Per-asset failures are
 * gathered and logged after the loop, and the method returns the sum of the repository's deleted
 * counts.
 */
using PrineMex.IBL.Softwares;
using PrineMex.IDL.Softwares;
using PrineMex.Logging;
using PrineMex.Domain.Softwares;
using Ralvorix.EF.Toolkit;

namespace PrineMex.BL.Softwares
{
    [CLSCompliant(false)]
    public class SoftwareHistoryManager : ISoftwareHistoryManager
    {
        #region Fields
        /// <summary>
        /// The upper bound on rows handed to a single BulkDeleteAndSave call.
        /// </summary>
        private const int MaxOnetimeSoftwareHistoryDeleteCount = 10000;
        private readonly ISoftwareHistoryRepository _softwareHistoryRepository;
        private readonly SoftwareHistoryComparer _softwareHistoryComparer = new();
        private readonly IDbContextFactory _dbContextFactory;
        #endregion

        #region Constructor
        public SoftwareHistoryManager(ISoftwareHistoryRepository softwareHistoryRepository, 
                                      IDbContextFactory dbContextFactory)
        {
            _softwareHistoryRepository = softwareHistoryRepository ?? throw new ArgumentNullException(nameof(softwareHistoryRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }
        #endregion

        #region Public methods
        public int CleanUpSoftwareHistoryDuplicates(IDbContext context, int amountOfAssetIdsToTakeForCleanup)
        {
            int iterations;
            int totalAmountOfItemsDeleted = 0;

            try
            {
                var exceptions = new Dictionary<int, Exception>(); //Asset ids with exception
                var assetIds = _softwareHistoryRepository.GetDuplicateSoftwareHistAssetIds(context, amountOfAssetIdsToTakeForCleanup);

                foreach (var assetId in assetIds)
                {
                    try
                    {
                        // Each asset gets its own context from the factory, disposed at the end of
                        // the iteration, so no tracked state carries over to the next asset.
                        using var innerContext = _dbContextFactory.Create();
                        var allSoftwareHistoryForCurrentAssetId = _softwareHistoryRepository.GetSoftwareHistoryByAssetIdOrderedByMostRecent(assetId, innerContext);
                        // The rows are ordered most recent first and a HashSet keeps the first of
                        // equal items, so the newest row's TrackerCode survives for each duplicate
                        // group.
                        var uniqueSoftwareHistoryIds = allSoftwareHistoryForCurrentAssetId.ToHashSet(_softwareHistoryComparer).Select(x => x.TrackerCode).ToHashSet();
                        var softwareHistoriesToDelete = allSoftwareHistoryForCurrentAssetId.Where(sh => !uniqueSoftwareHistoryIds.Contains(sh.TrackerCode)).ToList();

                        // For example, 25,000 rows to delete give batches of 10,000, 10,000 and
                        // 5,000 at iterations 0 to 2; with no rows, the loop body never runs.
                        for (iterations = 0; iterations * MaxOnetimeSoftwareHistoryDeleteCount < softwareHistoriesToDelete.Count; iterations++)
                        {
                            var itemsToProcess = softwareHistoriesToDelete.Skip(iterations * MaxOnetimeSoftwareHistoryDeleteCount).Take(MaxOnetimeSoftwareHistoryDeleteCount);
                            totalAmountOfItemsDeleted += _softwareHistoryRepository.BulkDeleteAndSave(itemsToProcess, innerContext);
                        }
                    }
                    catch (Exception ex)
                    {
                        exceptions.Add(assetId, ex);
                        // After ten failed assets the loop stops, and the remaining asset IDs are
                        // not processed.
                        if (exceptions.Count >= 10) //jump out of the loop when we have 10 exceptions
                            break;
                    }
                }

                foreach (var (assetId, ctx) in exceptions)
                {
                    Logger.LogSection(LogSection.DBMaintenanceSoftwareDupes, LogLevel.Error, ctx, $"Could not cleanup softwarehistory duplicates for asset {assetId}");
                }
            }
            catch(Exception ex)
            {
                // Any failure outside the per-asset handling is logged, and the count of rows
                // deleted so far is still returned.
                Logger.LogSection(LogSection.DBMaintenanceSoftwareDupes, LogLevel.Error, ex, "Could not perform softwarehistory cleanup");
            }
            return totalAmountOfItemsDeleted;
        }
        #endregion //Public methods
    }
}
