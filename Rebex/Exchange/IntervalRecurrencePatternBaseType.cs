/*
 * Abstract pattern base adding the int Interval, which defaults to 0 with no Specified flag.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class IntervalRecurrencePatternBaseType : Rebex.Exchange.RecurrencePatternBaseType {
        public int Interval;
        protected IntervalRecurrencePatternBaseType() {
        }
    }
}
