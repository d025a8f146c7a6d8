/*
 * Relative yearly pattern whose DaysOfWeek is a string, not the DayOfWeekType enum of the monthly
 * pattern, and which has no Interval.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RelativeYearlyRecurrencePatternType : Rebex.Exchange.RecurrencePatternBaseType {
        public string DaysOfWeek;
        public Rebex.Exchange.DayOfWeekIndexType DayOfWeekIndex;
        public Rebex.Exchange.MonthNamesType Month;
        public RelativeYearlyRecurrencePatternType() {
        }
    }
}
