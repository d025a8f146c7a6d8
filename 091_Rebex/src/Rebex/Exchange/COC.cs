namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for GroupedItems.
	/// </summary>
	internal class COC : BE<SGY> {
		private WOC itemsDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public COC(string D) : base(D) {
		}

		public static COC UE(string D) {
			COC cOC = ZE.R<COC>(D);
			if (cOC == null) {
				cOC = new COC(D);
				ZE.Q(cOC);
			}
			return cOC;
		}
		
		public override void WE(System.Xml.XmlReader D, SGY C)  {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "GroupIndex":
						if (!D.IsEmptyElement) {
							D.Read();
							string value = D.Value;
							// GroupIndex stays a string and is not parsed as a number.
							C.D = value;
						}
						break;
					case "Items":
						itemsDeserializer = WOC.UE("Items");
						// The items are read through the same WOC deserializer that plain folder
						// items use.
						C.C = itemsDeserializer.WE(D.ReadSubtree());
						this.TE(D, "Items");
						break;
					}
				}
				if (YE) {
					AE(D);
				}
			} while (RE(D));
		}
	}

}
