namespace LS.Models.Office365
{
    /// <summary>A Microsoft 365 scanning target of the Microsoft cloud service credentials (tsysO365V2ScanningTarget).</summary>
    public class Office365V2ScanningTarget
    {
        public int ScanningTargetId { get; set; }
        public string Name { get; set; }
    }
}

namespace LS.Models.Intune
{
    /// <summary>An Intune (v2) scanning target of the Microsoft cloud service credentials (tsysIntuneV2ScanningTarget).</summary>
    public class IntuneV2ScanningTarget
    {
        public int ScanningTargetId { get; set; }
        public string Name { get; set; }
    }
}

namespace LS.Models.AzureAd
{
    /// <summary>An Azure Active Directory scanning target of the Microsoft cloud service credentials (the service's
    /// AzureAdScanningTargets).</summary>
    public class AzureAdScanningTarget
    {
        public int ScanningTargetId { get; set; }
        public string Name { get; set; }
    }
}
