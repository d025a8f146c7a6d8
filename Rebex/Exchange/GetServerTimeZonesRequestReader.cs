/*
 * Fills a GetServerTimeZonesType. Each Id child of Ids contributes its text to the Ids array.
 * ReturnFullTimeZoneData is parsed as a boolean and marked as specified, and other nodes are
 * delegated to a BaseRequestReader. GetReader shares one instance per element name through
 * XmlReaderCache.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetServerTimeZonesRequestReader : XmlObjectReader<GetServerTimeZonesType> {
		BaseRequestReader fallbackReader;
		
		public GetServerTimeZonesRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static GetServerTimeZonesRequestReader GetReader(string elementName) {
			GetServerTimeZonesRequestReader instance = XmlReaderCache.Find<GetServerTimeZonesRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetServerTimeZonesRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, GetServerTimeZonesType request)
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
						case "Ids":
						{
							XmlReader subtree = reader.ReadSubtree();
							List<string> ids = new List<string>();
							while (HasSubtreeNodes(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "Id":
											// Steps from the Id start tag to its text. Ids stay in
											// document order, and an Ids element with no Id
											// children yields an empty array.
											subtree.Read();
											string id = subtree.Value;
											ids.Add(id);
											break;
									}
								}
								
								Advance(subtree);
							}
							request.Ids = ids.ToArray();
							break;
						}
						case "ReturnFullTimeZoneData":
							// ReadContentAsBoolean accepts the XML Schema forms "true", "false",
							// "1" and "0". The Specified flag is set only in this case, so it is
							// never set when the element is absent.
							request.ReturnFullTimeZoneData = reader.ReadContentAsBoolean();
							request.ReturnFullTimeZoneDataSpecified = true;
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
