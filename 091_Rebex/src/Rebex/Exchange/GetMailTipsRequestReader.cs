using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetMailTipsRequest with the sender, the recipients and the requested tip types.
	/// </summary>
	internal class GetMailTipsRequestReader : BE<MIY> {
		FQC fallbackReader;
		JZ emailAddressReader;
		
		public GetMailTipsRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static GetMailTipsRequestReader UE(string elementName) {
			GetMailTipsRequestReader instance = ZE.R<GetMailTipsRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetMailTipsRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, MIY request)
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
						case "SendingAs":
							this.emailAddressReader = JZ.UE("SendingAs");
							// The same cached email address reader serves both SendingAs and each
							// recipient Mailbox.
							request.PJ = this.emailAddressReader.WE(reader.ReadSubtree());
							TE(reader, "SendingAs");
							break;
						case "Recipients":
						{
							// Recipients are collected from a subtree reader bounded by the
							// Recipients element, in document order.
							XmlReader subtree = reader.ReadSubtree();
							System.Collections.Generic.List<BDY> recipients = new System.Collections.Generic.List<BDY>();
							while (JE(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "Mailbox":
											this.emailAddressReader = JZ.UE("Mailbox");
											// Each Mailbox is parsed from its own nested subtree.
											recipients.Add(this.emailAddressReader.WE(subtree.ReadSubtree()));
											TE(reader, "Mailbox");
											break;
									}
								}
								
								AE(subtree);
							}
							// Empty Recipients gives an empty array.
							request.AO = recipients.ToArray();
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
							request.IJ = JZC.D(mailTipsRequested);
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
