using System;
using System.Xml;

namespace Rebex.Exchange {

	// <complexType name="VotingOptionData">
	internal class VotingOptionDataReader : XmlObjectReader<VotingOptionData> {
		// Constructor

		public VotingOptionDataReader(string name) : base(name) {
		}
		
		// Static factory method

		public static VotingOptionDataReader GetReader(string name) {
			VotingOptionDataReader parser = XmlReaderCache.Find<VotingOptionDataReader>(name);
			if (parser == null) {
				parser = new VotingOptionDataReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, VotingOptionData target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "DisplayName":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.DisplayName = reader.Value;
						}
						break;
					case "SendPrompt":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// SendPromptTypeTextParser.Parse turns the prompt text into its value; SendPromptSpecified marks that one was
							// present.
							target.SendPrompt =  SendPromptTypeTextParser.Parse(reader.Value);
							target.SendPromptSpecified = true;
						}
						break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
