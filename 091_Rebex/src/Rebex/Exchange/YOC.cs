namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for Term.
	/// </summary>
	internal class YOC : BE<ZGY> {

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public YOC(string D) : base(D) {
		}

		public static YOC UE(string D) {
			YOC yOC = ZE.R<YOC>(D);
			if (yOC == null) {
				yOC = new YOC(D);
				ZE.Q(yOC);
			}
			return yOC;
		}
		
		public override void WE(System.Xml.XmlReader D, ZGY C)  {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Scope":
						// An empty Scope or Value element leaves the matching field unchanged
						// rather than setting it to an empty string.
						if (!D.IsEmptyElement) {
							D.Read();
							string value = D.Value;
							C.D = value;
						}
						break;
					case "Value":
						if (!D.IsEmptyElement) {
							D.Read();
							string value2 = D.Value;
							C.C = value2;
						}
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
