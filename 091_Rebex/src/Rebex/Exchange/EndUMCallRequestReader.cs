using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills an EndUMCallRequest. Only PhoneCallId is read directly.
	/// </summary>
	internal class EndUMCallRequestReader : BE<BIY> {
		FQC fallbackReader;
		UYC phoneCallIdReader;
		
		public EndUMCallRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static EndUMCallRequestReader UE(string elementName) {
			EndUMCallRequestReader instance = ZE.R<EndUMCallRequestReader>(elementName);
			if (instance == null)
			{
				instance = new EndUMCallRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, BIY request)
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
						case "PhoneCallId":
							this.phoneCallIdReader = UYC.UE("PhoneCallId");
							// The phone call id subtree is parsed by its own reader, then the
							// outer reader skips to its closing tag so the next sibling is read.
							request.VJ = this.phoneCallIdReader.WE(reader.ReadSubtree());
							TE(reader, "PhoneCallId");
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
