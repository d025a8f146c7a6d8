/*
 * One conversation node: its message id, its parent's id and a wrapper of items of any ItemType
 * subclass.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ConversationNodeType {
        public string InternetMessageId;
        public string ParentInternetMessageId;
        public Rebex.Exchange.NonEmptyArrayOfAllItemsType Items;
        public ConversationNodeType() {
        }
    }
}
