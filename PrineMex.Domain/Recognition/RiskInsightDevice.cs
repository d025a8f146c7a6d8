using System.Runtime.InteropServices;

namespace PrineMex.Domain.Recognition
{
    [ComVisible(false)]
    public class RiskInsightDevice
    {
        public int RiskInsightDeviceId { get; set; }
        public int RiskInsightId { get; set; }
        public int AssetId { get; set; }
        public DateTimeOffset LastChangedUtc { get; set; }
    }
}
