using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxBaseboard
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string ProductName { get; set; }
        public string Manufacturer { get; set; }
        public string Version { get; set; }
        public string SerialNumber { get; set; }
        public string LocationInChassis { get; set; }
        public string Type { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
