/*
 * Item id naming an occurrence by a RecurringMasterId string and an int InstanceIndex, 0 by
 * default, plus ChangeKey.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class OccurrenceItemIdType : Rebex.Exchange.BaseItemIdType {
        public string RecurringMasterId;
        public string ChangeKey;
        public int InstanceIndex;
        public OccurrenceItemIdType() {
        }
    }
}
