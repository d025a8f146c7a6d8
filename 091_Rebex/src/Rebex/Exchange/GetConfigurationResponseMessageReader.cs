using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a GetConfigurationResponseMessage with the property names and the identity. The
	/// parameter is named request, but it holds this message.
	/// </summary>
	internal class GetConfigurationResponseMessageReader : BE<TBY> {
		FQC fallbackReader;
		
		public GetConfigurationResponseMessageReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static GetConfigurationResponseMessageReader UE(string elementName) {
			GetConfigurationResponseMessageReader instance = ZE.R<GetConfigurationResponseMessageReader>(elementName);
			if (instance == null)
			{
				instance = new GetConfigurationResponseMessageReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, TBY request)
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
						case "Properties":
						{
							// Property names are String children, read from a subtree limited to
							// Properties.
							XmlReader subtree = reader.ReadSubtree();
							List<string> properties = new List<string>();
							while (JE(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "String":
											// Moves onto the text node so that Value holds the
											// name.
											subtree.Read();
											string property = subtree.Value;
											properties.Add(property);
											break;
									}
								}
								
								AE(subtree);
							}
							// With no String children this stores an empty array.
							request.YA = properties.ToArray();
							break;
						}
						case "Identity":
						{
							// An empty Identity leaves the property unset.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string identity = reader.Value;
							request.RR = identity;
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
