/*
 * Weekly pattern with DaysOfWeek and FirstDayOfWeek as strings, not enums, plus the inherited
 * Interval.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class WeeklyRecurrencePatternType : Rebex.Exchange.IntervalRecurrencePatternBaseType {
        public string DaysOfWeek;
        public string FirstDayOfWeek;
        public WeeklyRecurrencePatternType() {
        }
    }
}
