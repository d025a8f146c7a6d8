namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for a mailbox and its contact.
	/// </summary>
	internal class IYC : BE<KGY> {
		private JZ mailboxDeserializer;
		private ZI contactDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public IYC(string D)
			: base(D) {
		}

		/// <summary>
		/// Returns the instance that ZE.R gives for this name. Only when that is null is a new one
		/// built and handed to ZE.Q, so repeated calls with one name share an instance.
		/// </summary>
		public static IYC UE(string D) {
			IYC iYC = ZE.R<IYC>(D);
			if (iYC == null) {
				iYC = new IYC(D);
				ZE.Q(iYC);
			}
			return iYC;
		}

		public override void WE(System.Xml.XmlReader D, KGY C) {
			if (OE(D)) {
				AE(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Mailbox":
						mailboxDeserializer = JZ.UE("Mailbox");
						// ReadSubtree limits the inner deserializer to this element, so it cannot
						// read past its closing tag.
						C.D = this.mailboxDeserializer.WE(D.ReadSubtree());
						this.TE(D, "Mailbox");
						break;
					// A second Contact element overwrites C.C. Only the last one is kept.
					case "Contact":
						this.contactDeserializer = ZI.UE("Contact");
						C.C = this.contactDeserializer.WE(D.ReadSubtree());
						this.TE(D, "Contact");
						break;
					}
				}
				if (this.YE) {
					this.AE(D);
				}
			} while (this.RE(D));
		}
	}
}
