namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// What came with an agent's (or a pushed) scan beside its data; handed to the push scanning and the
    /// Echo manager.
    /// </summary>
    public class LsScanInfo
    {
        /// <summary>
        /// The agent's asset (EchoAsset.Id) the scan came from.
        /// </summary>
        public System.Guid EchoAssetId { get; set; }

        /// <summary>
        /// The scan as the agent sent it (gzip-compressed).
        /// </summary>
        public byte[] ScanData { get; set; }

        public System.DateTime ScanDate { get; set; }
    }
}
