namespace PrineMex.Domain.Scanning
{
    public partial class ScanningAsset
    {
        public Dictionary<string, ScannedItemInterval> TblWaitTime { get; set; } = new Dictionary<string, ScannedItemInterval>(StringComparer.OrdinalIgnoreCase);
    }
}
