using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxOpticalDrive
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Vendor { get; set; }
        public string Path { get; set; }
        public string Product { get; set; }
        public string Bus { get; set; }
        public string BusType { get; set; }
        public string Mount { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
