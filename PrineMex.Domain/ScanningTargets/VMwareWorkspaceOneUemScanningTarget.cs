using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class VMwareWorkspaceOneUemScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<VMwareWorkspaceOneUemScanningTarget>
    {
        public int ScheduleId { get; set; }
        public DateTime LastUpdate { get; set; }
        public System.Collections.Generic.List<PrineMex.Domain.ScanningTargetCredentials.VMwareWorkspaceOneUemScanningTargetCredential> Credentials { get; set; }

        public VMwareWorkspaceOneUemScanningTarget Clone() => CloneWithSchedule<VMwareWorkspaceOneUemScanningTarget>();
    }
}
