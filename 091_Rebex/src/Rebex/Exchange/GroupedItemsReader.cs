namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for GroupedItems.
	/// </summary>
	internal class GroupedItemsReader : XmlObjectReader<GroupedItems> {
		private ArrayOfRealItemsReader itemsDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public GroupedItemsReader(string D) : base(D) {
		}

		public static GroupedItemsReader GetReader(string D) {
			GroupedItemsReader instance = XmlReaderCache.Find<GroupedItemsReader>(D);
			if (instance == null) {
				instance = new GroupedItemsReader(D);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(System.Xml.XmlReader D, GroupedItems C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "GroupIndex":
						if (!D.IsEmptyElement) {
							D.Read();
							string value = D.Value;
							// GroupIndex stays a string and is not parsed as a number.
							C.GroupIndex = value;
						}
						break;
					case "Items":
						itemsDeserializer = ArrayOfRealItemsReader.GetReader("Items");
						// The items are read through the same ArrayOfRealItemsReader deserializer that plain folder
						// items use.
						C.Items = itemsDeserializer.Read(D.ReadSubtree());
						this.SkipToEndElement(D, "Items");
						break;
					}
				}
				if (NeedsAdvance) {
					Advance(D);
				}
			} while (HasMoreNodes(D));
		}
	}

}
