using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxBios
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Version { get; set; }
        public string ReleaseDate { get; set; }
        public string Address { get; set; }
        public string Vendor { get; set; }
        public string RuntimeSize { get; set; }
        public string RomSize { get; set; }
        public DateTime LastChanged { get; set; }
        public DateTime? ReleaseDateUtc { get; set; }
        public Asset Asset { get; set; }
    }
}
