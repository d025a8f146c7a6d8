/*
 * Post reply adding a NewBodyContent body to the inherited response object fields.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PostReplyItemType : Rebex.Exchange.PostReplyItemBaseType {
        public Rebex.Exchange.BodyType NewBodyContent;
        public PostReplyItemType() {
        }
    }
}
