using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// An AirWatch (Workspace ONE) server the service scans on its schedule (written from its callers, the AirWatch
    /// manager and target cache, in the form of the other scanning targets).
    /// </summary>
    [ComVisible(false)]
    public class AirWatchScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<AirWatchScanningTarget>
    {
        public int ScheduleId { get; set; }

        public AirWatchScanningTarget Clone() => CloneWithSchedule<AirWatchScanningTarget>();
    }
}
