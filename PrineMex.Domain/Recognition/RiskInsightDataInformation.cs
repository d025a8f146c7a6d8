using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    [ComVisible(false)]
    public class RiskInsightDataInformation
    {
        public int RiskInsightDataInformationId { get; set; }
        public string FirmwareRiskInsights { get; set; }
        public string HardwareRiskInsights { get; set; }
        public string OperatingSystemRiskInsights { get; set; }
        public string SoftwareRiskInsights { get; set; }
        public int TotalRiskInsights { get; set; }
        public DateTimeOffset LastSyncedUtc { get; set; }
    }
}
