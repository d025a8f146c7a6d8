/*
 * Wraps one ResponseMessageType, which may be any of its derived response types.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ResponseMessageContainerType {
        public Rebex.Exchange.ResponseMessageType ResponseMessage;
        public ResponseMessageContainerType() {
        }
    }
}
