/*
 * Pairs an abstract recurrence pattern with an abstract range; readers type-test each.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RecurrenceType {
        public Rebex.Exchange.RecurrencePatternBaseType RecurrencePattern;
        public Rebex.Exchange.RecurrenceRangeBaseType RecurrenceRange;
        public RecurrenceType() {
        }
    }
}
