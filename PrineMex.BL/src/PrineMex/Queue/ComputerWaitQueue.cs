using System;
using System.Collections.Generic;

namespace PrineMex.Queue
{
	using System;

	using PrineMex.Utilities.Collections;

	using PrineMex.Domain.Scanning;
	using PrineMex.Utilities.BaseClasses;

	/// <summary>
	/// Scan queue for assets; the base is built with 1, and every lookup holds LockQueues so it
	/// sees a stable view of all the inner queues.
	/// </summary>
	public class ComputerWaitQueue : PriorityQueue<ScanningAsset>, IComputerWaitQueue
	{
		public ComputerWaitQueue()
			: base(1)
		{
		}

		//Try to find this asset in the queue.
		//The asset must be of the same type and have the same name as the new asset that we are trying to add to the queue.
		//If the asset is already in the queue, we don't want to add another one
		public bool AlreadyInQueue(ScanMethod scanMethod, string assetUnique)
		{
			lock (LockQueues)
			{
				for (int i = 0; i < Queues.Length; i++)
				{
					var q = Queues[i];
					foreach (ScanningAsset e in q)
					{
						if (e.ScanMethod == scanMethod && string.Equals(e.AssetUnique, assetUnique, StringComparison.InvariantCultureIgnoreCase))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// True when the asset waits for any scan other than a performance counter one; performance
		/// counter entries never count as a match.
		/// </summary>
		public bool AlreadyInQueueForNonPerformanceCounterScan(string assetUnique)
		{
			lock (LockQueues)
			{
				for (int i = 0; i < Queues.Length; i++)
				{
					var q = Queues[i];
					foreach (ScanningAsset e in q)
					{
						if (e.ScanMethod != ScanMethod.PerformanceCounters && string.Equals(e.AssetUnique, assetUnique, StringComparison.InvariantCultureIgnoreCase))
							return true;
					}
				}
			}

			return false;
		}
	}
}
