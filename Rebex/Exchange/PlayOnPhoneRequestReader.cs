/*
 * Fills a PlayOnPhoneType. ItemId is parsed by a cached ItemIdReader over its subtree, and
 * DialString is copied from its text node. Any other element or attribute goes to a
 * BaseRequestReader obtained in the constructor, and instances are cached per element name.
 */
using System;
using System.Xml;

namespace Rebex.Exchange {
	internal class PlayOnPhoneRequestReader : XmlObjectReader<PlayOnPhoneType> {
		BaseRequestReader fallbackReader;
		ItemIdReader itemIdReader;
		
		public PlayOnPhoneRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static PlayOnPhoneRequestReader GetReader(string elementName) {
			PlayOnPhoneRequestReader instance = XmlReaderCache.Find<PlayOnPhoneRequestReader>(elementName);
			if (instance == null)
			{
				instance = new PlayOnPhoneRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, PlayOnPhoneType request)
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
						case "ItemId":
							this.itemIdReader = ItemIdReader.GetReader("ItemId");
							request.ItemId = this.itemIdReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ItemId");
							break;
						case "DialString":
						{
							// A self-closing DialString has no text node, so the property is left
							// as it was. Otherwise the text is stored as-is, with no check of its
							// format.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string dialString = reader.Value;
							request.DialString = dialString;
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
