using System.Net;
using PrineMex.Utilities.IpAddresses;

namespace PrineMex.BL
{
    /// <summary>
    /// The value helpers the AirWatch save calls as extensions: Utils.GetValueToAssign in extension form, and text
    /// checks of a value and of an address.
    /// </summary>
    internal static class AirWatchValueExtensions
    {
        public static T GetValueToAssign<T>(this T currentValue, T newValue, bool? isLocked, bool allowNewNull = false, bool allowNewEmpty = false)
        {
            return Utils.GetValueToAssign(currentValue, newValue, isLocked, allowNewNull, allowNewEmpty);
        }

        public static bool HasValue(this string value) => !string.IsNullOrWhiteSpace(value);

        public static bool IsPublicIp(this string address) => IPAddress.TryParse(address, out var ip) && ip.IsPublic();

        public static bool IsPrivateIp(this string address) => IPAddress.TryParse(address, out var ip) && ip.IsPrivate();
    }
}
