using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxVolumeGroup
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string Uuid { get; set; }
        public long? Size { get; set; }
        public long? Free { get; set; }
        public string Access { get; set; }
        public string Status { get; set; }
        public string Format { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public List<LinuxLogicalVolume> LogicalVolumes { get; set; } = new List<LinuxLogicalVolume>();
        public List<LinuxPhysicalVolume> PhysicalVolumes { get; set; } = new List<LinuxPhysicalVolume>();
    }
}
