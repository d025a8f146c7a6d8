/*
 * Range with only the inherited StartDate and no end value.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class NoEndRecurrenceRangeType : Rebex.Exchange.RecurrenceRangeBaseType {
        public NoEndRecurrenceRangeType() {
        }
    }
}
