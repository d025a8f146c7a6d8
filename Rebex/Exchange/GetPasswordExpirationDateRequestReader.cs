/*
 * Fills a GetPasswordExpirationDateType. The text of a MailboxSmtpAddress element is copied into
 * the request, and any other element or attribute is passed to a BaseRequestReader obtained in the
 * constructor. Instances are cached per element name in XmlReaderCache.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetPasswordExpirationDateRequestReader : XmlObjectReader<GetPasswordExpirationDateType> {
		BaseRequestReader fallbackReader;
		
		public GetPasswordExpirationDateRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static GetPasswordExpirationDateRequestReader GetReader(string elementName) {
			GetPasswordExpirationDateRequestReader instance = XmlReaderCache.Find<GetPasswordExpirationDateRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetPasswordExpirationDateRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetPasswordExpirationDateType request)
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
						case "MailboxSmtpAddress":
							// Only a non-empty element is read, so a self-closing
							// MailboxSmtpAddress leaves the property unchanged. Otherwise Read
							// moves to the text child, whose Value is stored without any parsing.
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								string mailboxSmtpAddress = reader.Value;
								request.MailboxSmtpAddress = mailboxSmtpAddress;
							}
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
