using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a meeting proposal: the proposed start and end, then hands every other element to the
	/// shared WellKnownResponseObjectReader.
	/// </summary>
	internal class MeetingRegistrationResponseObjectReader : XmlObjectReader<MeetingRegistrationResponseObject> {
		private WellKnownResponseObjectReader baseParser;

		// Constructor

		public MeetingRegistrationResponseObjectReader(string name) : base(name) {
			this.baseParser = WellKnownResponseObjectReader.GetReader(null);
		}
		
		// Static factory method

		public static MeetingRegistrationResponseObjectReader GetReader(string name) {
			MeetingRegistrationResponseObjectReader parser = XmlReaderCache.Find<MeetingRegistrationResponseObjectReader>(name);
			if (parser == null) {
				parser = new MeetingRegistrationResponseObjectReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, MeetingRegistrationResponseObject target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				// Both proposed times use Convert.ToDateTime on the text node; an empty element
				// leaves the time and its flag untouched.
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "ProposedStart":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.ProposedStart = System.Convert.ToDateTime(reader.Value);
							// The flag records that the time was present, so a default DateTime is
							// not mistaken for a sent value.
							target.ProposedStartSpecified = true;
						}
						break;
					case "ProposedEnd":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.ProposedEnd = System.Convert.ToDateTime(reader.Value);
							target.ProposedEndSpecified = true;
						}
						break;
					default:
						baseParser.Read(reader, target);
						break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
