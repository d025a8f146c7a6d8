/*
 * Abstract transition base adding a TimeOffset string and an int Month; the date and day variants
 * extend it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal abstract class RecurringTimeTransitionType : Rebex.Exchange.TransitionType {
        public string TimeOffset;
        public int Month;
        protected RecurringTimeTransitionType() {
        }
    }
}
