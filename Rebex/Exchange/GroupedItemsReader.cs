namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for GroupedItems.
	/// </summary>
	internal class GroupedItemsReader : XmlObjectReader<GroupedItems> {
		private ArrayOfRealItemsReader itemsDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public GroupedItemsReader(string elementName) : base(elementName) {
		}

		public static GroupedItemsReader GetReader(string elementName) {
			GroupedItemsReader instance = XmlReaderCache.Find<GroupedItemsReader>(elementName);
			if (instance == null) {
				instance = new GroupedItemsReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader reader, GroupedItems target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "GroupIndex":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							// GroupIndex stays a string and is not parsed as a number.
							target.GroupIndex = value;
						}
						break;
					case "Items":
						itemsDeserializer = ArrayOfRealItemsReader.GetReader("Items");
						// The items are read through the same ArrayOfRealItemsReader deserializer that plain folder
						// items use.
						target.Items = itemsDeserializer.Read(reader.ReadSubtree());
						this.SkipToEndElement(reader, "Items");
						break;
					}
				}
				if (NeedsAdvance) {
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

}
