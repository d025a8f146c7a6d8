using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.OT
{
    [ComVisible(false)]
    public class Module
    {
        public Guid Id { get; set; }
        public int? AssetId { get; set; }
        public Guid? BusConfigId { get; set; }
        public string ComponentType { get; set; }
        public string Firmware { get; set; }
        public string Mac { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public string Route { get; set; }
        public string SerialNumber { get; set; }
        public string PositionInBusConfig { get; set; }
        public int? Width { get; set; }
        public string Type { get; set; }
        public string PartNumber { get; set; }
        public ScannedBy ScannedBy { get; set; }
        public DateTime FirstSeen { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public List<ModuleExtendedInformation> ExtendedInformation { get; set; } = new List<ModuleExtendedInformation>();
        public List<ModuleFirmwareHistory> FirmwareHistory { get; set; } = new List<ModuleFirmwareHistory>();
        public List<BusConfig> BusConfigs { get; set; } = new List<BusConfig>();
        public string IpAddress { get; set; }
        public bool IsNetworkNode { get; set; }
    }
}
