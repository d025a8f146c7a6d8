/*
 * Post item extending ItemType with sender, From, conversation data and read state; IsRead and
 * PostedTime are the only value fields, each with a Specified flag.
 */
using System;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PostItemType : Rebex.Exchange.ItemType {
        public byte[] ConversationIndex;
        public string ConversationTopic;
        public Rebex.Exchange.SingleRecipientType From;
        public string InternetMessageId;
        public bool IsRead;
        public bool IsReadSpecified;
        public System.DateTime PostedTime;
        public bool PostedTimeSpecified;
        public string References;
        public Rebex.Exchange.SingleRecipientType Sender;
        public PostItemType() {
        }
    }
}
