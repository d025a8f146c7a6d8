using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.Domain.AzureAd
{
    [ComVisible(false)]
    public partial class AzureAdScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<AzureAdScanningTarget>
    {
        public int ScheduleId { get; set; }
        public string Name { get; set; }
        public DateTime LastUpdate { get; set; }
        public System.Collections.Generic.List<AzureAdScanningTargetCredential> Credentials { get; set; }

        public AzureAdScanningTarget Clone() => CloneWithSchedule<AzureAdScanningTarget>();
    }
}
