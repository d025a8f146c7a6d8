using System.Runtime.InteropServices;

namespace PrineMex.Domain.ScanSchedules
{
    /// <summary>
    /// A recurring schedule stored in its own table (lsweservice.ScanSchedules) and shared by
    /// targets through their ScheduleId.
    /// </summary>
    [ComVisible(false)]
    public class ScanSchedule : RecurringScanSchedule
    {
        public int Id { get; set; }
    }
}
