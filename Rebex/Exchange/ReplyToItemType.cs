/*
 * SmartResponseType with no members of its own.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ReplyToItemType : Rebex.Exchange.SmartResponseType {
        public ReplyToItemType() {
        }
    }
}
