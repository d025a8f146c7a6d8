namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for token.
	/// </summary>
	internal class FYC : BE<GGY> {

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public FYC(string D) : base(D) {
		}

		public static FYC UE(string D) {
			FYC fYC = ZE.R<FYC>(D);
			if (fYC == null) {
				fYC = new FYC(D);
				ZE.Q(fYC);
			}
			return fYC;
		}
		
		public override void WE(System.Xml.XmlReader D, GGY C)  {
			if (OE(D)) {
				AE(D);
			}

			do {
				switch (D.NodeType) {
				case System.Xml.XmlNodeType.Element:
				case System.Xml.XmlNodeType.Attribute:
					switch (D.LocalName) {
					case "Id":
						// On an empty element there is no text node to step onto, so nothing is
						// read and the field keeps its prior value.
						if (!D.IsEmptyElement) {
							// Moves onto the first child node. If that node is not text (for
							// example a nested element), Value is empty.
							D.Read();
							string value = D.Value;
							C.D = value;
						}
						break;
					case "TokenType":
						if (!D.IsEmptyElement) {
							D.Read();
							string value2 = D.Value;
							// The token type text is mapped through RZC.D rather than stored raw.
							C.C = RZC.D(value2);
						}
						break;
					case "TokenValue":
						if (!D.IsEmptyElement) {
							D.Read();
							string value3 = D.Value;
							C.O = value3;
						}
						break;
					case "TTL":
						if (!D.IsEmptyElement) {
							D.Read();
							string value4 = D.Value;
							// TTL is kept as the raw string and is not converted to a number or
							// time span.
							C.A = value4;
						}
						break;
					}
					break;
				}
				if (YE) {
					AE(D);
				}
			} while (RE(D));
		}
	}

}
