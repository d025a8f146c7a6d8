/*
 * Fills a DisconnectPhoneCallType. A PhoneCallId element is parsed by a cached PhoneCallIdReader
 * through a subtree reader, and every other element or attribute is delegated to a
 * BaseRequestReader obtained in the constructor.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class EndUMCallRequestReader : XmlObjectReader<DisconnectPhoneCallType> {
		BaseRequestReader fallbackReader;
		PhoneCallIdReader phoneCallIdReader;
		
		public EndUMCallRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static EndUMCallRequestReader GetReader(string elementName) {
			EndUMCallRequestReader instance = XmlReaderCache.Find<EndUMCallRequestReader>(elementName);
			if (instance == null)
			{
				instance = new EndUMCallRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, DisconnectPhoneCallType request)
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
						case "PhoneCallId":
							// The child reader works on its own ReadSubtree view, which leaves the
							// outer reader on the PhoneCallId start tag. SkipToEndElement is then
							// called with that name before the loop checks NeedsAdvance.
							this.phoneCallIdReader = PhoneCallIdReader.GetReader("PhoneCallId");
							request.PhoneCallId = this.phoneCallIdReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "PhoneCallId");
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
