using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Adds no elements of its own; every element goes to the shared BH reader, so a proposal
	/// response fills like a proposal.
	/// </summary>
	internal class FH : BE<UWY> {
		private BH baseParser;

		// Constructor

		public FH(string name) : base(name) {
			// The null-named BH instance is shared through the ZE cache, not per FH.
			this.baseParser = BH.UE(null);
		}
		
		// Static factory method

		public static FH UE(string name) {
			FH parser = (FH)ZE.R<FH>(name);
			if (parser == null) {
				parser = new FH(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, UWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					baseParser.WE(reader, target);
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
