using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxHardDisk
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Filesystem { get; set; }
        public string Type { get; set; }
        public string Size { get; set; }
        public string Used { get; set; }
        public string Available { get; set; }
        public string Percentage { get; set; }
        public string MountedOn { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
