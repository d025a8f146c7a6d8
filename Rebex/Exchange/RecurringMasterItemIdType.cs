/*
 * Item id made of OccurrenceId and ChangeKey strings; it has no Id field.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RecurringMasterItemIdType : Rebex.Exchange.BaseItemIdType {
        public string OccurrenceId;
        public string ChangeKey;
        public RecurringMasterItemIdType() {
        }
    }
}
