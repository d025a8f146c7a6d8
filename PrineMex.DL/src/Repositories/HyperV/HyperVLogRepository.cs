namespace PrineMex.DL.Repositories.HyperV;

using System;
using System.Collections.Generic;
using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.HyperV;
using PrineMex.IDL.HyperV;
using PrineMex.Utilities;

public class HyperVLogRepository : RepositoryBase<HyperVLog>, IHyperVLogRepository, IGenericRepository<HyperVLog>, IRepository
{
    private readonly IDateTimeService dateTimeService;

    public HyperVLogRepository(IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
        : base(dbContextFactory)
    {
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    /// <summary>
    /// Gets the last ScanDate from a HyperV log from a specified HyperVHostScanned.
    /// </summary>
    /// <param name="hyperVHostScannedId">The HyperVHostScannedId</param>
    /// <param name="context">The DbContext</param>
    /// <returns>The last ScanDate or null if no HyperV log present for the specified HyperVHostScanned</returns>
    public DateTime? GetLastHyperVLogScanDateByHyperVHostScannedId(int hyperVHostScannedId, IDbContext context)
    {
        // All logs for the host are loaded into memory, then the newest is picked client-side.
        var hyperVLog = this.GetDbSet(context).Where(hyperVLog => hyperVLog.HyperVHostScannedId == hyperVHostScannedId).ToList();
        // The newest row is the one with the highest Id, not the latest ScanDate or LastChanged.
        // The value returned is that row's LastChanged, not a ScanDate column.
        return hyperVLog.Count > 0 ?
            hyperVLog.OrderByDescending(hyperVLog => hyperVLog.Id).Take(1).Single().LastChanged :
            null;
    }

    /// <summary>
    /// Gets the last HyperV log from a specified event message id.
    /// </summary>
    /// <param name="eventMessageId">The event message id.</param>
    /// <param name="context">The DbContext.</param>
    /// <returns>The last HyperV log of the specified event.</returns>
    public HyperVLog GetLastHyperVLogByEventMessageId(int eventMessageId, IDbContext context)
    {
        using var contextManager = new ContextManager(this.DbContextFactory, context);

        // The newest log is the one with the highest Id.
        return this.GetDbSet(contextManager.Context).Where(log => log.EventMessageId == eventMessageId).OrderByDescending(log => log.Id).FirstOrDefault();
    }

    /// <summary>
    /// Determines whether the specified HyperV log exists.
    /// </summary>
    /// <param name="hyperVLog">The hyper v log to find in the database.</param>
    /// <param name="hyperVLogToCompare">The hyper v log to compare with the one in the database.</param>
    /// <param name="context">The DbContext.</param>
    /// <returns>
    ///   <c>true</c> if the specified hyper v log already exists; otherwise, <c>false</c>.
    /// </returns>
    public bool HyperVLogExists(HyperVLog hyperVLog, HyperVLog hyperVLogToCompare, IDbContext context)
    {
        // Without an NtlogMessage there is no message id to match against, so the log is treated
        // as new.
        if (hyperVLog.NtlogMessage != null)
        {
            try
            {
                // A stored log within 30 seconds either side counts as the same event. For
                // example, an event at 12:00:00 matches stored logs from 11:59:30 to 12:00:30
                // inclusive.
                var eventDateTimeStart = hyperVLog.EventTimeCreated.AddSeconds(-30);
                var eventDateTimeEnd = hyperVLog.EventTimeCreated.AddSeconds(30);
                // EventId comes from hyperVLogToCompare, but the time window and message id come
                // from hyperVLog. Both arguments must describe the same event.
                return this.Any(log => log.EventTimeCreated >= eventDateTimeStart && log.EventTimeCreated <= eventDateTimeEnd &&
                                             log.EventId == hyperVLogToCompare.EventId &&
                                             log.EventMessageId == hyperVLog.NtlogMessage.Id, context);
            }
            catch (Exception)
            {
                // Any failure of the lookup is reported as "does not exist", so the caller goes on
                // to store the log.
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Remove and cleanup HyperVLog for host based on these Asset Ids.
    /// </summary>
    /// <param name="assetIds">The asset ids to be removed.</param>
    /// <param name="context">The DbContext.</param>
    public void RemoveAndCleanupHyperVLogByAssetIds(List<int> assetIds, IDbContext context)
    {
        // ContextManager either reuses the caller's context or creates one. The final SaveChanges
        // commits whatever the three cleanups left pending.
        using var contextManager = new ContextManager(this.DbContextFactory, context);

        // Logs scanned by a removed host are deleted outright. Logs that only name the host as
        // source or destination are kept and unlinked.
        this.CleanupHyperVLogForHyperVHostScanned(assetIds, contextManager.Context);
        this.CleanupHyperVLogForSourceHost(assetIds, contextManager.Context);
        this.CleanupHyperVLogForDestinationHost(assetIds, contextManager.Context);

        contextManager.SaveChanges();
    }

    /// <summary>
    /// Remove and cleanup all linked HyperVLog for assetIds.
    /// </summary>
    /// <param name="assetIds">The asset ids to be removed for .</param>
    /// <param name="context">The DbContext.</param>
    private void CleanupHyperVLogForHyperVHostScanned(List<int> assetIds, IDbContext context)
    {
        using var contextManager = new ContextManager(this.DbContextFactory, context);

        // An empty assetIds list matches nothing, so no logs are removed.
        var hyperVLogs = this.GetDbSet(contextManager.Context).Where(hyperVLog => hyperVLog.HyperVHostScannedId.HasValue && assetIds.Contains(hyperVLog.HyperVHostScannedId.Value));
        this.RemoveAndSaveMultiple(hyperVLogs.ToList(), contextManager.Context);
    }

    /// <summary>
    /// Remove and cleanup all linked HyperVLog for assetIds.
    /// </summary>
    /// <param name="assetIds">The asset ids to be removed for.</param>
    /// <param name="context">The DbContext.</param>
    private void CleanupHyperVLogForSourceHost(List<int> assetIds, IDbContext context)
    {
        using var contextManager = new ContextManager(this.DbContextFactory, context);

        var hyperVLogs = this.GetDbSet(contextManager.Context).Where(hyperVLog => hyperVLog.HyperVHostSourceId.HasValue && assetIds.Contains(hyperVLog.HyperVHostSourceId.Value));
        foreach (var hyperVLog in hyperVLogs.ToList())
        {
            hyperVLog.HyperVHostSourceId = null;
            // Each unlinked log is saved on its own, one round trip per row.
            this.UpdateAndSave(hyperVLog, contextManager.Context);
        }
    }

    /// <summary>
    /// Remove and cleanup all linked HyperVLog for assetIds
    /// </summary>
    /// <param name="assetIds">The asset ids to be removed for.</param>
    /// <param name="context">The DbContext.</param>
    private void CleanupHyperVLogForDestinationHost(List<int> assetIds, IDbContext context)
    {
        using var contextManager = new ContextManager(this.DbContextFactory, context);

        var hyperVLogs = this.GetDbSet(contextManager.Context).Where(hyperVLog => hyperVLog.HyperVHostDestinationId.HasValue && assetIds.Contains(hyperVLog.HyperVHostDestinationId.Value));
        foreach (var hyperVLog in hyperVLogs.ToList())
        {
            hyperVLog.HyperVHostDestinationId = null;
            this.UpdateAndSave(hyperVLog, contextManager.Context);
        }
    }

    /// <summary>
    /// Cleanups the hyper v log for hyper vGuestId
    /// </summary>
    /// <param name="hyperVGuestId">The id of the removed hypervGuest</param>
    /// <param name="context">The DbContext.</param>
    public void CleanupHyperVLogForHyperVGuestId(int hyperVGuestId, IDbContext context)
    {
        using var contextManager = new ContextManager(this.DbContextFactory, context);

        // Every log linked to this guest is unlinked.
        var hyperVLogs = this.GetDbSet(contextManager.Context).Where(log => log.HyperVGuestId == hyperVGuestId);
        foreach (var hyperVLog in hyperVLogs.ToList())
        {
            hyperVLog.HyperVGuestId = null;
            this.UpdateAndSave(hyperVLog, contextManager.Context);
        }
    }
}
