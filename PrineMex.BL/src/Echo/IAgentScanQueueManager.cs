/*
 * Queue contract for agent scans. Files arrive either as compressed bytes tagged with a source and
 * a date, or as uncompressed text that returns an AgentQueueItem. TryDequeue removes items, and a
 * count reports the queue's size.
 */
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using System;
using System.Collections.Concurrent;

namespace PrineMex.BL.Echo
{
    public interface IAgentScanQueueManager
    {

        #region scanRequests

        void HandleNewDalteLorScanFile(byte[] compressedData, Guid assetId, DalteLorScanSource dalteLorScanSource, DateTime scanDate);

        AgentQueueItem HandleNewBriviVelScanFile(string assetUnique, string uncompressedData, DateTime scanDate);

        bool TryDequeue(out AgentQueueItem agentQueueItem);

		#endregion

		int AmountOfScansInQueue { get; }
		void QueueItemsFromDisk();
    }
}
