using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a message: the generic item fields first, then sender, recipients and the other
	/// message fields in schema order.
	/// </summary>
	internal class MessageXmlWriter: XmlObjectWriter<Message>
	{
		
		private ItemXmlWriter baseSerializer;
		
		private SingleRecipientXmlWriter singleRecipientSerializer;
		
		private EmailAddressXmlWriter mailboxSerializer;
		
		private ApprovalRequestDataXmlWriter approvalRequestDataSerializer;
		
		private VotingInformationXmlWriter votingInformationSerializer;
		
		private ReminderMessageDataXmlWriter reminderMessageDataSerializer;
		public MessageXmlWriter(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
			// A null element name makes the item fields go directly inside the Message element,
			// not in a nested Item.
			baseSerializer = ItemXmlWriter.GetWriter (null, xmlNamespace);
		}

		public static MessageXmlWriter GetWriter (string elementName, string xmlNamespace)
		{
			MessageXmlWriter result = XmlWriterCache.Find<MessageXmlWriter>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new MessageXmlWriter(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, Message value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			
			// The inherited item fields must come first, since the schema puts them before the
			// message fields.
			baseSerializer.Write(writer, value);

			
			// Sender, From, ReceivedBy and ReceivedRepresenting all use the single-recipient
			// serializer under different element names.
			if (value.Sender != null)
			{
				singleRecipientSerializer = SingleRecipientXmlWriter.GetObjectXmlWriter("Sender", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				singleRecipientSerializer.Write(writer, value.Sender);
			}
			
			// To, Cc, Bcc and ReplyTo lists each get a wrapper with one Mailbox per entry. A null
			// list writes nothing, and an empty one writes an empty wrapper.
			if (value.ToRecipients != null)
			{
				writer.WriteStartElement ("t", "ToRecipients", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (EwsEmailAddress mailbox in value.ToRecipients )
				{
					mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					
					mailboxSerializer.Write(writer, mailbox);
				}
				
				
				writer.WriteEndElement ();
			}
			
			if (value.CcRecipients != null)
			{
				writer.WriteStartElement ("t", "CcRecipients", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (EwsEmailAddress mailbox in value.CcRecipients )
				{
					mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					
					mailboxSerializer.Write(writer, mailbox);
				}
				
				
				writer.WriteEndElement ();
			}
			
			if (value.BccRecipients != null)
			{
				writer.WriteStartElement ("t", "BccRecipients", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (EwsEmailAddress mailbox in value.BccRecipients)
				{
					mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					
					mailboxSerializer.Write(writer, mailbox);
				}
				
				
				writer.WriteEndElement ();
			}
			
			// The receipt and read flags are written only when their paired flag says they were
			// set.
			if (value.IsReadReceiptRequestedSpecified)
				ValueWriter.Write(writer, value.IsReadReceiptRequested, "IsReadReceiptRequested", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.IsDeliveryReceiptRequestedSpecified)
				ValueWriter.Write(writer, value.IsDeliveryReceiptRequested, "IsDeliveryReceiptRequested", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			
            ValueWriter.Write(writer, value.ConversationIndex, "ConversationIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
            ValueWriter.Write(writer, value.ConversationTopic, "ConversationTopic", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			if (value.From != null)
			{
				singleRecipientSerializer = SingleRecipientXmlWriter.GetObjectXmlWriter("From", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				singleRecipientSerializer.Write(writer, value.From);
			}
			
			
            ValueWriter.Write(writer, value.InternetMessageId, "InternetMessageId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.IsReadSpecified)
				ValueWriter.Write(writer, value.IsRead, "IsRead", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.IsResponseRequestedSpecified)
				ValueWriter.Write(writer, value.IsResponseRequested, "IsResponseRequested", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			
            ValueWriter.Write(writer, value.References, "References", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.ReplyTo != null)
			{
				writer.WriteStartElement ("t", "ReplyTo", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (EwsEmailAddress mailbox in value.ReplyTo )
				{
					mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					mailboxSerializer.Write(writer, mailbox);
				}
				
				
				writer.WriteEndElement ();
			}

			
			if (value.ReceivedBy != null)
			{
				singleRecipientSerializer = SingleRecipientXmlWriter.GetObjectXmlWriter("ReceivedBy", 
                        "http://schemas.microsoft.com/exchange/services/2006/types");
				
				singleRecipientSerializer.Write(writer, value.ReceivedBy);
			}
			
			if (value.ReceivedRepresenting != null)
			{
				singleRecipientSerializer = SingleRecipientXmlWriter.GetObjectXmlWriter("ReceivedRepresenting", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
                
				singleRecipientSerializer.Write(writer, value.ReceivedRepresenting);
			}
			
			// The optional complex parts come last, each written only when it is non-null.
			if (value.ApprovalRequestData != null)
			{
				approvalRequestDataSerializer = ApprovalRequestDataXmlWriter.GetObjectXmlWriter("ApprovalRequestData", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				approvalRequestDataSerializer.Write(writer, value.ApprovalRequestData);
			}
			
			if (value.VotingInformation != null)
			{
				votingInformationSerializer = VotingInformationXmlWriter.GetObjectXmlWriter("VotingInformation", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				votingInformationSerializer.Write(writer, value.VotingInformation);
			}
			
			if (value.ReminderMessageData != null)
			{
				reminderMessageDataSerializer = ReminderMessageDataXmlWriter.GetObjectXmlWriter("ReminderMessageData", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				reminderMessageDataSerializer.Write(writer, value.ReminderMessageData);
			}
			
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}
		}
	}
}
