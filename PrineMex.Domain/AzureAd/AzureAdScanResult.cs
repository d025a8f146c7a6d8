namespace PrineMex.Domain.AzureAd
{
    /// <summary>
    /// The tenants one Entra ID scan read, with the errors met on the way.
    /// </summary>
    public class AzureAdScanResult
    {
        public List<AzureAdContainer> Containers { get; set; } = new List<AzureAdContainer>();
        public List<Error> Errors { get; set; } = new List<Error>();
        public List<string> ScanningTargetErrors { get; set; } = new List<string>();
    }
}
