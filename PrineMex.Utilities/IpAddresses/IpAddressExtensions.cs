using System.Net;
using System.Net.Sockets;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.Utilities.IpAddresses
{
    public static class IpAddressExtensions
    {
        /// <summary>
        /// The text as an IP address; null when it is none.
        /// </summary>
        public static IPAddress ToIpAddress(this string value)
        {
            return !string.IsNullOrWhiteSpace(value) && IPAddress.TryParse(value.Trim(), out var address) ? address : null;
        }

        /// <summary>
        /// The IPv4 address as an unsigned number in network order (a.b.c.d = a*2^24 + ...).
        /// </summary>
        public static uint IPAddressToNumber(this IPAddress address)
        {
            var bytes = address.MapToIPv4().GetAddressBytes();
            return ((uint)bytes[0] << 24) | ((uint)bytes[1] << 16) | ((uint)bytes[2] << 8) | bytes[3];
        }

        /// <summary>
        /// The IPv4 address in the text as an unsigned number; throws when the text is no address.
        /// </summary>
        public static uint IPAddressToNumber(this string address)
        {
            return IPAddress.Parse(address.Trim()).IPAddressToNumber();
        }

        /// <summary>
        /// RFC 1918 ranges for IPv4, unique local addresses (fc00::/7) for IPv6.
        /// </summary>
        public static bool IsPrivate(this IPAddress address)
        {
            if (address.AddressFamily == AddressFamily.InterNetworkV6)
                return (address.GetAddressBytes()[0] & 0xFE) == 0xFC;
            return IpTools.InNetwork(address, 10, 0, 0, 0, 8)
                   || IpTools.InNetwork(address, 172, 16, 0, 0, 12)
                   || IpTools.InNetwork(address, 192, 168, 0, 0, 16);
        }

        /// <summary>
        /// Not private, loopback, link-local, carrier-grade NAT or multicast.
        /// </summary>
        public static bool IsPublic(this IPAddress address)
        {
            if (IPAddress.IsLoopback(address) || address.IsPrivate())
                return false;
            if (address.AddressFamily == AddressFamily.InterNetworkV6)
                return !address.IsIPv6LinkLocal && !address.IsIPv6SiteLocal && !address.IsIPv6Multicast;
            return !IpTools.InNetwork(address, 169, 254, 0, 0, 16)
                   && !IpTools.InNetwork(address, 100, 64, 0, 0, 10)
                   && !IpTools.InNetwork(address, 224, 0, 0, 0, 4)
                   && !IpTools.InNetwork(address, 0, 0, 0, 0, 8);
        }

        /// <summary>
        /// The first interface whose subnet holds the address; null when none does.
        /// </summary>
        public static IPv4AndMask FindIpAddressInSubnetOfIpAddresses(this IPAddress address, IEnumerable<IPv4AndMask> subnets)
        {
            if (address == null || subnets == null || address.AddressFamily != AddressFamily.InterNetwork)
                return null;

            var number = address.IPAddressToNumber();
            foreach (var subnet in subnets)
            {
                if (subnet?.IPv4Address == null || subnet.SubnetMask == null)
                    continue;
                var mask = subnet.SubnetMask.IPAddressToNumber();
                if ((number & mask) == (subnet.IPv4Address.IPAddressToNumber() & mask))
                    return subnet;
            }

            return null;
        }

        public static IPv4AndMask FindIpAddressInSubnetOfIpAddresses(this string address, IEnumerable<IPv4AndMask> subnets)
        {
            return address.ToIpAddress().FindIpAddressInSubnetOfIpAddresses(subnets);
        }
    }
}
