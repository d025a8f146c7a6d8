/*
 * Response message with only the inherited ResponseMessageType status fields and no payload.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class RemoveImContactFromGroupResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public RemoveImContactFromGroupResponseMessageType() {
        }
    }
}
