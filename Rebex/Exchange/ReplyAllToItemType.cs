/*
 * SmartResponseType with no members of its own.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ReplyAllToItemType : Rebex.Exchange.SmartResponseType {
        public ReplyAllToItemType() {
        }
    }
}
