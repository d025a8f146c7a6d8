using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a message body: type and truncation attributes plus the text content.
	/// </summary>
	internal class BodyReader : XmlObjectReader<Body> {
		// Constructor

		public BodyReader(string name) : base(name) {
		}
		
		// Static factory method

		public static BodyReader GetReader(string name) {
			BodyReader parser = XmlReaderCache.Find<BodyReader>(name);
			if (parser == null) {
				parser = new BodyReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, Body target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "BodyType":
						string bodyType = reader.ReadContentAsString();
						target.BodyType = BodyTypeTypeTextParser.Parse(bodyType);
						break;
					case "IsTruncated":
						// ReadContentAsBoolean follows XML rules, so "true", "false", "1" and "0"
						// are accepted.
						target.IsTruncated = reader.ReadContentAsBoolean();
						target.IsTruncatedSpecified = true;
						break;
					}
				}
				if (reader.NodeType == XmlNodeType.Text) {
					// The body text goes to Value; later text nodes overwrite earlier ones.
					target.Value = reader.Value;
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
