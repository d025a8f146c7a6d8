using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class Office365V2ScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<Office365V2ScanningTarget>
    {
        public int ScheduleId { get; set; }
        public string Name { get; set; }
        public DateTime LastUpdate { get; set; }
        public System.Collections.Generic.List<PrineMex.Domain.ScanningTargetCredentials.Office365V2ScanningTargetCredential> Credentials { get; set; }

        public Office365V2ScanningTarget Clone() => CloneWithSchedule<Office365V2ScanningTarget>();
    }
}
