/*
 * Range adding a NumberOfOccurrences count, 0 by default, to the inherited StartDate.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class NumberedRecurrenceRangeType : Rebex.Exchange.RecurrenceRangeBaseType {
        public int NumberOfOccurrences;
        public NumberedRecurrenceRangeType() {
        }
    }
}
