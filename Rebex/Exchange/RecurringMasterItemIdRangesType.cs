/*
 * Item id that adds an array of occurrence ranges to the inherited Id and ChangeKey.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RecurringMasterItemIdRangesType : Rebex.Exchange.ItemIdType {
        public Rebex.Exchange.OccurrencesRangeType[] Ranges;
        public RecurringMasterItemIdRangesType() {
        }
    }
}
