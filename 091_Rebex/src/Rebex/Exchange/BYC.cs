namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for a response holding a token.
	/// </summary>
	internal class BYC : BE<UGY> {
		private CS baseDeserializer;
		private FYC tokenDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public BYC(string D) : base(D) {
			// The base deserializer is built with a null name and is not tied to an element.
			this.baseDeserializer = CS.UE(null);
		}

		public static BYC UE(string D) {
			BYC bYC = ZE.R<BYC>(D);
			if (bYC == null) {
				bYC = new BYC(D);
				ZE.Q(bYC);
			}
			return bYC;
		}
		
		public override void WE(System.Xml.XmlReader D, UGY C)  {
			if (OE(D)) {
				AE(D);
			}

			do {
				switch (D.NodeType) {
				case System.Xml.XmlNodeType.Element:
				case System.Xml.XmlNodeType.Attribute:
					switch (D.LocalName) {
					case "Token":
						tokenDeserializer = FYC.UE("Token");
						// A second Token element replaces the earlier token in C.JO.
						C.JO = tokenDeserializer.WE(D.ReadSubtree());
						this.TE(D, "Token");
						break;
					default:
						baseDeserializer.WE(D, (HXW)C);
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
