using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetMailTipsRequest with the sender, the recipients and the requested tip types.
	/// </summary>
	internal class GetMailTipsRequestReader : Reader<GetMailTipsRequest> {
		FaultMessageReader fallbackReader;
		EmailAddressReader emailAddressReader;
		
		public GetMailTipsRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FaultMessageReader.GetInstance(null);
		}
		
		public static GetMailTipsRequestReader GetInstance(string elementName) {
			GetMailTipsRequestReader instance = ReaderCache.Get<GetMailTipsRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetMailTipsRequestReader(elementName);
				ReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetMailTipsRequest request)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "SendingAs":
							this.emailAddressReader = EmailAddressReader.GetInstance("SendingAs");
							// The same cached email address reader serves both SendingAs and each
							// recipient Mailbox.
							request.SendingAs = this.emailAddressReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "SendingAs");
							break;
						case "Recipients":
						{
							// Recipients are collected from a subtree reader bounded by the
							// Recipients element, in document order.
							XmlReader subtree = reader.ReadSubtree();
							System.Collections.Generic.List<EmailAddress> recipients = new System.Collections.Generic.List<EmailAddress>();
							while (ReadNextNode(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "Mailbox":
											this.emailAddressReader = EmailAddressReader.GetInstance("Mailbox");
											// Each Mailbox is parsed from its own nested subtree.
											recipients.Add(this.emailAddressReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "Mailbox");
											break;
									}
								}
								
								Advance(subtree);
							}
							// Empty Recipients gives an empty array.
							request.Recipients = recipients.ToArray();
							break;
						}
						case "MailTipsRequested":
							// An empty MailTipsRequested leaves the default. Otherwise its text is
							// converted by MailTipTypesConverter.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string mailTipsRequested = reader.Value;
							request.MailTipsRequested = MailTipTypesConverter.Parse(mailTipsRequested);
							break;
						default:
							this.fallbackReader.Read(reader, request);
							break;
					}
				}
				
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (MoveNext(reader));
		}
	}
}
