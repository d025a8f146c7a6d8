/*
 * Records one scan server's progress on a performance counter target. Lastscanned is the value
 * PerformanceCounterTarget.IsScanNow reads, where null means the target is due at once. ErrorText
 * sits beside it.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public class PerformanceCounterTargetScan : IEntity
    {
        public int Id { get; set; }
        public int PerformanceCounterTargetId { get; set; }
        public string ScanServer { get; set; }
        public DateTime? Lastscanned { get; set; }
        public string ErrorText { get; set; }

        /// <summary>
        /// All fields are value types or strings, so the copy shares no mutable state with the
        /// original.
        /// </summary>
        public PerformanceCounterTargetScan Clone()
        {
            var output = new PerformanceCounterTargetScan
            {
                Id = Id,
                PerformanceCounterTargetId = PerformanceCounterTargetId,
                ScanServer = ScanServer,
                Lastscanned = Lastscanned,
                ErrorText = ErrorText
            };

            return output;
        }
    }
}
