/*
 * Pairs an IPv4 address with its subnet mask as IPAddress objects.
 */
using System.Net;

namespace PrineMex.Utilities.BaseClasses
{
    public class IPv4AndMask
    {
        public IPAddress IPv4Address;
        public IPAddress SubnetMask;
    }
}
