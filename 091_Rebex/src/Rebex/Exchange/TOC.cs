namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Persona.
	/// </summary>
	internal class TOC : BE<IGY> {
		private CS baseDeserializer;
		private YZ personaDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public TOC(string D) : base(D) {
			this.baseDeserializer = CS.UE(null);
		}

		public static TOC UE(string D) {
			TOC tOC = ZE.R<TOC>(D);
			if (tOC == null) {
				tOC = new TOC(D);
				ZE.Q(tOC);
			}
			return tOC;
		}
		
		public override void WE(System.Xml.XmlReader D, IGY C)  {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Persona":
						personaDeserializer = YZ.UE("Persona");
						// A repeated Persona element overwrites C.QC.
						C.QC = this.personaDeserializer.WE(D.ReadSubtree());
						TE(D, "Persona");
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
