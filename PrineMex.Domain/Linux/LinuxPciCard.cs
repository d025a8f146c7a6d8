using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public partial class LinuxPciCard
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string Manufacturer { get; set; }
        public string Type { get; set; }
        public string DeviceId { get; set; }
        public DateTime LastChanged { get; set; }
        public string SubsystemName { get; set; }
        public string SubsystemManufacturer { get; set; }
        public Asset Asset { get; set; }
    }
}
