using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxNetworkDetection
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string LinkEncap { get; set; }
        public string Mac { get; set; }
        public string Ip4 { get; set; }
        public string Ip6 { get; set; }
        public string Broadcast { get; set; }
        public string Mask { get; set; }
        public string Scope { get; set; }
        public DateTime LastChanged { get; set; }
        public string Gateway { get; set; }
        public string QDisc { get; set; }
        public string Master { get; set; }
        public int? Mtu { get; set; }
        public string Group { get; set; }
        public string State { get; set; }
        public Asset Asset { get; set; }
    }
}
