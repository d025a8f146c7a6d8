namespace PrineMex.Domain.AzureAd
{
    /// <summary>
    /// Settings for one Entra ID (Azure AD) scan.
    /// </summary>
    public class AzureAdScanningProperties
    {
        public bool ScanDisabledAzureAdUsers { get; set; }
        public bool ScanDisabledAzureAdDevices { get; set; }
        public DateTime DatabaseTime { get; set; }
        public DateTime? TargetLastScanDateTime { get; set; }
    }
}
