/*
 * Response wrapping a single ConversationResponseType, which holds the conversation id, sync state
 * and nodes.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class GetConversationItemsResponseMessageType : Rebex.Exchange.ResponseMessageType {
        public Rebex.Exchange.ConversationResponseType Conversation;
        public GetConversationItemsResponseMessageType() {
        }
    }
}
