using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    [ComVisible(false)]
    public class RiskInsight
    {
        public int RiskInsightId { get; set; }
        public string AttackComplexity { get; set; }
        public string AttackVector { get; set; }
        public int? Severity { get; set; }
        public int CPEType { get; set; }
        public string CVE { get; set; }
        public List<RiskInsightDevice> RiskInsightDevices { get; set; } = new List<RiskInsightDevice>();
    }
}
