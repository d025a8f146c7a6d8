/*
 * Recurrence range with an EndDate, added to the StartDate inherited from RecurrenceRangeBaseType.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class EndDateRecurrenceRangeType : Rebex.Exchange.RecurrenceRangeBaseType {
        public System.DateTime EndDate;
        public EndDateRecurrenceRangeType() {
        }
    }
}
