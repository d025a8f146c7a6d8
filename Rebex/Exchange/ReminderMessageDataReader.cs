using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads reminder details; start and end carry presence flags because a DateTime cannot be
	/// null.
	/// </summary>
	internal class ReminderMessageDataReader : XmlObjectReader<ReminderMessageData> {
		// Constructor

		public ReminderMessageDataReader(string name) : base(name) {
		}
		
		// Static factory method

		public static ReminderMessageDataReader GetReader(string name) {
			ReminderMessageDataReader parser = XmlReaderCache.Find<ReminderMessageDataReader>(name);
			if (parser == null) {
				parser = new ReminderMessageDataReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, ReminderMessageData target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "ReminderText":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// Text fields have no flag; an empty element leaves them null.
							target.ReminderText = reader.Value;
						}
						break;
					case "Location":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.Location = reader.Value;
						}
						break;
					case "StartTime":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// Convert.ToDateTime uses the current culture and throws
							// FormatException on unparsable text.
							target.StartTime = System.Convert.ToDateTime(reader.Value);
							target.StartTimeSpecified = true;
						}
						break;
					case "EndTime":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.EndTime = System.Convert.ToDateTime(reader.Value);
							target.EndTimeSpecified = true;
						}
						break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
