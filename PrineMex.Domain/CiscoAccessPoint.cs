using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class CiscoAccessPoint
    {
        public long SNMPCiscoAPID { get; set; }
        public int AssetID { get; set; }
        public string ApMacAddress { get; set; }
        public string ApName { get; set; }
        public string ApLocation { get; set; }
        public string EthernetMac { get; set; }
        public int? ClientCount { get; set; }
        public DateTime Lastchanged { get; set; }
    }
}
