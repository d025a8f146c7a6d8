using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;

namespace PrineMex.IBL.Recognition;

/// <summary>
/// Reads, writes and fills the recognition queue.
/// </summary>
public interface IRecognitionQueueManager
{
    /// <summary>
    /// Peeks an amount of batches from the RecognitionQueue.
    /// </summary>
    /// <returns>A batch of SystemRecognitionQueue to send.</returns>
    IList<SystemRecognitionQueue> Peek(IDbContext? context = null);
    /// <summary>
    /// Dequeues an amount of batches from the RecognitionQueue.
    /// </summary>
    /// <returns>A batch of SystemRecognitionQueue to send.</returns>
    IList<SystemRecognitionQueue> Dequeue(IDbContext? context = null);

    /// <summary>
    /// Deletes the SystemRecognitionQueue with the specified ids if they exist and were enqueued after the last recognition succeeded.
    /// </summary>
    /// <param name="ids">The ids (not mac addresses).</param>
    bool DeleteBatchFromQueue(IList<long> ids,
                                 IDbContext? context = null);

    /// <summary>
    /// Enqueues a known scanned device for prioritized recognition.
    /// </summary>
    /// <returns>True if a queueitem was inserted, false otherwise.</returns>
    bool TryEnqueueDevice(string mac, RecognitionQueuePriority priority, IDbContext context);

    /// <summary>
    /// Enqueues all the given scanned 
    /// </summary>
    /// <param name="macAddresses">The macaddresses to try to queue</param>
    /// <param name="priority">Priority of the added queueitems</param>
    int TryEnqueueDevices(IEnumerable<string> macAddresses, RecognitionQueuePriority priority, IDbContext context);

    /// <summary>
    /// Evaluates all devices which have no entry in the awk_Recognition or awk_RecognitionQueue tables, and inserts
    /// all of them into the Queue + marks them as new so they always get sent when calling <see cref="IRecognitionManager.SendToApiForRecognition"/>.
    /// </summary>
    void QueueNewDevices();

    /// <summary>
    /// Evaluates all devices which don't have an entry in the awk_RecognitionQueue, and whose latest awk_Recognition entry
    /// DidFailLocalFingerPrint, HasStaleFingerprints or DidFailRemoteFingerprint, or has an awk_DeviceFingerprint entry
    /// more recent than the awk_Recognition entry, then inserts all those results into the RecognitionQueue.
    /// </summary>
    /// <param name="cooldown">Used for filtering outliers e.g. closed browser windows</param>
    void QueueUpdatedDevices(TimeSpan cooldown);

    /// <summary>
    /// Evaluates all devices which don't have an entry in the awk_RecognitionQueue, and whose latest awk_Recognition entry
    /// is older than the RecognitionRescanFrequency in <see cref="IConfigurationManager"/>
    /// </summary>
    void QueueExpiredDevices(int recognitionRescanFrequencyInDays);

    /// <summary>
    /// Enqueues a known scanned asset for prioritized recognition.
    /// </summary>
    /// <returns>True if a queueitem was inserted, false otherwise.</returns>
    bool TryEnqueueAsset(int assetId, RecognitionQueuePriority priority, IDbContext context);

    /// <summary>
    /// Enqueues the asset for the given assetIds
    /// </summary>
    /// <param name="assetIds">The asset ids to try to queue</param>
    /// <param name="priority">Priority of the added queueitems</param>
    int TryEnqueueAssets(IEnumerable<int> assetIds, RecognitionQueuePriority priority, IDbContext context);

    /// <summary>
    /// All assets that have never been queued nor recognized
    /// </summary>
    void QueueNewAssets();

    /// <summary>
    /// All assets with passive scanned fingerprints that have not been queued nor recognized
    /// </summary>
    void QueueAssetsWithPassiveFingerprintsButNoRecognition();

    /// <summary>
    /// Evaluates all assets which don't have an entry in the awk_RecognitionQueue, and whose latest awk_Recognition entry
    /// DidFailLocalFingerPrint, HasStaleFingerprints or DidFailRemoteFingerprint, or has an awk_DeviceFingerprint entry
    /// more recent than the awk_Recognition entry, then inserts all those results into the RecognitionQueue.
    /// </summary>
    /// <param name="cooldown">Used for filtering outliers e.g. closed browser windows</param>
    void QueueUpdatedAssets(TimeSpan cooldown);

    /// <summary>
    /// Asset with passive scanned fingerprints that have latest results failing gets added to the queue again
    /// </summary>
    void QueueAssetsWithUpdatedPassiveFingerprints(TimeSpan cooldown);

    /// <summary>
    /// Evaluates all assets which don't have an entry in the awk_RecognitionQueue, and whose latest awk_Recognition entry
    /// is older than the RecognitionRescanFrequency in <see cref="Interface.IConfigurationManager"/>
    /// </summary>
    void QueueExpiredAssets(int recognitionRescanFrequencyInDays);

    #region Utility

    /// <summary>
    /// Enqueues a device that was recognized using a specific IFingerPrint.
    /// </summary>
    bool EnqueueForFingerPrint(IFingerPrint fingerPrint, RecognitionQueuePriority priority, IDbContext context);
    #endregion
}

/// <summary>
/// Priority set to SystemRecognitionQueue to use in RecognitionManager to filter MaxBatchSize items to send to RecognitionApi.
/// </summary>
public enum RecognitionQueuePriority
{
    /// <summary>
    /// No priority, = new item to scan for first time
    /// </summary>
    New = 1,

    /// <summary>
    /// Something regarding the item has changed
    /// </summary>
    IsDirty = 3,

    /// <summary>
    /// Part of a rescan due to expiry
    /// </summary>
    Rescan = 5,
    // No need for narrower scope (expiry filtering is already handled by RecognitionQueueManager).

    // The names RecognitionQueueManager queues under: new items first, then changed ones, then expired ones.
    VeryHigh = New,
    High = IsDirty,
    // RecognitionManager's name for a fingerprint saved new or changed.
    Normal = IsDirty,
    Low = Rescan
}
