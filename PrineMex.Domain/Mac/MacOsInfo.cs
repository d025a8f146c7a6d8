using System.Runtime.InteropServices;

namespace PrineMex.Domain.Mac
{
    [ComVisible(false)]
    public class MacOsInfo
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string SystemVersion { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
