using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public partial class LinuxSystem
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Version { get; set; }
        public string Serial { get; set; }
        public string Uuid { get; set; }
        public string WakeupTime { get; set; }
        public string BootStatus { get; set; }
        public string NetworkNodeHostname { get; set; }
        public string KernelName { get; set; }
        public string KernelRelease { get; set; }
        public string KernelVersion { get; set; }
        public string MachineHardwareName { get; set; }
        public string ProcessorType { get; set; }
        public string HardwarePlatform { get; set; }
        public string OperatingSystem { get; set; }
        public string OsRelease { get; set; }
        public string SystemSku { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
