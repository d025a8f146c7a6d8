using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class CiscoWirelessClient
    {
        public long SNMPCiscoWirelessClientID { get; set; }
        public int AssetID { get; set; }
        public string ApMacAddress { get; set; }
        public string ClientMacAddress { get; set; }
        public string Ssid { get; set; }
        public string RadioType { get; set; }
        public string Status { get; set; }
        public string AuthMode { get; set; }
        public string IpAddress { get; set; }
        public string Ipv6Address { get; set; }
        public string ApName { get; set; }
        public string ApLocation { get; set; }
        public string Username { get; set; }
        public int? Channel { get; set; }
        public string Uptime { get; set; }
        public DateTime Lastchanged { get; set; }
    }
}
