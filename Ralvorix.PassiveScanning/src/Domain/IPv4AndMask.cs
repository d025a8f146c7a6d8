/*
 * Holds an IPv4 address and its subnet mask as public fields.
 */
using System.Net;

namespace Ralvorix.PassiveScanning.Domain
{
    public class IPv4AndMask
    {
        public IPAddress IPv4Address;
        public IPAddress SubnetMask;
        public IPv4AndMask() { }
    }
}
