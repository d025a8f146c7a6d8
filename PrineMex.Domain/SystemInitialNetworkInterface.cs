using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class SystemInitialNetworkInterface : ICloud
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string IpStart { get; set; }
        public string IpEnd { get; set; }
        public string IpSubnet { get; set; }
        public string IpMachine { get; set; }
        public string SystemInterfaceId { get; set; }
        public string MacAddress { get; set; }
        public string EnabledForAssetRadar { get; set; }
        public DateTime LastChanged { get; set; }
        public string ScanServer { get; set; }
        public string CloudId { get; set; }
    }
}
