/*
 * Holds a priority queue of assets waiting to be scanned, with lookups that tell whether an asset
 * is already queued. Both lookups hold LockQueues while they walk every inner queue, so their view
 * is consistent with other code that takes the same lock. Asset identifiers are matched
 * case-insensitively.
 */
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;
using System;
using System.Collections.Generic;
using PrineMex.Domain.Scanning;

namespace PrineMex.Queue
{
    public class ComputerWaitQueue : PriorityQueue<ScanningAsset>, IComputerWaitQueue
    {
        public ComputerWaitQueue() : base(1) { }

        public bool AlreadyInQueue(ScanMethod scanMethod, string assetUnique)
        {
            lock (LockQueues)
            {
                for (var i = 0; i < Queues.Length; i++)
                {
                    foreach (var asset in Queues[i])
                    {
                        // A match needs both the same scan method and the same asset identifier.
                        // The same asset queued under a different method returns false.
                        if (asset.ScanMethod == scanMethod && string.Equals(asset.AssetUnique, assetUnique, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return true;
                        }                        
                    }
                }
                return false;
            }
        }

        public bool AlreadyInQueueForNonPerformanceCounterScan(string assetUnique)
        {
            lock (LockQueues)
            {
                for (var i = 0; i < Queues.Length; i++)
                {
                    foreach (var asset in Queues[i])
                    {
                        // Any queued scan of the asset counts except a performance-counter scan.
                        // An asset queued only for performance counters therefore returns false.
                        if (asset.ScanMethod != ScanMethod.PerformanceCounters && string.Equals(asset.AssetUnique, assetUnique, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
    }
}
