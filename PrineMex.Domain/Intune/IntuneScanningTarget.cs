/*
 * Intune scan target tied to a schedule, able to deep-copy itself and to decide whether a scan is
 * due.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Intune
{
    [ComVisible(false)]
    public class IntuneScanningTarget : IEntity, IClonable<IntuneScanningTarget>
    {
        #region Constructors

        public IntuneScanningTarget()
        {
            // new DateTime(0) equals DateTime.MinValue, so LastUpdate starts with a value rather
            // than null.
            LastUpdate = new DateTime(0);
        }

        #endregion

        #region Public Properties

        public int Id { get; set; }

        public int ScheduleId { get; set; }

        public ScanSchedule Schedule { get; set; }

        public bool Enabled { get; set; }

        public DateTime? Lastscanned { get; set; }

        public bool? ScanNow { get; set; }

        public string Description { get; set; }

        public string ErrorText { get; set; }

        public string Servername { get; set; }

        public DateTime? LastUpdate { get; set; }

        #endregion

        #region Public Method

        /// <summary>
        /// Copies each field and also clones Schedule, so Schedule must not be null or the call
        /// throws NullReferenceException.
        /// </summary>
        public IntuneScanningTarget Clone()
        {
            var clone = new IntuneScanningTarget
            {
                Id = Id,
                ScheduleId = ScheduleId,
                Schedule = Schedule.Clone(),
                Enabled = Enabled,
                Lastscanned = Lastscanned,
                ScanNow = ScanNow,
                Description = Description,
                ErrorText = ErrorText,
                Servername = Servername,
                LastUpdate = LastUpdate
            };

            return clone;
        }

        /// <summary>
        /// A disabled target is never due. An enabled one is due when it has never been scanned,
        /// when ScanNow is true, or when Schedule.IsScheduledNow says so for the last scan time.
        /// Example: Enabled true and Lastscanned null give true without reading ScanNow or
        /// Schedule.
        /// </summary>
        public bool IsScanNow()
        {
            return Enabled && (!Lastscanned.HasValue || ScanNow.HasValue && ScanNow.Value || Schedule.IsScheduledNow(Lastscanned));
        }

        #endregion
    }
}
