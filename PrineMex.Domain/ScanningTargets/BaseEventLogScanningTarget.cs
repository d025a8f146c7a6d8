using System.Runtime.InteropServices;
using PrineMex.Domain.ScanSchedules;

namespace PrineMex.Domain.ScanningTargets
{
    [ComVisible(false)]
    public class BaseEventLogScanningTarget : ScanningTarget
    {
        public decimal Scantype { get; set; }
        public string Scantarget { get; set; }
        public string Netbiosdomain { get; set; }
        public decimal EveryXvalue { get; set; }
        public string EveryX { get; set; }
        public AsServer ScanningServer { get; set; }

        /// <summary>
        /// Keeps a recurring schedule in the target's own form (for the cloud link's event-log target handlers; the
        /// form is the one TsysLogScheduleCachedRow reads): every Waittime hours ("H"), or minutes ("M")
        /// when Minutes is set; a schedule that does not recur runs every day ("D").
        /// </summary>
        public void SetScanSchedule(RecurringScanSchedule schedule)
        {
            var recurring = schedule != null && schedule.Recurring;
            EveryX = !recurring ? "D" : schedule.Minutes ? "M" : "H";
            EveryXvalue = recurring ? schedule.Waittime : 0;
        }
    }
}
