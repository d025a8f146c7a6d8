namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for a response holding groups.
	/// </summary>
	internal class OOC : BE<HGY> {
		private CS baseDeserializer;
		private AOC groupDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public OOC(string D) : base(D) {
			this.baseDeserializer = CS.UE(null);
		}

		public static OOC UE(string D) {
			OOC oOC = ZE.R<OOC>(D);
			if (oOC == null) {
				oOC = new OOC(D);
				ZE.Q(oOC);
			}
			return oOC;
		}
		
		public override void WE(System.Xml.XmlReader D, HGY C)  {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Groups":
						{
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// The list is rebuilt on each Groups element, so only the last one
							// counts.
							System.Collections.Generic.List<PGY> list = new System.Collections.Generic.List<PGY>();
							// The subtree reader stops at the end of Groups. Children other than
							// Group are passed over.
							while (JE(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName;
									if ((localName = xmlReader.LocalName) != null) {
										if (localName == "Group") {
											groupDeserializer = AOC.UE("Group");
											list.Add(groupDeserializer.WE(xmlReader.ReadSubtree()));
											TE(D, "Group");
										}
									}
								}
								AE(xmlReader);
							}
							// With no Group children, C.KO becomes an empty array.
							C.KO = list.ToArray();
							break;
						}
					case "PhotoUrl":
						if (!D.IsEmptyElement) {
							D.Read();
							string value = D.Value;
							// This PhotoUrl is the response-level one, kept apart from each
							// group's own PhotoUrl.
							C.UO = value;
						}
						break;
					default:
						baseDeserializer.WE(D, (HXW)C);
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
