using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxEnclosure
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public decimal? ChassisTypes { get; set; }
        public bool? LockPresent { get; set; }
        public string Manufacturer { get; set; }
        public decimal? SecurityStatus { get; set; }
        public string Serial { get; set; }
        public string SmBiosAssetTag { get; set; }
        public string Version { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
