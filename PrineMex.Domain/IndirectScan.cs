using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class IndirectScan
    {
        public int IndirectScanId { get; set; }
        public Enums.ScannedBy ScannedById { get; set; }
        public DateTime LastChanged { get; set; }
        public int AssetId { get; set; }
        public Asset Asset { get; set; }
    }
}
