/*
 * SmartResponseType with no members of its own.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ForwardItemType : Rebex.Exchange.SmartResponseType {
        public ForwardItemType() {
        }
    }
}
