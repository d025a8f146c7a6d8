using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class SccmScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<SccmScanningTarget>
    {
        public string Name { get; set; }
        public int ScheduleId { get; set; }
        public DateTime LastUpdate { get; set; }
        public System.Collections.Generic.List<PrineMex.Domain.ScanningTargetCredentials.SccmScanningTargetCredential> Credentials { get; set; }

        public SccmScanningTarget Clone() => CloneWithSchedule<SccmScanningTarget>();
    }
}
