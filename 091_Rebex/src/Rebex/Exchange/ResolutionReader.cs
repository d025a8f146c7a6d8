namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for a mailbox and its contact.
	/// </summary>
	internal class ResolutionReader : XmlObjectReader<Resolution> {
		private EmailAddressTypeReader mailboxDeserializer;
		private ContactReader contactDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public ResolutionReader(string D)
			: base(D) {
		}

		/// <summary>
		/// Returns the instance that XmlReaderCache.Find gives for this name. Only when that is null is a new one
		/// built and handed to XmlReaderCache.Add, so repeated calls with one name share an instance.
		/// </summary>
		public static ResolutionReader GetReader(string D) {
			ResolutionReader iYC = XmlReaderCache.Find<ResolutionReader>(D);
			if (iYC == null) {
				iYC = new ResolutionReader(D);
				XmlReaderCache.Add(iYC);
			}
			return iYC;
		}

		public override void Read(System.Xml.XmlReader D, Resolution C) {
			if (IsAtStart(D)) {
				Advance(D);
			}

			do {
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Mailbox":
						mailboxDeserializer = EmailAddressTypeReader.GetReader("Mailbox");
						// ReadSubtree limits the inner deserializer to this element, so it cannot
						// read past its closing tag.
						C.Mailbox = this.mailboxDeserializer.Read(D.ReadSubtree());
						this.SkipToEndElement(D, "Mailbox");
						break;
					// A second Contact element overwrites C.Contact. Only the last one is kept.
					case "Contact":
						this.contactDeserializer = ContactReader.GetReader("Contact");
						C.Contact = this.contactDeserializer.Read(D.ReadSubtree());
						this.SkipToEndElement(D, "Contact");
						break;
					}
				}
				if (this.NeedsAdvance) {
					this.Advance(D);
				}
			} while (this.HasMoreNodes(D));
		}
	}
}
