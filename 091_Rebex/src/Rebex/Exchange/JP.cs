using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads attachment fields with a long path name; everything else is passed to the shared AP
	/// reader.
	/// </summary>
	internal class JP : BE<IWY> {
		private AP baseParser;
        
		// Constructor

		public JP(string name) : base(name) {
			this.baseParser = AP.UE(null);
		}
		
		// Static factory method

		public static JP UE(string name) {
			JP parser = (JP)ZE.R<JP>(name);
			if (parser == null) {
				parser = new JP(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, IWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "AttachLongPathName":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// An empty element leaves B null.
							target.B = reader.Value;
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
