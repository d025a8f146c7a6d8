using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills an EndUMCallRequest. Only PhoneCallId is read directly.
	/// </summary>
	internal class EndUMCallRequestReader : Reader<EndUMCallRequest> {
		FaultMessageReader fallbackReader;
		PhoneCallIdReader phoneCallIdReader;
		
		public EndUMCallRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FaultMessageReader.GetInstance(null);
		}
		
		public static EndUMCallRequestReader GetInstance(string elementName) {
			EndUMCallRequestReader instance = ReaderCache.Get<EndUMCallRequestReader>(elementName);
			if (instance == null)
			{
				instance = new EndUMCallRequestReader(elementName);
				ReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, EndUMCallRequest request)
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
							this.phoneCallIdReader = PhoneCallIdReader.GetInstance("PhoneCallId");
							// The phone call id subtree is parsed by its own reader, then the
							// outer reader skips to its closing tag so the next sibling is read.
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
			} while (MoveNext(reader));
		}
	}
}
