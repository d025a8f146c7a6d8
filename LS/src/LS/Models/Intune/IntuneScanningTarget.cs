/*
 * Describes a scan target with enabled and scan-now flags, a schedule, the last scan time and
 * error text. ScheduleId and Schedule are set independently of each other. Lastscanned is not
 * nullable, so it reads DateTime.MinValue until it is set.
 */
using System;

namespace LS.Models.Intune
{
    public class IntuneScanningTarget
    {
        public IntuneScanningTarget()
        {

        }

        public int Id { get; set; }
        public bool Enabled { get; set; }
        public int ScheduleId { get; set; }
        public ScanSchedule Schedule { get; set; }
        public DateTime Lastscanned { get; set; }
        public bool ScanNow { get; set; }
        public string Description { get; set; }
        public string ErrorText { get; set; }

        public string Servername { get; set; }

    }
}
