/*
 * Holds a priority queue of IP addresses to scan, constructed the same way as the computer wait
 * queue.
 */
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;
using System.Collections.Generic;

namespace PrineMex.Queue
{
    public class IpWaitQueue : PriorityQueue<IpAddressToScan>, IIpWaitQueue
    {
        public IpWaitQueue() : base(1) { }
    }
}
