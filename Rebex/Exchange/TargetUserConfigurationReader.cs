/*
 * Fills a JBY object from one XML element. The text of ExternalDirectoryObjectId is copied into
 * it, and every other element or attribute is delegated to a BaseRequestReader fetched once in the
 * constructor. GetReader caches one instance per element name.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class TargetUserConfigurationReader : XmlObjectReader<JBY> {
		BaseRequestReader fallbackReader;
		
		public TargetUserConfigurationReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static TargetUserConfigurationReader GetReader(string elementName) {
			TargetUserConfigurationReader instance = XmlReaderCache.Find<TargetUserConfigurationReader>(elementName);
			if (instance == null)
			{
				instance = new TargetUserConfigurationReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, JBY request)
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
						case "ExternalDirectoryObjectId":
						{
							// A self-closing ExternalDirectoryObjectId leaves the property unset.
							// Otherwise Read steps onto the text node, and its Value is stored
							// unchanged.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string externalDirectoryObjectId = reader.Value;
							request.ExternalDirectoryObjectId = externalDirectoryObjectId;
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
