/*
 * Recurring transition fixed by a DayOfWeek string and an Occurrence number, besides the inherited
 * TimeOffset and Month.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RecurringDayTransitionType : Rebex.Exchange.RecurringTimeTransitionType {
        public string DayOfWeek;
        public int Occurrence;
        public RecurringDayTransitionType() {
        }
    }
}
