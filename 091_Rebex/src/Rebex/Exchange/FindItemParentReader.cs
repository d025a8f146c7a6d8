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
		public FindItemParentReader(string D) : base(D) {
		}

		public static FindItemParentReader GetReader(string D) {
			FindItemParentReader instance = XmlReaderCache.Find<FindItemParentReader>(D);
			if (instance == null) {
				instance = new FindItemParentReader(D);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader D, FindItemParent C) {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					string localName = D.LocalName;
					if (localName != null) {
						// The name-to-case table is built once, on first use, and then shared
						// through StringSwitchTables.VW by every instance.
						if (StringSwitchTables.VW == null) {
							StringSwitchTables.VW = new System.Collections.Generic.Dictionary<string, int>(7) {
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
						if (StringSwitchTables.VW.TryGetValue(localName, out value)) {
							switch (value) {
							case 0:
								this.groupsDeserializer = ArrayOfGroupedItemsReader.GetReader("Groups");
								// Groups and Items both write C.D, so if both appear, the later
								// element wins.
								C.D = this.groupsDeserializer.Read(D.ReadSubtree());
								this.SkipToEndElement(D, "Groups");
								break;
							case 1:
								this.itemsDeserializer = ArrayOfRealItemsReader.GetReader("Items");
								C.D = this.itemsDeserializer.Read(D.ReadSubtree());
								this.SkipToEndElement(D, "Items");
								break;
							case 2:
								// ReadContentAsInt throws on text that is not an integer. The
								// paired flag is set only after a successful read, so a zero value
								// can be told apart from a missing one.
								C.IndexedPagingOffset = D.ReadContentAsInt();
								C.IndexedPagingOffsetSpecified = true;
								break;
							case 3:
								C.NumeratorOffset = D.ReadContentAsInt();
								C.NumeratorOffsetSpecified = true;
								break;
							case 4:
								C.AbsoluteDenominator = D.ReadContentAsInt();
								C.AbsoluteDenominatorSpecified = true;
								break;
							case 5:
								// ReadContentAsBoolean accepts the XML forms true, false, 1 and 0.
								C.IncludesLastItemInRange = D.ReadContentAsBoolean();
								C.IncludesLastItemInRangeSpecified = true;
								break;
							case 6:
								C.TotalItemsInView = D.ReadContentAsInt();
								C.TotalItemsInViewSpecified = true;
								break;
							}
						}
					}
				}
				if (NeedsAdvance) {
					Advance(D);
				}
			} while (HasMoreNodes(D));
		}
	}

}
