using System.Net;
using System.Net.Sockets;

namespace PrineMex.Utilities.IpAddresses
{
    public static class IpTools
    {
        /// <summary>
        /// The IPv4 address as a number (a*2^24 + b*2^16 + c*2^8 + d); null for anything that is
        /// no IPv4 address.
        /// </summary>
        public static long? IPtoIPnumeric(string ipAddress)
        {
            var address = ipAddress.ToIpAddress();
            if (address == null || address.AddressFamily != AddressFamily.InterNetwork)
                return null;
            return address.IPAddressToNumber();
        }

        /// <summary>
        /// 169.254.0.0/16 (IPv4) or fe80::/10 (IPv6).
        /// </summary>
        public static bool IsLinkLocal(string ipAddress)
        {
            var address = ipAddress.ToIpAddress();
            if (address == null)
                return false;
            if (address.AddressFamily == AddressFamily.InterNetworkV6)
                return address.IsIPv6LinkLocal;
            return InNetwork(address, 169, 254, 0, 0, 16);
        }

        /// <summary>
        /// Carrier-grade NAT space 100.64.0.0/10.
        /// </summary>
        public static bool IsCgnat(string ipAddress)
        {
            var address = ipAddress.ToIpAddress();
            return address != null && address.AddressFamily == AddressFamily.InterNetwork && InNetwork(address, 100, 64, 0, 0, 10);
        }

        /// <summary>
        /// An IPv4 address in its full dotted form (four parts, e.g. "10.0.0.5"); "10.1", host names and
        /// null are not.
        /// </summary>
        public static bool IsIPv4Address(string ipAddress)
        {
            return ipAddress.ToIpAddress()?.AddressFamily == AddressFamily.InterNetwork && ipAddress.Trim().Split('.').Length == 4;
        }

        public static bool IsIPv6Address(string ipAddress)
        {
            return ipAddress.ToIpAddress()?.AddressFamily == AddressFamily.InterNetworkV6;
        }

        public static bool IsPrivateIp(string ipAddress)
        {
            return ipAddress.ToIpAddress()?.IsPrivate() ?? false;
        }

        public static bool IsPublicIp(string ipAddress)
        {
            return ipAddress.ToIpAddress()?.IsPublic() ?? false;
        }

        /// <summary>
        /// The directed broadcast address of the subnet (address OR NOT mask); null when either
        /// part is no IPv4 address.
        /// </summary>
        public static IPAddress GetBroadcastAddress(string address, string subnetMask)
        {
            var ip = address.ToIpAddress();
            var mask = subnetMask.ToIpAddress();
            if (ip == null || mask == null || ip.AddressFamily != AddressFamily.InterNetwork || mask.AddressFamily != AddressFamily.InterNetwork)
                return null;

            var ipBytes = ip.GetAddressBytes();
            var maskBytes = mask.GetAddressBytes();
            var result = new byte[4];
            for (var i = 0; i < 4; i++)
                result[i] = (byte)(ipBytes[i] | ~maskBytes[i]);
            return new IPAddress(result);
        }

        /// <summary>
        /// The first IPv4 address DNS gives for the FQDN, else for the host name; null when neither
        /// resolves.
        /// </summary>
        public static string GetIpAddressForFqdnOrHostName(string fqdn, string hostName)
        {
            foreach (var name in new[] { fqdn, hostName })
            {
                if (string.IsNullOrWhiteSpace(name))
                    continue;
                try
                {
                    var address = Dns.GetHostAddresses(name).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                    if (address != null)
                        return address.ToString();
                }
                catch (SocketException)
                {
                }
            }

            return null;
        }

        /// <summary>
        /// The DNS name of the address, unless that name is the scan server itself (a stale or
        /// wrong record); null when there is none.
        /// </summary>
        public static string GetDnsNameForIpAddressExcludeScanServerName(string ipAddress, string scanServerName)
        {
            var address = ipAddress.ToIpAddress();
            if (address == null)
                return null;
            try
            {
                var hostName = Dns.GetHostEntry(address).HostName;
                if (string.IsNullOrWhiteSpace(hostName))
                    return null;
                var shortName = hostName.Split('.')[0];
                if (!string.IsNullOrEmpty(scanServerName) && string.Equals(shortName, scanServerName.Split('.')[0], StringComparison.OrdinalIgnoreCase))
                    return null;
                return hostName;
            }
            catch (SocketException)
            {
                return null;
            }
        }

        internal static bool InNetwork(IPAddress address, byte a, byte b, byte c, byte d, int prefixLength)
        {
            var mask = prefixLength == 0 ? 0u : uint.MaxValue << (32 - prefixLength);
            var network = ((uint)a << 24) | ((uint)b << 16) | ((uint)c << 8) | d;
            return (address.IPAddressToNumber() & mask) == (network & mask);
        }
    }
}
