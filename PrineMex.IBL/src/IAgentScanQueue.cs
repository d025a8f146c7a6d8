using PrineMex.Domain.Echo;

namespace PrineMex.IBL
{
    /// <summary>
    /// Manages queuing of DalteLor scans to prevent a DB being flooded with too many queries at the same time
    /// </summary>
    public interface IAgentScanQueue
    {
        /// <summary>
        /// Attempt to enqueue an agent scan item. 
        /// May reject the item if there is a matching one already in the queue
        /// </summary>
        /// <param name="item">the item to enqueue</param>
        /// <returns>an <see cref="EnqueueResult"/> that indicates the result of the enqueue operation</returns>
        EnqueueResult Enqueue(AgentQueueItem item);
        /// <summary>
        /// Removes and returns the first <see cref="AgentQueueItem"/> from the queue
        /// </summary>
        /// <param name="item">the removed item</param>
        /// <returns>True if the item was removed successfully, false if there are no items in the queue</returns>
        bool TryDequeue(out AgentQueueItem item);
        /// <summary>
        /// The number of items in the queue
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Does the queue have items?
        /// </summary>
        /// <returns>True if there are one or more items in the queue</returns>
        bool HasItemsInQueue();
    }
}
