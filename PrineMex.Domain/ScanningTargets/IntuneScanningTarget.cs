using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class IntuneScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<IntuneScanningTarget>
    {
        public int ScheduleId { get; set; }
        public DateTime LastUpdate { get; set; }
        public System.Collections.Generic.List<PrineMex.Domain.ScanningTargetCredentials.IntuneScanningTargetCredential> Credentials { get; set; }

        public IntuneScanningTarget Clone() => CloneWithSchedule<IntuneScanningTarget>();
    }
}
