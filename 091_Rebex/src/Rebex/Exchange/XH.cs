using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a single Mailbox child into target.D through the cached JZ reader.
	/// </summary>
	internal class XH : BE<GWY> {
		private  JZ mailboxParser;
		// Constructor

		public XH(string name) : base(name) {
		}
		
		// Static factory method

		public static XH UE(string name) {
			XH parser = (XH)ZE.R<XH>(name);
			if (parser == null) {
				parser = new XH(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, GWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "Mailbox":
						mailboxParser = JZ.UE("Mailbox");
					    // The subtree reader is consumed by JZ; TE then moves the outer reader
					    // past the Mailbox end tag.
					    target.D = mailboxParser.WE(reader.ReadSubtree());
                        TE(reader, "Mailbox");						
						break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
