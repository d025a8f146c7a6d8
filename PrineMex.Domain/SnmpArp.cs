using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class SnmpArp
    {
        public long SNMPArpID { get; set; }
        public int AssetID { get; set; }
        public int IfIndex { get; set; }
        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
        public string ArpType { get; set; }
        public DateTime Lastchanged { get; set; }
    }
}
