using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a meeting proposal: the proposed start and end, then hands every other element to the
	/// shared IH reader.
	/// </summary>
	internal class BH : BE<KWY> {
		private IH baseParser;

		// Constructor

		public BH(string name) : base(name) {
			this.baseParser = IH.UE(null);
		}
		
		// Static factory method

		public static BH UE(string name) {
			BH parser = (BH)ZE.R<BH>(name);
			if (parser == null) {
				parser = new BH(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, KWY target) {

			if (OE(reader)) AE(reader);
			do {
				// Both proposed times use Convert.ToDateTime on the text node; an empty element
				// leaves the time and its flag untouched.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "ProposedStart":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.LO = System.Convert.ToDateTime(reader.Value);
							// The flag records that the time was present, so a default DateTime is
							// not mistaken for a sent value.
							target.NO = true;
						}
						break;
					case "ProposedEnd":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.EO = System.Convert.ToDateTime(reader.Value);
							target.SO = true;
						}
						break;
					default:
						baseParser.WE(reader, target);
						break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
