/*
 * Fills a GetPhoneCallInformationType. A PhoneCallId element is parsed by a cached
 * PhoneCallIdReader over its own subtree reader, and any other element or attribute is delegated
 * to a BaseRequestReader obtained once per instance.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetUMCallInfoRequestReader : XmlObjectReader<GetPhoneCallInformationType> {
		BaseRequestReader fallbackReader;
		PhoneCallIdReader phoneCallIdReader;
		
		public GetUMCallInfoRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static GetUMCallInfoRequestReader GetReader(string elementName) {
			GetUMCallInfoRequestReader instance = XmlReaderCache.Find<GetUMCallInfoRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetUMCallInfoRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetPhoneCallInformationType request)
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
							// Read receives only the PhoneCallId subtree, so it cannot move past
							// this element. SkipToEndElement is then called with the same name on
							// the outer reader, before NeedsAdvance is checked.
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
