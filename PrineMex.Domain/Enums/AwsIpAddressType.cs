using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum AwsIpAddressType
    {
        //	"Supported values: 'ipv4' and/or 'ipv6'."
        IpV4 = 0,
        /// <summary>
        /// The supported values are IPv4 and IPv6; IpV4 is also the zero default.
        /// </summary>
        IpV6 = 1
    }
}
