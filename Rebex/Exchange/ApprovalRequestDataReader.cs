using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads approval state; elements not listed here are skipped without error, unlike readers
	/// with a base fallback.
	/// </summary>
	internal class ApprovalRequestDataReader : XmlObjectReader<ApprovalRequestData> {
		// Constructor

		public ApprovalRequestDataReader(string name) : base(name) {
		}
		
		// Static factory method

		public static ApprovalRequestDataReader GetReader(string name) {
			ApprovalRequestDataReader parser = XmlReaderCache.Find<ApprovalRequestDataReader>(name);
			if (parser == null) {
				parser = new ApprovalRequestDataReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, ApprovalRequestData target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "IsUndecidedApprovalRequest":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// Convert.ToBoolean accepts only "True"/"False" text in any case; "1"
							// or "0" throws FormatException.
							target.IsUndecidedApprovalRequest = System.Convert.ToBoolean(reader.Value);
							target.IsUndecidedApprovalRequestSpecified = true;
						}
						break;
					case "ApprovalDecision":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// The decision is kept as a raw integer; non-numeric text throws
							// FormatException.
							target.ApprovalDecision = System.Convert.ToInt32(reader.Value);
							target.ApprovalDecisionSpecified = true;
						}
						break;
					case "ApprovalDecisionMaker":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// The decision maker has no presence flag; null means absent or empty.
							target.ApprovalDecisionMaker = reader.Value;
						}
						break;
					case "ApprovalDecisionTime":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.ApprovalDecisionTime = System.Convert.ToDateTime(reader.Value);
							target.ApprovalDecisionTimeSpecified = true;
						}
						break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
