using System.Runtime.InteropServices;

namespace PrineMex.Domain.OT
{
    [ComVisible(false)]
    public class MainModule
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Mac { get; set; }
        public string IPAddress { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Route { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public decimal? IPNumeric { get; set; }
        public DateTime FirstSeen { get; set; }
        public DateTime LastChanged { get; set; }
        public DateTime LastSeen { get; set; }
        public bool IsNetworkNode { get; set; }
        public string ComponentType { get; set; }
        public string PartNumber { get; set; }
        public List<ModuleExtendedInformation> ExtendedInformation { get; set; } = new List<ModuleExtendedInformation>();
        public List<ModuleFirmwareHistory> FirmwareHistory { get; set; } = new List<ModuleFirmwareHistory>();
        public List<OTScannedBy> ScannedBy { get; set; } = new List<OTScannedBy>();
        public List<BusConfig> BusConfigs { get; set; } = new List<BusConfig>();
    }
}
