/*
 * Recurrence pattern holding a DayOfMonth number plus the Interval inherited from
 * IntervalRecurrencePatternBaseType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AbsoluteMonthlyRecurrencePatternType : Rebex.Exchange.IntervalRecurrencePatternBaseType {
        public int DayOfMonth;
        public AbsoluteMonthlyRecurrencePatternType() {
        }
    }
}
