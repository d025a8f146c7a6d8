/*
 * Fills a GetClientAccessTokenType. The TokenRequests element is read through a subtree reader,
 * and each TokenRequest child is turned into a TokenRequestType by a cached TokenRequestReader;
 * the results become the request's TokenRequests array. Every other element or attribute is passed
 * to a BaseRequestReader fetched once per instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetClientAccessTokenRequestReader : XmlObjectReader<GetClientAccessTokenType> {
		BaseRequestReader fallbackReader;
		TokenRequestReader tokenRequestReader;
		
		/// <summary>
		/// Every instance asks BaseRequestReader for the reader registered under a null name,
		/// whatever elementName it was built for.
		/// </summary>
		public GetClientAccessTokenRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static GetClientAccessTokenRequestReader GetReader(string elementName) {
			GetClientAccessTokenRequestReader instance = XmlReaderCache.Find<GetClientAccessTokenRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetClientAccessTokenRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetClientAccessTokenType request)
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
						case "TokenRequests":
						{
							XmlReader subtree = reader.ReadSubtree();
							List<TokenRequestType> tokenRequests = new List<TokenRequestType>();
							while (HasSubtreeNodes(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "TokenRequest":
											// Fetched from the cache for each TokenRequest, so the
											// field only holds the last reader used. Two
											// TokenRequest children yield a two-element array in
											// document order.
											this.tokenRequestReader = TokenRequestReader.GetReader("TokenRequest");
											tokenRequests.Add(this.tokenRequestReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "TokenRequest");
											break;
									}
								}
								
								Advance(subtree);
							}
							request.TokenRequests = tokenRequests.ToArray();
							break;
						}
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
