using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a body part: the CharacterSet attribute and the element's text.
	/// </summary>
	internal class YP : BE<VWY> {
		// Constructor

		public YP(string name) : base(name) {
		}
		
		// Static factory method

		public static YP UE(string name) {
			YP parser = (YP)ZE.R<YP>(name);
			if (parser == null) {
				parser = new YP(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, VWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "CharacterSet":
						// ReadContentAsString on an attribute node returns its value.
						target.D = reader.ReadContentAsString();
						break;
					}
				}
				if (reader.NodeType == XmlNodeType.Text) {
					// Text nodes are taken whole; several text nodes would leave only the last
					// one.
					target.C = reader.Value;
				}

				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
