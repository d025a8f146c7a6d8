using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxVolume
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Type { get; set; }
        public string Size { get; set; }
        public string Mounted { get; set; }
        public string Path { get; set; }
        public string MountPoint { get; set; }
        public string Label { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
