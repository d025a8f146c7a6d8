using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetPasswordExpirationDateRequest with the mailbox SMTP address.
	/// </summary>
	internal class GetPasswordExpirationDateRequestReader : BE<DBY> {
		FQC fallbackReader;
		
		public GetPasswordExpirationDateRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static GetPasswordExpirationDateRequestReader UE(string elementName) {
			GetPasswordExpirationDateRequestReader instance = ZE.R<GetPasswordExpirationDateRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetPasswordExpirationDateRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, DBY request)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "MailboxSmtpAddress":
							// Only a non-empty element has a text node to read. An empty element
							// leaves the address unset.
							if (!reader.IsEmptyElement)
							{
								// Moves from the start tag onto the text so that Value holds the
								// address.
								reader.Read();
								string mailboxSmtpAddress = reader.Value;
								request.VO = mailboxSmtpAddress;
							}
							break;
						default:
							this.fallbackReader.WE(reader, request);
							break;
					}
				}
				
				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}
}
