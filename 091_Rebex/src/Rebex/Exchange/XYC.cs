namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for a response holding a root folder and highlight terms.
	/// </summary>
	internal class XYC : BE<LGY> {
		private CS baseDeserializer;
		private MYC rootFolderDeserializer;
		private YOC termDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public XYC(string D) : base(D) {
			this.baseDeserializer = CS.UE(null);
		}

		public static XYC UE(string D) {
			XYC xYC = ZE.R<XYC>(D);
			if (xYC == null) {
				xYC = new XYC(D);
				ZE.Q(xYC);
			}
			return xYC;
		}

		public override void WE(System.Xml.XmlReader D, LGY C) {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "RootFolder":
						rootFolderDeserializer = MYC.UE("RootFolder");
						C.RO = this.rootFolderDeserializer.WE(D.ReadSubtree());
						this.TE(D, "RootFolder");
						break;
					case "HighlightTerms":
						{
							// The subtree reader bounds the loop to the HighlightTerms element.
							// Each Term inside it adds one entry.
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// Starts empty on every HighlightTerms element, so a repeated element
							// replaces the earlier terms instead of adding to them.
							System.Collections.Generic.List<ZGY> list = new System.Collections.Generic.List<ZGY>();
							while (JE(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName = xmlReader.LocalName;
									string text = localName;
									if (localName != null && text == "Term") {
										this.termDeserializer = YOC.UE("Term");
										list.Add(this.termDeserializer.WE(xmlReader.ReadSubtree()));
										this.TE(D, "Term");
									}
								}
								this.AE(xmlReader);
							}
							// When HighlightTerms has no Term children, C.QO is an empty array,
							// not null.
							C.QO = list.ToArray();
							break;
						}
					default:
						this.baseDeserializer.WE(D, (HXW)C);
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
