/*
 * Abstract, memberless root of all recurrence and regenerating patterns.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class RecurrencePatternBaseType {
        protected RecurrencePatternBaseType() {
        }
    }
}
