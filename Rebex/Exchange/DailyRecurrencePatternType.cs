/*
 * Recurrence pattern adding nothing to the inherited Interval.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class DailyRecurrencePatternType : Rebex.Exchange.IntervalRecurrencePatternBaseType {
        public DailyRecurrencePatternType() {
        }
    }
}
