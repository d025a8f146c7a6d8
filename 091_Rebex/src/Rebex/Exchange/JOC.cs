namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ArrayOfPersonas.
	/// </summary>
	internal class JOC : BE<BGY> {
		private CS baseDeserializer;
		private YZ personaDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public JOC(string D) : base(D) {
			this.baseDeserializer = CS.UE(null);
		}

		public static JOC UE(string D) {
			JOC jOC = ZE.R<JOC>(D);
			if (jOC == null) {
				jOC = new JOC(D);
				ZE.Q(jOC);
			}
			return jOC;
		}

		public override void WE(System.Xml.XmlReader D, BGY C) {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "People":
						{
							System.Xml.XmlReader xmlReader = D.ReadSubtree();
							// Rebuilt for each People element, so a later People element replaces
							// the earlier list.
							System.Collections.Generic.List<ZDY> list = new System.Collections.Generic.List<ZDY>();
							while (JE(xmlReader)) {
								if (D.NodeType == System.Xml.XmlNodeType.Element) {
									string localName;
									if ((localName = xmlReader.LocalName) != null) {
										if (localName == "Persona") {
											personaDeserializer = YZ.UE("Persona");
											list.Add(personaDeserializer.WE(xmlReader.ReadSubtree()));
											TE(D, "Persona");
										}
									}
								}
								AE(xmlReader);
							}
							// With no Persona children, C.GO becomes an empty array.
							C.GO = list.ToArray();
							break;
						}
					case "TotalNumberOfPeopleInView":
						if (!D.IsEmptyElement) {
							D.Read();
							string s = D.Value;
							// Convert.ToInt32 throws FormatException on text that is not a number
							// and OverflowException outside the Int32 range. When it throws, the
							// paired flag stays false.
							C.LO = System.Convert.ToInt32(s);
							C.NO = true;
						}
						break;
					case "FirstMatchingRowIndex":
						if (!D.IsEmptyElement) {
							D.Read();
							string s2 = D.Value;
							// The flags let a reported index of 0 be told apart from an index that
							// was never sent.
							C.EO = System.Convert.ToInt32(s2);
							C.SO = true;
						}
						break;
					case "FirstLoadedRowIndex":
						if (!D.IsEmptyElement) {
							D.Read();
							string s3 = D.Value;
							// FirstLoadedRowIndex is tracked separately from
							// FirstMatchingRowIndex, each with its own flag.
							C.VO = System.Convert.ToInt32(s3);
							C.ZO = true;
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
