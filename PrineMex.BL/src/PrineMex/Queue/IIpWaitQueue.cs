using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;

namespace PrineMex.Queue
{
	/// <summary>
	/// Queue of IP addresses awaiting a scan (IpWaitQueue); callers lock LockObject and read Count.
	/// </summary>
	public interface IIpWaitQueue : IPriorityQueue<IpAddressToScan>
	{
	}
}
