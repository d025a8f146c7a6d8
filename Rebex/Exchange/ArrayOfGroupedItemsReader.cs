namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ArrayOfGroupedItems.
	/// </summary>
	internal class ArrayOfGroupedItemsReader : XmlObjectReader<ArrayOfGroupedItems> {
		private GroupedItemsReader groupedItemsDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public ArrayOfGroupedItemsReader(string elementName) : base(elementName) {
		}

		public static ArrayOfGroupedItemsReader GetReader(string elementName) {
			ArrayOfGroupedItemsReader instance = XmlReaderCache.Find<ArrayOfGroupedItemsReader>(elementName);
			if (instance == null) {
				instance = new ArrayOfGroupedItemsReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader reader, ArrayOfGroupedItems target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			// Existing entries in target.GroupedItems are kept, and new groups are appended after them. For
			// example, 2 existing groups plus 3 read here gives an array of 5.
			System.Collections.Generic.List<GroupedItems> list = ((target.GroupedItems != null) ? new System.Collections.Generic.List<GroupedItems>(target.GroupedItems) : new System.Collections.Generic.List<GroupedItems>());
			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					string localName = reader.LocalName;
					string text = localName;
					if (localName != null && text == "GroupedItems") {
						groupedItemsDeserializer = GroupedItemsReader.GetReader("GroupedItems");
						list.Add(groupedItemsDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "GroupedItems");
					}
				}
				if (NeedsAdvance) {
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
			// The array is rebuilt even when no GroupedItems appear, so a null target.GroupedItems becomes an
			// empty array.
			target.GroupedItems = list.ToArray();
		}
	}

}
