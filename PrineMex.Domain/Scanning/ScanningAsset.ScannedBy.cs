using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Scanning
{
    public partial class ScanningAsset
    {
        /// <summary>The scans that found the asset; the recognition fingerprint's MAC address carries it.</summary>
        public ScannedBy ScannedBy { get; set; }
    }
}
