using System.Collections.Generic;
using PrineMex.Domain.Echo;
using PrineMex.IBL;

namespace PrineMex.BL.AgentScanQueue;

/// <inheritdoc cref="IAgentScanQueue"/>
public class AgentScanQueue : IAgentScanQueue
{
    private readonly int? _maxQueueSize;
    private readonly object _syncLock = new object();
    private readonly HashSet<string> _queuedIdentifiers = new HashSet<string>();
    private readonly Queue<AgentQueueItem> _queuedItems = new Queue<AgentQueueItem>();

    /// <summary>
    /// Initializes a new instance of the <see cref="AgentScanQueue"/> class.
    /// </summary>
    /// <param name="maxQueueSize">The maximum queue size.</param>
    public AgentScanQueue(int? maxQueueSize = null)
    {
        // Null, zero or a negative size leaves the queue unbounded.
        if (maxQueueSize > 0)
        {
            _maxQueueSize = maxQueueSize;
        }
    }

    /// <summary>
    /// Enqueues the specified item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>The outcome of the enqueue operation.</returns>
    public EnqueueResult Enqueue(AgentQueueItem item)
    {
        lock (_syncLock)
        {
            // The size limit is checked before the duplicate check, so a full queue reports
            // QueueFull even for an identifier already queued.
            if (_maxQueueSize.HasValue && _queuedItems.Count >= _maxQueueSize.Value)
            {
                return EnqueueResult.QueueFull;
            }

            // The set and the queue always change together under the lock, keeping each identifier
            // queued at most once. Once an identifier is dequeued, it can be queued again.
            if (_queuedIdentifiers.Add(item.Identifier))
            {
                _queuedItems.Enqueue(item);
                return EnqueueResult.Success;
            }

            return EnqueueResult.Duplicate;
        }
    }

    /// <summary>
    /// Tries to dequeue an item.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns><c>true</c> is an item was available in the queue; otherwise <c>false</c></returns>
    public bool TryDequeue(out AgentQueueItem item)
    {
        lock (_syncLock)
        {
            if (_queuedItems.TryDequeue(out item))
            {
                _queuedIdentifiers.Remove(item.Identifier);
                return true;
            }

            return false;
        }
    }

    public int Count
    {
        get
        {
            lock (_syncLock)
            {
                return _queuedItems.Count;
            }
        }
    }

    /// <inheritdoc/>
    public bool HasItemsInQueue()
    {
        lock (_syncLock)
        {
            return _queuedIdentifiers.Count > 0;
        }
    }
}
