using System.Net;

namespace LS
{
    /// <summary>IPv4 addresses as unsigned 32-bit numbers in network order (a.b.c.d = a*2^24 + b*2^16 + c*2^8 + d), so ranges compare as numbers.</summary>
    public static class IPAddressExtensions
    {
        public static uint IPAddressToNumber(string address)
        {
            return IPAddressToNumber(IPAddress.Parse(address.Trim()));
        }

        public static uint IPAddressToNumber(IPAddress address)
        {
            byte[] b = address.GetAddressBytes();
            return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
        }

        public static string NumberToIPAddress(uint number)
        {
            return (number >> 24) + "." + ((number >> 16) & 0xFF) + "." + ((number >> 8) & 0xFF) + "." + (number & 0xFF);
        }
    }
}
