/*
 * Describes one scan target with its schedule, enabled flag and last scan state, and decides
 * whether a scan is due. IsScanNow checks the enabled flag, then the ScanNow request and the last
 * scan time, and leaves the remaining case to the schedule. Clone copies each field and asks the
 * schedule for its own clone.
 */
namespace PrineMex.Domain.Office365
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365ScanningTarget : IEntity, IClonable<Office365ScanningTarget>
    {
        public int Id { get; set; }

        public int ScheduleId { get; set; }

        /// <summary>
        ///  Reference to schedule
        /// </summary>
        public ScanSchedule Schedule { get; set; }

        public bool Enabled { get; set; }

        public DateTime? Lastscanned { get; set; }

        public bool? ScanNow { get; set; }

        public string Description { get; set; }

        public string ErrorText { get; set; }

        public string Servername { get; set; }

        public DateTime? LastUpdate { get; set; }

        public Office365ScanningTarget()
        {
            // LastUpdate starts at tick zero, the earliest DateTime value, rather than null.
            this.LastUpdate = new DateTime(0);
        }

        public Office365ScanningTarget Clone()
        {
            // Schedule must be set before Clone is called, since it is copied through its own
            // Clone method; every other field is copied by plain assignment.
            var clone = new Office365ScanningTarget
            {
                Id = this.Id,
                ScheduleId = this.ScheduleId,
                Schedule = this.Schedule.Clone(),
                Enabled = this.Enabled,
                Lastscanned = this.Lastscanned,
                ScanNow = this.ScanNow,
                Description = this.Description,
                ErrorText = this.ErrorText,
                Servername = this.Servername,
                LastUpdate = this.LastUpdate
            };

            return clone;
        }

        public bool IsScanNow()
        {
            // A disabled target is never due, whatever ScanNow or the schedule say.
            if (!this.Enabled)
            {
                return false;
            }
            else
            {
                // A target never scanned, or with ScanNow true, is due at once; otherwise the
                // schedule decides from the last scan time. For example, Lastscanned set with
                // ScanNow null or false returns Schedule.IsScheduledNow(Lastscanned), while
                // Lastscanned null returns true.
                return this.Lastscanned.HasValue && (!this.ScanNow.HasValue || !this.ScanNow.Value)
                    ? this.Schedule.IsScheduledNow(this.Lastscanned)
                    : true;
            }
        }
    }
}
