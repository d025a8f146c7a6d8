/*
 * Response carrying the MovedItemId of an item, null until assigned.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MarkAsJunkResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.ItemIdType MovedItemId;
        public MarkAsJunkResponseMessageType() {
        }
    }
}
