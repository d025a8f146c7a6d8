/*
 * Queue of IpAddressToScan items that adds nothing to the base PriorityQueue except passing 1 to
 * the base constructor.
 */
namespace PrineMex.Queue
{
	using System.Collections.Generic;

	using PrineMex.Utilities.Collections;

	using PrineMex.Utilities.BaseClasses;

	public class IpWaitQueue : PriorityQueue<IpAddressToScan>, IIpWaitQueue
	{
		public IpWaitQueue()
			: base(1)
		{
		}
	}
}
