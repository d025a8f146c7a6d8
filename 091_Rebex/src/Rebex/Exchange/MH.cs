using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads approval state; elements not listed here are skipped without error, unlike readers
	/// with a base fallback.
	/// </summary>
	internal class MH : BE<LWY> {
		// Constructor

		public MH(string name) : base(name) {
		}
		
		// Static factory method

		public static MH UE(string name) {
			MH parser = (MH)ZE.R<MH>(name);
			if (parser == null) {
				parser = new MH(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, LWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "IsUndecidedApprovalRequest":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// Convert.ToBoolean accepts only "True"/"False" text in any case; "1"
							// or "0" throws FormatException.
							target.D = System.Convert.ToBoolean(reader.Value);
							target.C = true;
						}
						break;
					case "ApprovalDecision":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// The decision is kept as a raw integer; non-numeric text throws
							// FormatException.
							target.O = System.Convert.ToInt32(reader.Value);
							target.A = true;
						}
						break;
					case "ApprovalDecisionMaker":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// The decision maker has no presence flag; null means absent or empty.
							target.T = reader.Value;
						}
						break;
					case "ApprovalDecisionTime":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.J = System.Convert.ToDateTime(reader.Value);
							target.R = true;
						}
						break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
