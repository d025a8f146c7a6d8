using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetServerTimeZonesRequest with the requested time zone ids and the full-data flag.
	/// </summary>
	internal class GetServerTimeZonesRequestReader : BE<SIY> {
		FQC fallbackReader;
		
		public GetServerTimeZonesRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static GetServerTimeZonesRequestReader UE(string elementName) {
			GetServerTimeZonesRequestReader instance = ZE.R<GetServerTimeZonesRequestReader>(elementName);
			if (instance == null)
			{
				instance = new GetServerTimeZonesRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, SIY request)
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
						case "Ids":
						{
							// The ids are gathered from a subtree reader, so scanning stops at the
							// end of Ids.
							XmlReader subtree = reader.ReadSubtree();
							List<string> ids = new List<string>();
							while (JE(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "Id":
											// Moves onto the text node so that Value holds the id.
											subtree.Read();
											string id = subtree.Value;
											ids.Add(id);
											break;
									}
								}
								
								AE(subtree);
							}
							// With no Id children this stores an empty array.
							request.KJ = ids.ToArray();
							break;
						}
						case "ReturnFullTimeZoneData":
							request.UJ = reader.ReadContentAsBoolean();
							// The Specified flag marks the value as present; without it, false
							// could not be told apart from an omitted element.
							request.GJ = true;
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
