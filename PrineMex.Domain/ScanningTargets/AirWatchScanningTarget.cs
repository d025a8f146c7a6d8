using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// An AirWatch (Workspace ONE) server the service scans on its schedule, in the form of the other scanning
    /// targets (the AirWatch manager and target cache read it).
    /// </summary>
    [ComVisible(false)]
    public class AirWatchScanningTarget : ScanningTarget<ScanSchedules.ScanSchedule>, IHasScheduleId, IClonable<AirWatchScanningTarget>
    {
        public int ScheduleId { get; set; }

        public AirWatchScanningTarget Clone() => CloneWithSchedule<AirWatchScanningTarget>();

        /// <summary>
        /// Due when enabled and never scanned, flagged scan-now or due by its schedule (as the other targets' IsScanNow;
        /// the schedule is read by the due check of PrineMex.Domain.ScanSchedule).
        /// </summary>
        public bool IsScanNow()
        {
            return Enabled && (!LastScanned.HasValue || ScanNow || (ScanSchedule != null && new PrineMex.Domain.ScanSchedule
            {
                Day1 = ScanSchedule.Day1, Day2 = ScanSchedule.Day2, Day3 = ScanSchedule.Day3, Day4 = ScanSchedule.Day4,
                Day5 = ScanSchedule.Day5, Day6 = ScanSchedule.Day6, Day7 = ScanSchedule.Day7,
                Day1Time = ScanSchedule.Day1Time, Day2Time = ScanSchedule.Day2Time, Day3Time = ScanSchedule.Day3Time,
                Day4Time = ScanSchedule.Day4Time, Day5Time = ScanSchedule.Day5Time, Day6Time = ScanSchedule.Day6Time,
                Day7Time = ScanSchedule.Day7Time, Recurring = ScanSchedule.Recurring, Waittime = ScanSchedule.Waittime,
                Minutes = ScanSchedule.Minutes
            }.IsScheduledNow(LastScanned)));
        }
    }
}
