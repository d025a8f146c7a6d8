/*
 * Sends queued recognition rows to RecommendedChanges through the recognition manager and hands
 * any non-empty returned batch to the result applier. DispatchUsingPeek holds a single-slot
 * semaphore, checks the offline cooldown, loads the configuration, peeks a batch and prunes strike
 * counters, then sends; a callback decides afterwards which rows to delete. DispatchUsingDequeue
 * removes rows before sending and does no strike bookkeeping. Unreachable errors record missing
 * internet access, unauthorized errors remove the configuration, and other send errors add per-row
 * strikes kept in an in-memory dictionary that lives only as long as this instance.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.DL;
using PrineMex.IBL.Configuration;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.SA.Recognition;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.BL.Recognition
{
    /// <summary>
    /// Sends queued recognition rows to RecommendedChanges and applies the returned results.
    /// </summary>
    public class RecognitionDataDispatcher : IRecognitionDataDispatcher
    {
        /// <summary>A queue row is dropped once the batch it was sent in has failed this many times.</summary>
        private const int UnrecognizedBatchStrikeThreshold = 3;

        /// <summary>
        /// Chosen once in the constructor and reused for every configuration lookup and every
        /// by-environment save of access state.
        /// </summary>
        private readonly ConfigurationEnvironment _env;
        private readonly IRecognitionManager _recognitionManager;
        private readonly IRecognitionConfigurationManager _recognitionConfigurationManager;
        private readonly IRecognitionQueueManager _recognitionQueueManager;
        private readonly IAssetRadarManager _assetRadarManager;
        private readonly IRecognitionResultApplier _resultApplier;

        /// <summary>
        /// Guards every read and write of the strike dictionary below, whose keys are queue row ids
        /// and whose values count failed sends.
        /// </summary>
        private readonly object _strikeLock = new object();
        private readonly Dictionary<long, int> _unrecognizedBatchCounts = new Dictionary<long, int>();
        /// <summary>
        /// One slot, so only one DispatchUsingPeek run works on the queue at a time; it does not
        /// cover DispatchUsingDequeue.
        /// </summary>
        private readonly SemaphoreSlim _queueLock = new SemaphoreSlim(1, 1);

        [CLSCompliant(false)]
        public RecognitionDataDispatcher(
            IRecognitionManager recognitionManager,
            IRecognitionQueueManager recognitionQueueManager,
            IRecognitionConfigurationManager recognitionConfigurationManager,
            IAssetRadarManager assetRadarManager,
            IRecognitionResultApplier resultApplier)
        {
            var algineEnv = ConfigurationManager.AppSettings["Algine"];
            // When the setting exists it must be an integer, because int.Parse throws for any
            // other text and construction fails; the integer is cast straight to the enum, so an
            // unmatched number still becomes an enum value.
            _env = algineEnv != null ? (ConfigurationEnvironment)int.Parse(algineEnv) : ConfigurationEnvironment.Production;
            _recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
            _recognitionQueueManager = recognitionQueueManager ?? throw new ArgumentNullException(nameof(recognitionQueueManager));
            _recognitionConfigurationManager = recognitionConfigurationManager ?? throw new ArgumentNullException(nameof(recognitionConfigurationManager));
            _assetRadarManager = assetRadarManager ?? throw new ArgumentNullException(nameof(assetRadarManager));
            _resultApplier = resultApplier ?? throw new ArgumentNullException(nameof(resultApplier));
        }

        /// <summary>
        /// Peeks a batch from the queue, sends it to RecommendedChanges and afterwards removes the
        /// processed rows. Rows of a failed batch stay queued until they reach the strike threshold.
        /// Skipped when a previous run is still busy or RC is in offline cooldown.
        /// </summary>
        public async Task DispatchUsingPeek()
        {
            // A zero timeout returns false at once when another run holds the slot, so overlapping
            // timer calls are skipped instead of queued.
            if (!await _queueLock.WaitAsync(0))
            {
                Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Debug,
                    "RecommendedChanges scheduling skipped: previous run still in progress.");
                return;
            }

            try
            {
                // Checked before the database or the queue is touched, so a cooldown run costs no
                // lookup.
                if (_recognitionConfigurationManager.IsInOfflineCooldown(null))
                {
                    Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Debug,
                        "Not sending the queue items to RecommendedChanges: RC is in offline cooldown after a previous failure, will retry once the cooldown expires.");
                    return;
                }

                // Null covers both a disabled or missing configuration and an unreachable lookup;
                // the latter has already been recorded.
                var config = await GetConfigurationIfReachableAsync();

                if (config == null)
                {
                    return;
                }

                var batch = _recognitionQueueManager.Peek();
                // Counters survive only while failed rows keep reappearing in the peek. Example:
                // rows 5, 6, 7 each have one strike and the next peek returns 6, 7, 8, so the
                // counter for 5 is dropped.
                CleanupOrphanedTrackedBatches(batch);

                // The callback runs from a finally block, so rows are handled even after a send
                // error; it does not run for an empty batch.
                await SendAndApplyAsync(config, batch, afterApply: failed => HandleProcessedBatch(batch, failed));
            }
            finally
            {
                // Released in finally so the early returns and any exception still free the slot
                // for the next run.
                _queueLock.Release();
            }
        }

        /// <summary>
        /// Dequeues a batch and sends it to RecommendedChanges.
        /// </summary>
        public async Task DispatchUsingDequeue()
        {
            var config = await GetConfigurationIfReachableAsync();

            if (config == null)
            {
                return;
            }

            // Rows leave the queue before sending and no callback is passed, so a failed send here
            // neither keeps nor counts them.
            var batch = _recognitionQueueManager.Dequeue();
            await SendAndApplyAsync(config, batch);
        }

        private async Task SendAndApplyAsync(RecognitionConfiguration config, IList<SystemRecognitionQueue> queue, Action<bool> afterApply = null)
        {
            // A null or empty batch does nothing, and then afterApply is never invoked.
            if (queue?.Count > 0)
            {
                // Only the row count goes into log messages, for example "12 rows".
                string queueIds = $"{queue.Count} rows";
                // Set only in the general catch. NotReachable and Unauthorized leave it false, so
                // the peek path handles those batches like a successful send and deletes every
                // row.
                var failed = false;

                try
                {
                    Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Debug, "Sending the queue items to RecommendedChanges: " + queueIds);

                    var batch = await _recognitionManager.SendToApiForRecognition(queue, config);

                    // Wrapped so that an error while saving the access state is logged and is not
                    // counted as a send failure.
                    TryClearHasInternetAccess(config, queueIds);

                    // ApplyBatch catches its own errors, so a failure while applying results also
                    // leaves failed false.
                    ApplyBatch(batch, queueIds);
                }
                catch (NotReachableException notReachableException)
                {
                    // The configuration is passed, so the state is saved against it rather than by
                    // environment.
                    SaveHasNoInternetAccess(notReachableException, config);
                }
                catch (UnauthorizedException)
                {
                    _recognitionConfigurationManager.RemoveRecognitionConfiguration(config, null);
                }
                catch (Exception exception)
                {
                    failed = true;

                    var message = $"Failed to send the queue items to RecommendedChanges: {queueIds}";

                    // Timeouts are logged without a stack trace; every other error keeps its full
                    // trace.
                    if (exception is TimeOutException)
                    {
                        Logger.LogSectionWithoutAnyStackTrace(LogSection.RecRequestSchedule, LogLevel.Error, exception, message);
                    }
                    else
                    {
                        Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Error, exception, message);
                    }
                }
                finally
                {
                    afterApply?.Invoke(failed);
                }
            }
        }

        private void TryClearHasInternetAccess(RecognitionConfiguration config, string queueIds)
        {
            try
            {
                ClearHasInternetAccess(config);
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Error, exception, $"Failed to save the internet access state of RecommendedChanges for: {queueIds}");
            }
        }

        private void ApplyBatch(RecognizedBatch batch, string queueIds)
        {
            // A null or empty result is a normal outcome and is skipped without logging.
            if (batch == null || batch.IsEmpty)
            {
                return;
            }

            try
            {
                _resultApplier.Apply(batch);
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Error, exception, $"Failed to apply RC recognition results for: {queueIds}");
            }
        }

        /// <summary>
        /// Removes the processed rows from the queue. After a successful send all rows are removed;
        /// after a failed send only the rows that reached <see cref="UnrecognizedBatchStrikeThreshold"/> strikes.
        /// </summary>
        private void HandleProcessedBatch(IList<SystemRecognitionQueue> queue, bool failed)
        {
            if (!failed)
            {
                // A successful send clears the strike counters of every row in the batch before
                // they are deleted.
                UntrackBatch(queue);
            }

            // Example: a row with two earlier strikes fails again, reaches 3 and is deleted; rows
            // below 3 stay queued and are not deleted.
            var toDelete = failed ? RegisterStrikes(queue) : queue;

            if (toDelete.Count == 0)
            {
                return;
            }

            // When deletion fails the rows stay queued and no rescan happens; after a failure
            // their counters stay at or above the threshold, so the next failure selects them
            // again.
            if (!BulkDeleteFromQueue(toDelete))
            {
                Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Error, $"Failed to delete {toDelete.Count} processed items from the RecommendedChanges queue: {DescribeRows(toDelete)}");
                return;
            }

            if (failed)
            {
                Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Error, $"Dropped {toDelete.Count} queue items after {UnrecognizedBatchStrikeThreshold} failed RecommendedChanges attempts: {DescribeRows(toDelete)}");
                // Only the dropped rows lose their counters; rows kept for retry keep their
                // strikes.
                UntrackBatch(toDelete);
            }

            // Runs for both successfully sent rows and rows dropped after too many strikes.
            RescanIfDetectedDuringFreshInstall(toDelete);
        }

        private static string DescribeRows(IEnumerable<SystemRecognitionQueue> queue)
        {
            return string.Join(", ", queue.Select(DescribeRow));
        }

        private static string DescribeRow(SystemRecognitionQueue row)
        {
            // Prefers the asset id, then a non-blank MAC, and falls back to the queue row id.
            if (row.AssetId.HasValue)
            {
                return $"AssetId {row.AssetId.Value}";
            }

            if (!string.IsNullOrWhiteSpace(row.MacAddress))
            {
                return "MAC " + row.MacAddress;
            }

            return $"QueueId {row.Id}";
        }

        /// <summary>
        /// Gives every row of a failed batch another strike and returns the rows that reached
        /// <see cref="UnrecognizedBatchStrikeThreshold"/> strikes.
        /// </summary>
        private IList<SystemRecognitionQueue> RegisterStrikes(IList<SystemRecognitionQueue> queue)
        {
            var toDelete = new List<SystemRecognitionQueue>();

            lock (_strikeLock)
            {
                foreach (var row in queue)
                {
                    // TryGetValue leaves count at 0 for an untracked row, so a first failure
                    // stores 1.
                    _unrecognizedBatchCounts.TryGetValue(row.Id, out var count);
                    count++;
                    _unrecognizedBatchCounts[row.Id] = count;

                    if (count >= UnrecognizedBatchStrikeThreshold)
                    {
                        toDelete.Add(row);
                    }
                }
            }

            // Rows kept for another attempt; the warning is written to the file log only.
            var skipped = queue.Count - toDelete.Count;

            if (skipped > 0)
            {
                Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Warning, $"Skipped deleting {skipped} queue items in the current processing round: batch did not contain actionable recognition information.", LoggingType.File);
            }

            return toDelete;
        }

        private void UntrackBatch(IEnumerable<SystemRecognitionQueue> queue)
        {
            lock (_strikeLock)
            {
                foreach (var row in queue)
                {
                    _unrecognizedBatchCounts.Remove(row.Id);
                }
            }
        }
        
        /// <summary>
        /// Drops the strike counters of rows that are no longer part of the peeked batch.
        /// </summary>
        private void CleanupOrphanedTrackedBatches(IList<SystemRecognitionQueue> queue)
        {
            // An empty peek leaves all counters in place.
            if (queue.Count == 0)
            {
                return;
            }

            lock (_strikeLock)
            {
                if (_unrecognizedBatchCounts.Count == 0)
                {
                    return;
                }

                var keep = new HashSet<long>(queue.Select(x => x.Id));
                // The keys are copied with ToList first, because removing entries while
                // enumerating the dictionary's own key collection would throw.
                foreach (var trackedId in _unrecognizedBatchCounts.Keys.Where(id => !keep.Contains(id)).ToList())
                {
                    _unrecognizedBatchCounts.Remove(trackedId);
                }
            }
        }

        private bool BulkDeleteFromQueue(IEnumerable<SystemRecognitionQueue> queue)
        {
            // Returns the queue manager's result; false makes HandleProcessedBatch log the rows
            // and stop.
            return _recognitionQueueManager.DeleteBatchFromQueue(queue.Select(x => x.Id).ToList());
        }

        private void RescanIfDetectedDuringFreshInstall(IList<SystemRecognitionQueue> queue)
        {
            // Only rows from the inventory list that carry an asset id are rescanned. Their MAC
            // addresses are what the radar manager receives.
            var rescannableRows = queue
                .Where(x => x.IsFromInventoryList && x.AssetId != null)
                .Select(x => x.MacAddress)
                .ToList();

            // Nothing is logged or sent when no row qualifies.
            if (rescannableRows.Any())
            {
                Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Debug, $"Re scanning {rescannableRows.Count} assets during the fresh install: {string.Join(", ", rescannableRows)}");

                _assetRadarManager.RescanDeviceIfDetectedDuringFreshInstall(rescannableRows);
            }
        }

        private async Task<RecognitionConfiguration> GetConfigurationIfReachableAsync()
        {
            RecognitionConfiguration config = null;

            // The context is disposed as soon as the lookup ends, before the returned
            // configuration is used.
            using (var dbContext = new DatabaseContext(368))
            {
                try
                {
                    config = await _recognitionConfigurationManager.GetRecognitionConfigurationIfEnabled(_env, dbContext);
                }
                catch (NotReachableException notReachableException)
                {
                    // No configuration object exists yet, so the missing access is saved by
                    // environment.
                    SaveHasNoInternetAccess(notReachableException);
                }
            }

            if (config == null)
            {
                Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Verbose, $"Configuration for {_env} not found");
            }

            return config;
        }

        private void ClearHasInternetAccess(RecognitionConfiguration config)
        {
            using (var dbContext = new DatabaseContext(390))
            {
                // Marks the configuration as having internet access again after a send that did
                // not throw.
                _recognitionConfigurationManager.SaveHasInternetAccess(config, dbContext);
            }
        }

        private void SaveHasNoInternetAccess(NotReachableException notReachableException, RecognitionConfiguration config = null)
        {
            // Only the exception message is logged, as a warning, because unreachability is an
            // expected state.
            Logger.LogSection(LogSection.RecRequestSchedule, LogLevel.Warning, notReachableException.Message);

            using (var dbContext = new DatabaseContext(400))
            {
                // Config is null when called from the configuration lookup and set when called
                // after a failed send.
                if (config == null)
                {
                    _recognitionConfigurationManager.SaveHasNoInternetAccess(_env, dbContext);
                }
                else
                {
                    _recognitionConfigurationManager.SaveHasNoInternetAccess(config, dbContext);
                }
            }
        }
    }
}
