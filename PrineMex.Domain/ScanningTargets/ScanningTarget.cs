using System.Runtime.InteropServices;

namespace PrineMex.Domain.ScanningTargets
{
    /// <summary>
    /// Members every scanning target table has: the server that scans it, its cloud link and the
    /// scan-now flag.
    /// </summary>
    [ComVisible(false)]
    public abstract class ScanningTarget : IEntity, ICloud
    {
        public int Id { get; set; }
        public bool ScanNow { get; set; }
        public bool Enabled { get; set; }
        public string Description { get; set; }
        public string ServerName { get; set; }
        public string CloudId { get; set; }
        public DateTime? LastScanned { get; set; }
        public string ErrorText { get; set; }
    }

    /// <summary>
    /// A scanning target with a schedule of type TSchedule.
    /// </summary>
    [ComVisible(false)]
    public abstract class ScanningTarget<TSchedule> : ScanningTarget where TSchedule : class
    {
        public TSchedule ScanSchedule { get; set; }

        /// <summary>
        /// Copy of this target whose schedule is copied too, so changing the copy's schedule leaves
        /// this one alone.
        /// </summary>
        protected T CloneWithSchedule<T>() where T : ScanningTarget<TSchedule>
        {
            var copy = (T)MemberwiseClone();
            copy.ScanSchedule = (TSchedule)(object)(ScanSchedule as ScanSchedules.ScanScheduleBase)?.CopySchedule() ?? ScanSchedule;
            return copy;
        }
    }
}
