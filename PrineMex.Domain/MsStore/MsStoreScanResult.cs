namespace PrineMex.Domain.MsStore
{
    /// <summary>
    /// One Microsoft Store app found on an asset.
    /// </summary>
    public class MsStoreScanResult
    {
        public string SoftwareName { get; set; }
        public string SoftwarePublisher { get; set; }
        public string SoftwareVersion { get; set; }
        public string InstallDate { get; set; }
        public string InstallLocation { get; set; }
    }
}
