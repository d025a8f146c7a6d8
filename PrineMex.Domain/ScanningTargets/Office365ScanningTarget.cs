using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class Office365ScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<Office365ScanningTarget>
    {
        public int ScheduleId { get; set; }
        public DateTime LastUpdate { get; set; }
        public System.Collections.Generic.List<PrineMex.Domain.ScanningTargetCredentials.Office365ScanningTargetCredential> Credentials { get; set; }

        public Office365ScanningTarget Clone() => CloneWithSchedule<Office365ScanningTarget>();
    }
}
