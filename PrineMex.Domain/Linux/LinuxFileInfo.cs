using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public partial class LinuxFileInfo
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string FilePath { get; set; }
        public string Owner { get; set; }
        public string Type { get; set; }
        public long? Size { get; set; }
        public bool Found { get; set; }
        public DateTime? LastAccessed { get; set; }
        public DateTime? LastModified { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
