using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxPhysicalProcessor
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string ModelName { get; set; }
        public string ModelType { get; set; }
        public int? Stepping { get; set; }
        public string Manufacturer { get; set; }
        public string Family { get; set; }
        public string Architecture { get; set; }
        public string OpModes { get; set; }
        public int? NumberOfPhysicalCores { get; set; }
        public string ThreadsPerPhysicalCore { get; set; }
        public int? NumberOfLogicalCores { get; set; }
        public int? Sockets { get; set; }
        public string CurrentClockSpeed { get; set; }
        public string MinimumClockSpeed { get; set; }
        public string MaximumClockSpeed { get; set; }
        public string BogoMips { get; set; }
        public string L1dCacheSize { get; set; }
        public string L1iCacheSize { get; set; }
        public string L2CacheSize { get; set; }
        public string L3CacheSize { get; set; }
        public string ByteOrder { get; set; }
        public string AddressSizes { get; set; }
        public string Virtualization { get; set; }
        public string HypervisorVendor { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
