using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a single Mailbox child into target.Mailbox through the cached EmailAddressTypeReader reader.
	/// </summary>
	internal class SingleRecipientReader : XmlObjectReader<SingleRecipient> {
		private  EmailAddressTypeReader mailboxParser;
		// Constructor

		public SingleRecipientReader(string name) : base(name) {
		}
		
		// Static factory method

		public static SingleRecipientReader GetReader(string name) {
			SingleRecipientReader parser = XmlReaderCache.Find<SingleRecipientReader>(name);
			if (parser == null) {
				parser = new SingleRecipientReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, SingleRecipient target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "Mailbox":
						mailboxParser = EmailAddressTypeReader.GetReader("Mailbox");
					    // The subtree reader is consumed by EmailAddressTypeReader; SkipToEndElement then moves the outer reader
					    // past the Mailbox end tag.
					    target.Mailbox = mailboxParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "Mailbox");						
						break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
