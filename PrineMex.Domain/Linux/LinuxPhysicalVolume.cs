using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxPhysicalVolume
    {
        public int Id { get; set; }
        public int VolumeGroupId { get; set; }
        public string Name { get; set; }
        public string Uuid { get; set; }
        public long? Size { get; set; }
        public long? Free { get; set; }
        public long? Used { get; set; }
        public string InUse { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
