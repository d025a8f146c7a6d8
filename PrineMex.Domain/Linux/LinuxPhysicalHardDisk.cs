using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxPhysicalHardDisk
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public long? Size { get; set; }
        public string State { get; set; }
        public string Hctl { get; set; }
        public string MajMin { get; set; }
        public bool? Hotplug { get; set; }
        public string Model { get; set; }
        public string Serial { get; set; }
        public string Vendor { get; set; }
        public string Rev { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
