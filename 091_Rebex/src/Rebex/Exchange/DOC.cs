namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ArrayOfGroupedItems.
	/// </summary>
	internal class DOC : BE<EGY> {
		private COC groupedItemsDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public DOC(string D) : base(D) {
		}

		public static DOC UE(string D) {
			DOC dOC = ZE.R<DOC>(D);
			if (dOC == null) {
				dOC = new DOC(D);
				ZE.Q(dOC);
			}
			return dOC;
		}
		
		public override void WE(System.Xml.XmlReader D, EGY C)  {
			if (OE(D)) {
				AE(D);
			}

			// Existing entries in C.D are kept, and new groups are appended after them. For
			// example, 2 existing groups plus 3 read here gives an array of 5.
			System.Collections.Generic.List<SGY> list = ((C.D != null) ? new System.Collections.Generic.List<SGY>(C.D) : new System.Collections.Generic.List<SGY>());
			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					string localName = D.LocalName;
					string text = localName;
					if (localName != null && text == "GroupedItems") {
						groupedItemsDeserializer = COC.UE("GroupedItems");
						list.Add(groupedItemsDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "GroupedItems");
					}
				}
				if (YE) {
					AE(D);
				}
			} while (RE(D));
			// The array is rebuilt even when no GroupedItems appear, so a null C.D becomes an
			// empty array.
			C.D = list.ToArray();
		}
	}

}
