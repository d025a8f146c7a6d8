using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetUMCallInfoRequest. It has the same shape as the end-call reader: one PhoneCallId
	/// child.
	/// </summary>
	internal class GetUMCallInfoRequestReader : BE<FIY> {
		FQC fallbackReader;
		UYC phoneCallIdReader;
		
		public GetUMCallInfoRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static GetUMCallInfoRequestReader UE(string elementName) {
			GetUMCallInfoRequestReader instance = ZE.R<GetUMCallInfoRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetUMCallInfoRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, FIY request)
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
							// The subtree is parsed separately, and SkipToEndElement keeps the
							// outer reader aligned on the following sibling.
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
