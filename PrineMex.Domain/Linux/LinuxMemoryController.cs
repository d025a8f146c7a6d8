using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxMemoryController
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string SupportedInterleave { get; set; }
        public string CurrentInterleave { get; set; }
        public string MaxMemoryModuleSize { get; set; }
        public string MaxTotalMemorySize { get; set; }
        public string SupportedSpeeds { get; set; }
        public string SupportedMemTypes { get; set; }
        public string MemoryModuleVoltage { get; set; }
        public string NumberOfSlots { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
