/*
 * Response carrying one ClientIntentType, null until assigned.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetClientIntentResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.ClientIntentType ClientIntent;
        public GetClientIntentResponseMessageType() {
        }
    }
}
