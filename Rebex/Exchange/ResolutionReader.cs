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
		public ResolutionReader(string elementName)
			: base(elementName) {
		}

		/// <summary>
		/// Returns the instance that XmlReaderCache.Find gives for this name. Only when that is null is a new one
		/// built and handed to XmlReaderCache.Add, so repeated calls with one name share an instance.
		/// </summary>
		public static ResolutionReader GetReader(string elementName) {
			ResolutionReader iYC = XmlReaderCache.Find<ResolutionReader>(elementName);
			if (iYC == null) {
				iYC = new ResolutionReader(elementName);
				XmlReaderCache.Add(iYC);
			}
			return iYC;
		}

		public override void Read(System.Xml.XmlReader reader, Resolution target) {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			do {
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "Mailbox":
						mailboxDeserializer = EmailAddressTypeReader.GetReader("Mailbox");
						// ReadSubtree limits the inner deserializer to this element, so it cannot
						// read past its closing tag.
						target.Mailbox = this.mailboxDeserializer.Read(reader.ReadSubtree());
						this.SkipToEndElement(reader, "Mailbox");
						break;
					// A second Contact element overwrites target.Contact. Only the last one is kept.
					case "Contact":
						this.contactDeserializer = ContactReader.GetReader("Contact");
						target.Contact = this.contactDeserializer.Read(reader.ReadSubtree());
						this.SkipToEndElement(reader, "Contact");
						break;
					}
				}
				if (this.NeedsAdvance) {
					this.Advance(reader);
				}
			} while (this.HasMoreNodes(reader));
		}
	}
}
