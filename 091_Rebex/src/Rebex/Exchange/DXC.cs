using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a message: the generic item fields first, then sender, recipients and the other
	/// message fields in schema order.
	/// </summary>
	internal class DXC: XmlObjectWriter<TWY>
	{
		
		private ItemXmlWriter baseSerializer;
		
		private SingleRecipientXmlWriter singleRecipientSerializer;
		
		private EmailAddressXmlWriter mailboxSerializer;
		
		private ApprovalRequestDataXmlWriter approvalRequestDataSerializer;
		
		private VotingInformationXmlWriter votingInformationSerializer;
		
		private ReminderMessageDataXmlWriter reminderMessageDataSerializer;
		public DXC(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
			// A null element name makes the item fields go directly inside the Message element,
			// not in a nested Item.
			baseSerializer = ItemXmlWriter.GetWriter (null, xmlNamespace);
		}

		public static DXC YE (string elementName, string xmlNamespace)
		{
			DXC result = XmlWriterCache.Find<DXC>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new DXC(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, TWY value)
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
			if (value.NY != null)
			{
				singleRecipientSerializer = SingleRecipientXmlWriter.GetObjectXmlWriter("Sender", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				singleRecipientSerializer.Write(writer, value.NY);
			}
			
			// To, Cc, Bcc and ReplyTo lists each get a wrapper with one Mailbox per entry. A null
			// list writes nothing, and an empty one writes an empty wrapper.
			if (value.EY != null)
			{
				writer.WriteStartElement ("t", "ToRecipients", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (BDY mailbox in value.EY )
				{
					mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					
					mailboxSerializer.Write(writer, mailbox);
				}
				
				
				writer.WriteEndElement ();
			}
			
			if (value.SY != null)
			{
				writer.WriteStartElement ("t", "CcRecipients", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (BDY mailbox in value.SY )
				{
					mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					
					mailboxSerializer.Write(writer, mailbox);
				}
				
				
				writer.WriteEndElement ();
			}
			
			if (value.VY != null)
			{
				writer.WriteStartElement ("t", "BccRecipients", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (BDY mailbox in value.VY)
				{
					mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					
					mailboxSerializer.Write(writer, mailbox);
				}
				
				
				writer.WriteEndElement ();
			}
			
			// The receipt and read flags are written only when their paired flag says they were
			// set.
			if (value.HY)
				ValueWriter.Write(writer, value.ZY, "IsReadReceiptRequested", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.IY)
				ValueWriter.Write(writer, value.PY, "IsDeliveryReceiptRequested", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			
            ValueWriter.Write(writer, value.BY, "ConversationIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
            ValueWriter.Write(writer, value.FY, "ConversationTopic", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			
			if (value.XY != null)
			{
				singleRecipientSerializer = SingleRecipientXmlWriter.GetObjectXmlWriter("From", "http://schemas.microsoft.com/exchange/services/2006/types");
				
				singleRecipientSerializer.Write(writer, value.XY);
			}
			
			
            ValueWriter.Write(writer, value.MY, "InternetMessageId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.CO)
				ValueWriter.Write(writer, value.DO, "IsRead", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			if (value.YO)
				ValueWriter.Write(writer, value.WO, "IsResponseRequested", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			
			
            ValueWriter.Write(writer, value.OO, "References", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.AO != null)
			{
				writer.WriteStartElement ("t", "ReplyTo", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				foreach (BDY mailbox in value.AO )
				{
					mailboxSerializer = EmailAddressXmlWriter.GetWriter("Mailbox", 
							"http://schemas.microsoft.com/exchange/services/2006/types");
					mailboxSerializer.Write(writer, mailbox);
				}
				
				
				writer.WriteEndElement ();
			}

			
			if (value.TO != null)
			{
				singleRecipientSerializer = SingleRecipientXmlWriter.GetObjectXmlWriter("ReceivedBy", 
                        "http://schemas.microsoft.com/exchange/services/2006/types");
				
				singleRecipientSerializer.Write(writer, value.TO);
			}
			
			if (value.JO != null)
			{
				singleRecipientSerializer = SingleRecipientXmlWriter.GetObjectXmlWriter("ReceivedRepresenting", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
                
				singleRecipientSerializer.Write(writer, value.JO);
			}
			
			// The optional complex parts come last, each written only when it is non-null.
			if (value.RO != null)
			{
				approvalRequestDataSerializer = ApprovalRequestDataXmlWriter.GetObjectXmlWriter("ApprovalRequestData", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				approvalRequestDataSerializer.Write(writer, value.RO);
			}
			
			if (value.QO != null)
			{
				votingInformationSerializer = VotingInformationXmlWriter.GetObjectXmlWriter("VotingInformation", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				votingInformationSerializer.Write(writer, value.QO);
			}
			
			if (value.KO != null)
			{
				reminderMessageDataSerializer = ReminderMessageDataXmlWriter.GetObjectXmlWriter("ReminderMessageData", 
						"http://schemas.microsoft.com/exchange/services/2006/types");
				
				reminderMessageDataSerializer.Write(writer, value.KO);
			}
			
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}
		}
	}
}
