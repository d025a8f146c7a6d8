/*
 * Recurring transition adding a Day number to the inherited TimeOffset and Month.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RecurringDateTransitionType : Rebex.Exchange.RecurringTimeTransitionType {
        public int Day;
        public RecurringDateTransitionType() {
        }
    }
}
