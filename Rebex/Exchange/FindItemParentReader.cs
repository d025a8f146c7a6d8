namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Folder.
	/// </summary>
	internal class FindItemParentReader : XmlObjectReader<FindItemParent> {
		private ArrayOfGroupedItemsReader groupsDeserializer;
		private ArrayOfRealItemsReader itemsDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public FindItemParentReader(string elementName) : base(elementName) {
		}

		public static FindItemParentReader GetReader(string elementName) {
			FindItemParentReader instance = XmlReaderCache.Find<FindItemParentReader>(elementName);
			if (instance == null) {
				instance = new FindItemParentReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader reader, FindItemParent target) {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					string localName = reader.LocalName;
					if (localName != null) {
						// The name-to-case table is built once, on first use, and then shared
						// through StringSwitchTables.FindItemParentElements by every instance.
						if (StringSwitchTables.FindItemParentElements == null) {
							StringSwitchTables.FindItemParentElements = new System.Collections.Generic.Dictionary<string, int>(7) {
								{ "Groups", 0 },
								{ "Items", 1 },
								{ "IndexedPagingOffset", 2 },
								{ "NumeratorOffset", 3 },
								{ "AbsoluteDenominator", 4 },
								{ "IncludesLastItemInRange", 5 },
								{ "TotalItemsInView", 6 }
							};
						}
						int value;
						if (StringSwitchTables.FindItemParentElements.TryGetValue(localName, out value)) {
							switch (value) {
							case 0:
								this.groupsDeserializer = ArrayOfGroupedItemsReader.GetReader("Groups");
								// Groups and Items both write target.Item, so if both appear, the later
								// element wins.
								target.Item = this.groupsDeserializer.Read(reader.ReadSubtree());
								this.SkipToEndElement(reader, "Groups");
								break;
							case 1:
								this.itemsDeserializer = ArrayOfRealItemsReader.GetReader("Items");
								target.Item = this.itemsDeserializer.Read(reader.ReadSubtree());
								this.SkipToEndElement(reader, "Items");
								break;
							case 2:
								// ReadContentAsInt throws on text that is not an integer. The
								// paired flag is set only after a successful read, so a zero value
								// can be told apart from a missing one.
								target.IndexedPagingOffset = reader.ReadContentAsInt();
								target.IndexedPagingOffsetSpecified = true;
								break;
							case 3:
								target.NumeratorOffset = reader.ReadContentAsInt();
								target.NumeratorOffsetSpecified = true;
								break;
							case 4:
								target.AbsoluteDenominator = reader.ReadContentAsInt();
								target.AbsoluteDenominatorSpecified = true;
								break;
							case 5:
								// ReadContentAsBoolean accepts the XML forms true, false, 1 and 0.
								target.IncludesLastItemInRange = reader.ReadContentAsBoolean();
								target.IncludesLastItemInRangeSpecified = true;
								break;
							case 6:
								target.TotalItemsInView = reader.ReadContentAsInt();
								target.TotalItemsInViewSpecified = true;
								break;
							}
						}
					}
				}
				if (NeedsAdvance) {
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

}
