/*
 * Fills a TBY object from one XML element. Properties is walked through a subtree reader and the
 * text of each String child is collected. Identity is copied as text, and every other element or
 * attribute is delegated to a BaseRequestReader. GetReader returns one instance per element name,
 * created on the first XmlReaderCache miss.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	internal class GetConfigurationResponseMessageReader : XmlObjectReader<TBY> {
		BaseRequestReader fallbackReader;
		
		public GetConfigurationResponseMessageReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static GetConfigurationResponseMessageReader GetReader(string elementName) {
			GetConfigurationResponseMessageReader instance = XmlReaderCache.Find<GetConfigurationResponseMessageReader>(elementName);
			if (instance == null)
			{
				instance = new GetConfigurationResponseMessageReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, TBY request)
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
						case "Properties":
						{
							XmlReader subtree = reader.ReadSubtree();
							List<string> properties = new List<string>();
							while (HasSubtreeNodes(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "String":
											// Moves from the String start tag to its text node;
											// for example, <String>A</String><String>B</String>
											// yields the array {"A", "B"}.
											subtree.Read();
											string property = subtree.Value;
											properties.Add(property);
											break;
									}
								}
								
								Advance(subtree);
							}
							// Assigned even when no String child matched, giving an empty array.
							request.Properties = properties.ToArray();
							break;
						}
						case "Identity":
						{
							// A self-closing Identity leaves the property untouched rather than
							// setting an empty string.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string identity = reader.Value;
							request.Identity = identity;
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
