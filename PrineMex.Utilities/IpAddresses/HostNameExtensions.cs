using System.Net;

namespace PrineMex.Utilities.IpAddresses
{
    /// <summary>
    /// String forms of IpTools that the VMware save calls on a host name or an address.
    /// </summary>
    public static class HostNameExtensions
    {
        /// <summary>The first IPv4 address DNS gives for the host name; null when it doesn't resolve.</summary>
        public static IPAddress GetIpAddressFromHostName(this string hostName)
            => IpTools.GetIpAddressForFqdnOrHostName(null, hostName).ToIpAddress();

        /// <summary>The IPv4 address as a number (IpTools.IPtoIPnumeric); null for anything that is no IPv4 address.</summary>
        public static long? IPtoIPnumeric(this string ipAddress) => IpTools.IPtoIPnumeric(ipAddress);
    }
}
