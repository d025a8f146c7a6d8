using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads reminder details; start and end carry presence flags because a DateTime cannot be
	/// null.
	/// </summary>
	internal class WP : BE<SWY> {
		// Constructor

		public WP(string name) : base(name) {
		}
		
		// Static factory method

		public static WP UE(string name) {
			WP parser = (WP)ZE.R<WP>(name);
			if (parser == null) {
				parser = new WP(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, SWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "ReminderText":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// Text fields have no flag; an empty element leaves them null.
							target.D = reader.Value;
						}
						break;
					case "Location":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.C = reader.Value;
						}
						break;
					case "StartTime":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// Convert.ToDateTime uses the current culture and throws
							// FormatException on unparsable text.
							target.O = System.Convert.ToDateTime(reader.Value);
							target.A = true;
						}
						break;
					case "EndTime":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.T = System.Convert.ToDateTime(reader.Value);
							target.J = true;
						}
						break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
