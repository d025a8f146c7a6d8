/*
 * Priority queue of scanning assets that can also report whether an asset, keyed by its unique
 * string, is already queued.
 */
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;

namespace PrineMex.Queue
{
    public interface IComputerWaitQueue : IPriorityQueue<ScanningAsset>
    {
        bool AlreadyInQueue(ScanMethod scanMethod, string assetUnique);
        bool AlreadyInQueueForNonPerformanceCounterScan(string assetUnique);
    }
}
