using System;
using System.Xml;

namespace Rebex.Exchange {

	// <complexType name="VotingOptionData">
	internal class CP : BE<EWY> {
		// Constructor

		public CP(string name) : base(name) {
		}
		
		// Static factory method

		public static CP UE(string name) {
			CP parser = (CP)ZE.R<CP>(name);
			if (parser == null) {
				parser = new CP(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, EWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "DisplayName":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.D = reader.Value;
						}
						break;
					case "SendPrompt":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// XEC.D turns the prompt text into its value; O marks that one was
							// present.
							target.C =  XEC.D(reader.Value);
							target.O = true;
						}
						break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
