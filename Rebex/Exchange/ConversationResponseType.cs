/*
 * Conversation with an id, opaque SyncState bytes and an array of nodes, each linked to its parent
 * only by id strings.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ConversationResponseType {
        public Rebex.Exchange.ItemIdType ConversationId;
        public byte[] SyncState;
        public Rebex.Exchange.ConversationNodeType[] ConversationNodes;
        public ConversationResponseType() {
        }
    }
}
