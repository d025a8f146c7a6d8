using System.Runtime.InteropServices;

namespace PrineMex.Domain.ScanSchedules
{
    /// <summary>
    /// A day schedule that may also repeat every Waittime hours, or minutes when Minutes is set.
    /// </summary>
    [ComVisible(false)]
    public class RecurringScanSchedule : ScanScheduleBase
    {
        public bool Recurring { get; set; }
        public int Waittime { get; set; }
        public bool Minutes { get; set; }
    }
}
