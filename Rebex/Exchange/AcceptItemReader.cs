using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Adds no elements of its own; every element goes to the shared MeetingRegistrationResponseObjectReader, so a proposal
	/// response fills like a proposal.
	/// </summary>
	internal class AcceptItemReader : XmlObjectReader<AcceptItem> {
		private MeetingRegistrationResponseObjectReader baseParser;

		// Constructor

		public AcceptItemReader(string name) : base(name) {
			// The null-named MeetingRegistrationResponseObjectReader instance is shared through the XmlReaderCache, not per AcceptItemReader.
			this.baseParser = MeetingRegistrationResponseObjectReader.GetReader(null);
		}
		
		// Static factory method

		public static AcceptItemReader GetReader(string name) {
			AcceptItemReader parser = XmlReaderCache.Find<AcceptItemReader>(name);
			if (parser == null) {
				parser = new AcceptItemReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, AcceptItem target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					baseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
