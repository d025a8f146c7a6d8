using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class IntuneV2ScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<IntuneV2ScanningTarget>
    {
        public int ScheduleId { get; set; }
        public string Name { get; set; }
        public bool AlwaysIncludeAllIntuneRecords { get; set; }
        public DateTime LastUpdate { get; set; }
        public System.Collections.Generic.List<PrineMex.Domain.ScanningTargetCredentials.IntuneV2ScanningTargetCredential> Credentials { get; set; }

        public IntuneV2ScanningTarget Clone() => CloneWithSchedule<IntuneV2ScanningTarget>();
    }
}
