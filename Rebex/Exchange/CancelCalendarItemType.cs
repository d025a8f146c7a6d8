/*
 * SmartResponseType with no members of its own; its type alone marks the response kind.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class CancelCalendarItemType : Rebex.Exchange.SmartResponseType {
        public CancelCalendarItemType() {
        }
    }
}
