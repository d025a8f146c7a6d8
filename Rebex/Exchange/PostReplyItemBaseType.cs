/*
 * Response object with no members of its own; PostReplyItemType extends it.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PostReplyItemBaseType : Rebex.Exchange.ResponseObjectType {
        public PostReplyItemBaseType() {
        }
    }
}
