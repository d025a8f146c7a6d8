using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a body part: the CharacterSet attribute and the element's text.
	/// </summary>
	internal class MimeContentReader : XmlObjectReader<MimeContent> {
		// Constructor

		public MimeContentReader(string name) : base(name) {
		}
		
		// Static factory method

		public static MimeContentReader GetReader(string name) {
			MimeContentReader parser = XmlReaderCache.Find<MimeContentReader>(name);
			if (parser == null) {
				parser = new MimeContentReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, MimeContent target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "CharacterSet":
						// ReadContentAsString on an attribute node returns its value.
						target.CharacterSet = reader.ReadContentAsString();
						break;
					}
				}
				if (reader.NodeType == XmlNodeType.Text) {
					// Text nodes are taken whole; several text nodes would leave only the last
					// one.
					target.Value = reader.Value;
				}

				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
