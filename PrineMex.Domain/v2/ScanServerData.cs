namespace PrineMex.Domain.v2
{
    /// <summary>
    /// Scan totals and the last scan of one scanning server, filled by IAsServerRepository.
    /// </summary>
    public class ScanServerData
    {
        public string ScanServerName { get; set; }
        public int NewAssetsLast30Days { get; set; }
        public int TotalScannedAssets { get; set; }
        public DateTime? LastScannedAt { get; set; }
        public string LastScannedMessage { get; set; }
    }
}
