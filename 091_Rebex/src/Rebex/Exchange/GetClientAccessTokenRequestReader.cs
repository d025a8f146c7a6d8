using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetClientAccessTokenRequest with the list of token requests.
	/// </summary>
	internal class GetClientAccessTokenRequestReader : BE<WBY> {
		FQC fallbackReader;
		TokenRequestReader tokenRequestReader;
		
		public GetClientAccessTokenRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static GetClientAccessTokenRequestReader UE(string elementName) {
			GetClientAccessTokenRequestReader instance = ZE.R<GetClientAccessTokenRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetClientAccessTokenRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, WBY request)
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
						case "TokenRequests":
						{
							// Token requests are collected from a subtree reader bounded by
							// TokenRequests, in document order.
							XmlReader subtree = reader.ReadSubtree();
							List<WVY> tokenRequests = new List<WVY>();
							while (JE(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "TokenRequest":
											this.tokenRequestReader = TokenRequestReader.UE("TokenRequest");
											// Each TokenRequest child is parsed by the cached
											// TokenRequestReader from its own nested subtree.
											tokenRequests.Add(this.tokenRequestReader.WE(subtree.ReadSubtree()));
											TE(reader, "TokenRequest");
											break;
									}
								}
								
								AE(subtree);
							}
							// With no TokenRequest children this stores an empty array rather than
							// null.
							request.YR = tokenRequests.ToArray();
							break;
						}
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
