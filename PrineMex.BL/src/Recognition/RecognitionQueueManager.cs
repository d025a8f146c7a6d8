/*
 * Fills a recognition queue with asset ids and MAC addresses and hands batches of queue rows to
 * callers. Each scheduled Queue method opens its own context and asks the repository for
 * candidates: items with no recognition data, items with changes older than a cooldown cutoff, or
 * items not scanned within a rescan period. It then passes them to a private helper that
 * bulk-inserts them at VeryHigh, High or Low priority and writes a trace log. MACs tied to passive
 * fingerprints are turned into asset ids and queued as assets, while other MACs are queued as
 * devices. The single-item TryEnqueue methods check for an existing row before they add and save.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.Recognition;
using PrineMex.IDL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.BL.Recognition
{
    [CLSCompliant(false)]
    public class RecognitionQueueManager : IRecognitionQueueManager
    {
        private readonly ISystemRecognitionQueueRepository systemRecognitionQueueRepository;
        private readonly IDateTimeService dateTimeService;
        private readonly IDbContextFactory dbContextFactory;
        private readonly ISafePassiveFingerprintResolver safePassiveFingerprintResolver;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException.
        /// </summary>
        public RecognitionQueueManager(
            ISystemRecognitionQueueRepository systemRecognitionQueueRepository,
            IDateTimeService dateTimeService,
            IDbContextFactory dbContextFactory,
            ISafePassiveFingerprintResolver safePassiveFingerprintResolver)
        {
            this.systemRecognitionQueueRepository = systemRecognitionQueueRepository ?? throw new ArgumentNullException(nameof(systemRecognitionQueueRepository));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.safePassiveFingerprintResolver = safePassiveFingerprintResolver ?? throw new ArgumentNullException(nameof(safePassiveFingerprintResolver));
        }

        public IList<SystemRecognitionQueue> Peek(IDbContext context)
        {
            // Peek and Dequeue both pass the same fixed batch size of 1000 to the repository.
            return systemRecognitionQueueRepository.Peek(1000, context);
        }

        public IList<SystemRecognitionQueue> Dequeue(IDbContext context)
        {
            return systemRecognitionQueueRepository.Dequeue(1000, context);
        }

        public bool DeleteBatchFromQueue(IList<long> ids, IDbContext context)
        {
            // Returns true only when the removed count equals the number of ids passed in, so a
            // partial removal gives false even though some rows were removed.
            return systemRecognitionQueueRepository.RemoveIds(ids, context) == ids.Count;
        }

        public void QueueNewAssets()
        {
            // Uses no caller context, so each Queue method works in a context of its own, and the
            // using declaration disposes the manager when the method returns.
            using var contextManager = new ContextManager(dbContextFactory);

            var idsList = systemRecognitionQueueRepository.GetAssetIdsWithoutAnyRecognitionDataAndNotInQueue(contextManager.Context);
            // New assets get VeryHigh priority, ahead of the High given to updated items and the
            // Low given to expired ones.
            EnqueueAssetIdsAndLog(idsList, RecognitionQueuePriority.VeryHigh, contextManager.Context, "new assets with no recognition");
        }

        public void QueueAssetsWithPassiveFingerprintsButNoRecognition()
        {
            using var contextManager = new ContextManager(dbContextFactory);

            // These MACs are resolved to asset ids in EnqueueMacsToAssetAndLog, so the rows go
            // into the queue as assets rather than devices.
            var macs = systemRecognitionQueueRepository.GetMacAddressesWithPassiveFingerprintsLinkedToAssetsWithoutRecognition(contextManager.Context);
            EnqueueMacsToAssetAndLog(macs, RecognitionQueuePriority.VeryHigh, contextManager.Context, "assets with passive fingerprints but no recognition");
        }

        public void QueueUpdatedAssets(TimeSpan cooldown)
        {
            using var contextManager = new ContextManager(dbContextFactory);

            // Only assets whose dirty data is older than the cutoff are picked, so an asset that
            // keeps changing within the cooldown is not queued again and again.
            var idsList = systemRecognitionQueueRepository.GetAssetIdsWithDirtyDataAndNotInQueue(GetMinEnqueueDate(cooldown), contextManager.Context);
            EnqueueAssetIdsAndLog(idsList, RecognitionQueuePriority.High, contextManager.Context, "updated assets with dirty data");
        }

        public void QueueAssetsWithUpdatedPassiveFingerprints(TimeSpan cooldown)
        {
            using var contextManager = new ContextManager(dbContextFactory);

            var macs = systemRecognitionQueueRepository.GetMacAddressesWithDirtyPassiveFingerprintsLinkedToAssets(
                    GetMinEnqueueDate(cooldown),
                    contextManager.Context);
            EnqueueMacsToAssetAndLog(macs, RecognitionQueuePriority.High, contextManager.Context, "assets with updated passive fingerprints");
        }

        public void QueueExpiredAssets(int recognitionRescanFrequencyInDays)
        {
            using var contextManager = new ContextManager(dbContextFactory);

            // With 30 days, the cutoff is the current UTC time minus 30 days, and assets last
            // checked before it count as expired.
            var maxCheckedDate = dateTimeService.GetUtcDateTime().AddDays(-recognitionRescanFrequencyInDays);

            var idsList = systemRecognitionQueueRepository.GetAssetIdsWithoutRecentScan(maxCheckedDate, contextManager.Context);
            EnqueueAssetIdsAndLog(idsList, RecognitionQueuePriority.Low, contextManager.Context, "assets without recent scan");

            // Assets reachable only through a passive-fingerprint MAC are found by a second query
            // and queued at the same Low priority.
            var macs = systemRecognitionQueueRepository.GetMacAddressesOfAssetsWithoutRecentScan(maxCheckedDate, contextManager.Context);
            EnqueueMacsToAssetAndLog(macs, RecognitionQueuePriority.Low, contextManager.Context, "assets with passive fingerprints and no recent scan");
        }

        public void QueueNewDevices()
        {
            using var contextManager = new ContextManager(dbContextFactory);

            // Device MACs are queued as device rows keyed by MAC address, not resolved to assets.
            var list = systemRecognitionQueueRepository.GetMacAddressesWithoutAnyRecognitionDataAndNotInQueue(contextManager.Context);

            EnqueueDevicesAndLog(list, RecognitionQueuePriority.VeryHigh, contextManager.Context);
        }

        public void QueueUpdatedDevices(TimeSpan cooldown)
        {
            using var contextManager = new ContextManager(dbContextFactory);

            var list = systemRecognitionQueueRepository.GetMacAddressesWithDirtyDataAndNotInQueue(GetMinEnqueueDate(cooldown), contextManager.Context);
            EnqueueDevicesAndLog(list, RecognitionQueuePriority.High, contextManager.Context);
        }

        public void QueueExpiredDevices(int recognitionRescanFrequencyInDays)
        {
            using var contextManager = new ContextManager(dbContextFactory);

            var maxCheckedDate = dateTimeService.GetUtcDateTime().AddDays(-recognitionRescanFrequencyInDays);
            var macListMax = systemRecognitionQueueRepository.GetMacAddressesWithoutRecentScan(maxCheckedDate, contextManager.Context);
            EnqueueDevicesAndLog(macListMax, RecognitionQueuePriority.Low, contextManager.Context);
        }

        public bool EnqueueForFingerPrint(IFingerPrint fingerPrint, RecognitionQueuePriority priority, IDbContext context)
        {
            // A DeviceFingerPrint is queued by MAC and an AssetFingerPrint by asset id, and any
            // other IFingerPrint type throws ArgumentException.
            return fingerPrint switch
            {
                DeviceFingerPrint deviceFingerPrint => TryEnqueueDevice(deviceFingerPrint.MacAddress, priority, context),
                AssetFingerPrint assetFingerPrint => TryEnqueueAsset(assetFingerPrint.AssetId, priority, context),
                _ => throw new ArgumentException(fingerPrint.GetType().Name + " is not a valid IFingerPrint type")
            };
        }

        public bool TryEnqueueAsset(int assetId, RecognitionQueuePriority priority, IDbContext? context)
        {
            // The caller's context may be null, and it is handed to ContextManager together with
            // the factory.
            using var contextManager = new ContextManager(dbContextFactory, context);

            // An id of 0 is treated as no asset. The existence check uses contextManager.Context,
            // the same context as the insert.
            if (assetId == 0 || QueueItemExistsForAsset(assetId, contextManager.Context))
            {
                return false;
            }

            var systemRecognitionQueue = new SystemRecognitionQueue { AssetId = assetId, Priority = (int)priority, DateAdded = dateTimeService.GetUtcDateTime() };
            systemRecognitionQueueRepository.AddNoSave(systemRecognitionQueue, contextManager.Context);
            // Saves at once, so the row is stored before true is returned.
            contextManager.Context.SaveChanges();

            return true;
        }

        public int TryEnqueueAssets(IEnumerable<int> assetIds, RecognitionQueuePriority priority, IDbContext context)
        {
            // All ids share one priority and one UTC timestamp, and the returned count is what the
            // repository reports as inserted.
            return systemRecognitionQueueRepository.InsertAssetIdsNotAlreadyInQueue(assetIds, (int)priority, dateTimeService.GetUtcDateTime(), context);
        }

        public bool TryEnqueueDevice(string? mac, RecognitionQueuePriority priority, IDbContext context)
        {
            using var contextManager = new ContextManager(dbContextFactory, context);

            // A null, empty or whitespace MAC returns false and adds no row, as does a MAC that
            // already has a queue row.
            if (string.IsNullOrWhiteSpace(mac) || QueueItemExistsForMac(mac, contextManager.Context))
            {
                return false;
            }

            // Device rows take DateAdded from GetDatabaseDateTime, while asset rows use
            // GetUtcDateTime.
            var systemRecognitionQueue = new SystemRecognitionQueue { MacAddress = mac, Priority = (int)priority, DateAdded = dateTimeService.GetDatabaseDateTime() };
            systemRecognitionQueueRepository.AddNoSave(systemRecognitionQueue, contextManager.Context);
            contextManager.Context.SaveChanges();

            return true;
        }

        public int TryEnqueueDevices(IEnumerable<string> macAddresses, RecognitionQueuePriority priority, IDbContext context)
        {
            return systemRecognitionQueueRepository.InsertMacAddressesNotAlreadyInQueue(macAddresses, (int)priority, dateTimeService.GetDatabaseDateTime(), context);
        }

        private void EnqueueAssetIdsAndLog(IReadOnlyCollection<int>? ids, RecognitionQueuePriority priority, IDbContext context, string sourceDescription)
        {
            // A null or empty list returns early, so nothing is logged for a run that finds no
            // candidates.
            if (ids == null || ids.Count == 0)
            {
                return;
            }

            var saved = TryEnqueueAssets(ids, priority, context);

            // The log shows inserted versus offered, for example "Queued 3 of 5", where the gap is
            // ids the repository did not insert.
            Logger.LogSection(LogSection.Recognition,
                LogLevel.Trace,
                $"Queued {saved} of {ids.Count} assets for recognition based on {sourceDescription}. Priority: {priority}",
                LoggingType.Background);
        }

        private void EnqueueMacsToAssetAndLog(IReadOnlyCollection<string>? macs, RecognitionQueuePriority priority, IDbContext context, string sourceDescription)
        {
            if (macs == null || macs.Count == 0)
            {
                return;
            }

            // Several MACs can resolve to the same asset, so Distinct keeps one copy: MACs A and B
            // both mapping to asset 7 give [7].
            var ids = safePassiveFingerprintResolver.ResolveUniqueAssetIds(macs, context).Values.Distinct().ToList();
            // When none of the MACs resolves to an asset, nothing is inserted or logged.
            if (ids.Count == 0)
            {
                return;
            }

            var saved = TryEnqueueAssets(ids, priority, context);

            Logger.LogSection(LogSection.Recognition,
                LogLevel.Trace,
                $"Queued {saved} of {ids.Count} assets for recognition based on {sourceDescription}. Priority: {priority}",
                LoggingType.Background);
        }

        private void EnqueueDevicesAndLog(IReadOnlyCollection<string>? macs, RecognitionQueuePriority priority, IDbContext context)
        {
            if (macs == null || macs.Count == 0)
            {
                return;
            }

            var saved = TryEnqueueDevices(macs, priority, context);

            Logger.LogSection(LogSection.Recognition,
                LogLevel.Trace,
                $"Queued {saved} of {macs.Count} devices for recognition. Priority: {priority}",
                LoggingType.Background);
        }

        private DateTime GetMinEnqueueDate(TimeSpan cooldown)
        {
            // A cooldown of 10 minutes gives the current UTC time minus 10 minutes, which the
            // Queue methods pass on as the minimum enqueue date.
            return dateTimeService.GetUtcDateTime() - cooldown;
        }

        private bool QueueItemExistsForAsset(int assetId, IDbContext context)
        {
            // These existence checks guard the single-item inserts, so a second TryEnqueue for the
            // same asset or MAC returns false.
            return systemRecognitionQueueRepository.Any(q => q.AssetId == assetId, context);
        }

        private bool QueueItemExistsForMac(string mac, IDbContext context)
        {
            return systemRecognitionQueueRepository.Any(q => q.MacAddress == mac, context);
        }
    }
}
