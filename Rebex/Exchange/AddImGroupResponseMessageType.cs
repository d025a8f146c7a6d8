/*
 * Response message carrying an ImGroupType alongside the status fields inherited from
 * ResponseMessageType.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AddImGroupResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.ImGroupType ImGroup;
        public AddImGroupResponseMessageType() {
        }
    }
}
