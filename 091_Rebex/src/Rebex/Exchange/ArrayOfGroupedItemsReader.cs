namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ArrayOfGroupedItems.
	/// </summary>
	internal class ArrayOfGroupedItemsReader : XmlObjectReader<ArrayOfGroupedItems> {
		private GroupedItemsReader groupedItemsDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public ArrayOfGroupedItemsReader(string D) : base(D) {
		}

		public static ArrayOfGroupedItemsReader GetReader(string D) {
			ArrayOfGroupedItemsReader instance = XmlReaderCache.Find<ArrayOfGroupedItemsReader>(D);
			if (instance == null) {
				instance = new ArrayOfGroupedItemsReader(D);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader D, ArrayOfGroupedItems C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			// Existing entries in C.GroupedItems are kept, and new groups are appended after them. For
			// example, 2 existing groups plus 3 read here gives an array of 5.
			System.Collections.Generic.List<GroupedItems> list = ((C.GroupedItems != null) ? new System.Collections.Generic.List<GroupedItems>(C.GroupedItems) : new System.Collections.Generic.List<GroupedItems>());
			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					string localName = D.LocalName;
					string text = localName;
					if (localName != null && text == "GroupedItems") {
						groupedItemsDeserializer = GroupedItemsReader.GetReader("GroupedItems");
						list.Add(groupedItemsDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "GroupedItems");
					}
				}
				if (NeedsAdvance) {
					Advance(D);
				}
			} while (HasMoreNodes(D));
			// The array is rebuilt even when no GroupedItems appear, so a null C.GroupedItems becomes an
			// empty array.
			C.GroupedItems = list.ToArray();
		}
	}

}
