using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    [ComVisible(false)]
    public class AssetRadarDevice
    {
        public Guid DeviceId { get; set; }
        public string MacAddress { get; set; }
        public string DeviceName { get; set; }
        public string DomainName { get; set; }
        public string Ipv4Address { get; set; }
        public string Ipv6Address { get; set; }
        public string Manufacturer { get; set; }
        public string ScanServer { get; set; }
        public DateTime FirstSeen { get; set; }
        public DateTime LastSeen { get; set; }
        public long PacketsRetrieved { get; set; }
        public string CaptureProtocol { get; set; }
        public string IpSubnet { get; set; }
        public string DefaultGateway { get; set; }
        public string PingTtl { get; set; }
        public string Rtt { get; set; }
        public bool DetectedDuringFreshInstall { get; set; }
        public bool IsDirty { get; set; }
    }
}
