/*
 * Fills a GetMailTipsType from one XML element. SendingAs, and each Mailbox under Recipients, are
 * parsed into EwsEmailAddress values by a cached EmailAddressTypeReader. MailTipsRequested is
 * parsed from its text by MailTipTypesParser, and other nodes go to a BaseRequestReader. Both
 * address cases share the emailAddressReader field, which is fetched again under the element's own
 * name before each use.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetMailTipsRequestReader : XmlObjectReader<GetMailTipsType> {
		BaseRequestReader fallbackReader;
		EmailAddressTypeReader emailAddressReader;
		
		public GetMailTipsRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static GetMailTipsRequestReader GetReader(string elementName) {
			GetMailTipsRequestReader instance = XmlReaderCache.Find<GetMailTipsRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetMailTipsRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetMailTipsType request)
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
							this.emailAddressReader = EmailAddressTypeReader.GetReader("SendingAs");
							request.SendingAs = this.emailAddressReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "SendingAs");
							break;
						case "Recipients":
						{
							// Recipients keeps document order, and only Mailbox children are
							// parsed. An element without any Mailbox child assigns an empty array
							// rather than leaving Recipients unset.
							XmlReader subtree = reader.ReadSubtree();
							System.Collections.Generic.List<EwsEmailAddress> recipients = new System.Collections.Generic.List<EwsEmailAddress>();
							while (HasSubtreeNodes(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "Mailbox":
											this.emailAddressReader = EmailAddressTypeReader.GetReader("Mailbox");
											recipients.Add(this.emailAddressReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "Mailbox");
											break;
									}
								}
								
								Advance(subtree);
							}
							request.Recipients = recipients.ToArray();
							break;
						}
						case "MailTipsRequested":
							// An empty MailTipsRequested element skips parsing and leaves the
							// property as it was. Otherwise the text node's whole value is handed
							// to MailTipTypesParser.Parse.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string mailTipsRequested = reader.Value;
							request.MailTipsRequested = MailTipTypesParser.Parse(mailTipsRequested);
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
			} while (HasMoreNodes(reader));
		}
	}
}
