/*
 * Chrome OS scan target whose IsScanNow decides if a scan is due from its enabled flag, last scan
 * time, ScanNow request and schedule. Clone gives a copy with its own cloned Schedule.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.ChromeOs
{
    [ComVisible(false)]
    public class ChromeOsScanningTarget : IEntity, IClonable<ChromeOsScanningTarget>
    {
        public ChromeOsScanningTarget()
        {
            // Zero ticks equals DateTime.MinValue, so LastUpdate starts set rather than null on a
            // new target.
            LastUpdate = new DateTime(0);
        }

        #region Properties

        public int Id { get; set; }

        public int ScheduleId { get; set; }

        public ScanSchedule Schedule { get; set; }

        public bool Enabled { get; set; }

        public DateTime? LastScanned { get; set; }

        public bool? ScanNow { get; set; }

        public string Description { get; set; }

        public string ErrorText { get; set; }

        public string ServerName { get; set; }

        public DateTime? LastUpdate { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Schedule must be non-null here, because Clone is called on it directly; the other
        /// members are copied as they are.
        /// </summary>
        public ChromeOsScanningTarget Clone()
        {
            ChromeOsScanningTarget ost = new ChromeOsScanningTarget()
            {
                Id = Id,
                ScheduleId = ScheduleId,
                Schedule = Schedule.Clone(),
                Enabled = Enabled,
                LastScanned = LastScanned,
                ScanNow = ScanNow,
                Description = Description,
                ErrorText = ErrorText,
                ServerName = ServerName,
                LastUpdate = LastUpdate
            };

            return ost;
        }

        public bool IsScanNow()
        {
            // A disabled target is never due. For example, an enabled target with LastScanned set
            // and ScanNow null or false gets its result from Schedule.IsScheduledNow. With
            // LastScanned null the result is true and Schedule is never read.
            return Enabled &&
                   (!LastScanned.HasValue || (ScanNow.HasValue && ScanNow.Value) ||
                    Schedule.IsScheduledNow(LastScanned));
        }

        #endregion Methods
    }
}
