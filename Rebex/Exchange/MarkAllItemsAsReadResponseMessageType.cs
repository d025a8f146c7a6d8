/*
 * Response message with only the inherited ResponseMessageType status fields.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MarkAllItemsAsReadResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public MarkAllItemsAsReadResponseMessageType() {
        }
    }
}
