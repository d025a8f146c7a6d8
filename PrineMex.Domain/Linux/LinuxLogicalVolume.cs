using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxLogicalVolume
    {
        public int Id { get; set; }
        public int VolumeGroupId { get; set; }
        public string Name { get; set; }
        public string Uuid { get; set; }
        public string DeviceMapperPath { get; set; }
        public long? Size { get; set; }
        public string BlockDevice { get; set; }
        public DateTime? CreationTime { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
