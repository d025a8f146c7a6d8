using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a message body: type and truncation attributes plus the text content.
	/// </summary>
	internal class OP : BE<ZWY> {
		// Constructor

		public OP(string name) : base(name) {
		}
		
		// Static factory method

		public static OP UE(string name) {
			OP parser = (OP)ZE.R<OP>(name);
			if (parser == null) {
				parser = new OP(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, ZWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "BodyType":
						string bodyType = reader.ReadContentAsString();
						target.D = VEC.D(bodyType);
						break;
					case "IsTruncated":
						// ReadContentAsBoolean follows XML rules, so "true", "false", "1" and "0"
						// are accepted.
						target.C = reader.ReadContentAsBoolean();
						target.O = true;
						break;
					}
				}
				if (reader.NodeType == XmlNodeType.Text) {
					// The body text goes to A; later text nodes overwrite earlier ones.
					target.A = reader.Value;
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
