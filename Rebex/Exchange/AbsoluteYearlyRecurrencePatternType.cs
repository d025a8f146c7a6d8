/*
 * Recurrence pattern holding a day number and a MonthNamesType month; it derives straight from
 * RecurrencePatternBaseType, so it has no Interval.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AbsoluteYearlyRecurrencePatternType : Rebex.Exchange.RecurrencePatternBaseType {
        public int DayOfMonth;
        public Rebex.Exchange.MonthNamesType Month;
        public AbsoluteYearlyRecurrencePatternType() {
        }
    }
}
