/*
 * Same two abstract fields as RecurrenceType, yet a separate class, so neither converts to the
 * other.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class TaskRecurrenceType {
        public Rebex.Exchange.RecurrencePatternBaseType RecurrencePattern;
        public Rebex.Exchange.RecurrenceRangeBaseType RecurrenceRange;
        public TaskRecurrenceType() {
        }
    }
}
