using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class ChromeOsScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<ChromeOsScanningTarget>
    {
        public int ScheduleId { get; set; }
        public DateTime LastUpdate { get; set; }
        public System.Collections.Generic.List<PrineMex.Domain.ScanningTargetCredentials.ChromeOsScanningTargetCredential> Credentials { get; set; }

        public ChromeOsScanningTarget Clone() => CloneWithSchedule<ChromeOsScanningTarget>();
    }
}
