using System.Runtime.InteropServices;

namespace PrineMex.Domain.Linux
{
    [ComVisible(false)]
    public class LinuxGroup
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int GroupId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        public string UserNames { get; set; }
    }
}
