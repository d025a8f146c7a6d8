using System.Net;

namespace PrineMex.Utilities.IpAddresses
{
    /// <summary>
    /// Turns a text into the IP address it holds; null when the text is no address (a host name, say).
    /// </summary>
    public static class IpAddressWrapperFactory
    {
        public static IPAddress Build(string address)
        {
            return IPAddress.TryParse(address?.Trim(), out var ipAddress) ? ipAddress : null;
        }
    }
}
