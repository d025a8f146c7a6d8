using System.Runtime.Versioning;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;

namespace PrineMex.Queue;

/// <summary>
/// Duplicate checks go by asset unique together with scan method, since one asset may be queued
/// once for each method.
/// </summary>
public interface IComputerWaitQueue : IPriorityQueue<ScanningAsset>
{
	/// <summary>
	/// Checks if the specified asset, which has the specified scan method, exists in this queue already.
	/// </summary>
	bool AlreadyInQueue(ScanMethod scanMethod, string assetUnique);

	/// <summary>
	/// Checks if the specified asset exists in this queue already, for scan methods that can not be a performance counter scan.
	/// </summary>
	bool AlreadyInQueueForNonPerformanceCounterScan(string assetUnique);
}
