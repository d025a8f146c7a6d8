/*
 * Pattern choosing a day by DayOfWeekType and DayOfWeekIndexType enums plus the inherited
 * Interval; neither enum has a Specified flag.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RelativeMonthlyRecurrencePatternType : Rebex.Exchange.IntervalRecurrencePatternBaseType {
        public Rebex.Exchange.DayOfWeekType DaysOfWeek;
        public Rebex.Exchange.DayOfWeekIndexType DayOfWeekIndex;
        public RelativeMonthlyRecurrencePatternType() {
        }
    }
}
