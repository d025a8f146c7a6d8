using System.Runtime.InteropServices;

namespace PrineMex.Domain.ScanSchedules
{
    /// <summary>
    /// The seven day flags and their start times, mapped as a complex property onto the owning
    /// target's table.
    /// </summary>
    [ComVisible(false)]
    public class ScanScheduleBase
    {
        public bool Day1 { get; set; }
        public DateTime Day1Time { get; set; }
        public bool Day2 { get; set; }
        public DateTime Day2Time { get; set; }
        public bool Day3 { get; set; }
        public DateTime Day3Time { get; set; }
        public bool Day4 { get; set; }
        public DateTime Day4Time { get; set; }
        public bool Day5 { get; set; }
        public DateTime Day5Time { get; set; }
        public bool Day6 { get; set; }
        public DateTime Day6Time { get; set; }
        public bool Day7 { get; set; }
        public DateTime Day7Time { get; set; }

        /// <summary>
        /// Every member is a value, so a member-wise copy is a full copy of the schedule.
        /// </summary>
        public ScanScheduleBase CopySchedule() => (ScanScheduleBase)MemberwiseClone();
    }
}
