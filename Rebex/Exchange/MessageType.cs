/*
 * Email message extending ItemType with sender, recipient lists, receipt requests, conversation
 * data and optional approval, voting and reminder data. It is the base of MeetingMessageType and
 * of ResponseObjectCoreType, so response objects carry full message fields.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class MessageType : Rebex.Exchange.ItemType {
        /// <summary>
        /// Sender and From are separate SingleRecipientType fields; nothing here keeps them equal.
        /// </summary>
        public Rebex.Exchange.SingleRecipientType Sender;
        /// <summary>
        /// Recipient arrays hold EmailAddressType values; null and empty arrays are distinct.
        /// </summary>
        public Rebex.Exchange.EmailAddressType[] ToRecipients;
        public Rebex.Exchange.EmailAddressType[] CcRecipients;
        public Rebex.Exchange.EmailAddressType[] BccRecipients;
        public bool IsReadReceiptRequested;
        public bool IsReadReceiptRequestedSpecified;
        public bool IsDeliveryReceiptRequested;
        public bool IsDeliveryReceiptRequestedSpecified;
        /// <summary>
        /// ConversationIndex is raw bytes and ConversationTopic text; neither is derived from the
        /// other here.
        /// </summary>
        public byte[] ConversationIndex;
        public string ConversationTopic;
        public Rebex.Exchange.SingleRecipientType From;
        public string InternetMessageId;
        public bool IsRead;
        public bool IsReadSpecified;
        public bool IsResponseRequested;
        public bool IsResponseRequestedSpecified;
        public string References;
        public Rebex.Exchange.EmailAddressType[] ReplyTo;
        public Rebex.Exchange.SingleRecipientType ReceivedBy;
        public Rebex.Exchange.SingleRecipientType ReceivedRepresenting;
        public Rebex.Exchange.ApprovalRequestDataType ApprovalRequestData;
        public Rebex.Exchange.VotingInformationType VotingInformation;
        public Rebex.Exchange.ReminderMessageDataType ReminderMessageData;
        public MessageType() {
        }
    }
}
