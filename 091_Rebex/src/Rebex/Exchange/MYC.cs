namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Folder.
	/// </summary>
	internal class MYC : BE<NGY> {
		private DOC groupsDeserializer;
		private WOC itemsDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public MYC(string D) : base(D) {
		}

		public static MYC UE(string D) {
			MYC mYC = ZE.R<MYC>(D);
			if (mYC == null) {
				mYC = new MYC(D);
				ZE.Q(mYC);
			}
			return mYC;
		}

		public override void WE(System.Xml.XmlReader D, NGY C) {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					string localName = D.LocalName;
					if (localName != null) {
						// The name-to-case table is built once, on first use, and then shared
						// through IFY.VW by every instance.
						if (IFY.VW == null) {
							IFY.VW = new System.Collections.Generic.Dictionary<string, int>(7) {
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
						if (IFY.VW.TryGetValue(localName, out value)) {
							switch (value) {
							case 0:
								this.groupsDeserializer = DOC.UE("Groups");
								// Groups and Items both write C.D, so if both appear, the later
								// element wins.
								C.D = this.groupsDeserializer.WE(D.ReadSubtree());
								this.TE(D, "Groups");
								break;
							case 1:
								this.itemsDeserializer = WOC.UE("Items");
								C.D = this.itemsDeserializer.WE(D.ReadSubtree());
								this.TE(D, "Items");
								break;
							case 2:
								// ReadContentAsInt throws on text that is not an integer. The
								// paired flag is set only after a successful read, so a zero value
								// can be told apart from a missing one.
								C.C = D.ReadContentAsInt();
								C.O = true;
								break;
							case 3:
								C.A = D.ReadContentAsInt();
								C.T = true;
								break;
							case 4:
								C.J = D.ReadContentAsInt();
								C.R = true;
								break;
							case 5:
								// ReadContentAsBoolean accepts the XML forms true, false, 1 and 0.
								C.Q = D.ReadContentAsBoolean();
								C.U = true;
								break;
							case 6:
								C.L = D.ReadContentAsInt();
								C.N = true;
								break;
							}
						}
					}
				}
				if (YE) {
					AE(D);
				}
			} while (RE(D));
		}
	}

}
