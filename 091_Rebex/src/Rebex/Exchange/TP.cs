using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a file attachment: contact-photo flag and content, all other elements going to the
	/// shared AP reader.
	/// </summary>
	internal class TP : BE<PWY> {
		private AP baseParser;
        
		// Constructor

		public TP(string name) : base(name) {
			this.baseParser = AP.UE(null);
		}
		
		// Static factory method

		public static TP UE(string name) {
			TP parser = (TP)ZE.R<TP>(name);
			if (parser == null) {
				parser = new TP(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, PWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "IsContactPhoto":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.V = System.Convert.ToBoolean(reader.Value);
							target.Z = true;
						}
						break;
					case "Content":
						if (!reader.IsEmptyElement) {
						    reader.Read();
							string value = reader.Value;
							target.I =  System.Convert.FromBase64String(value);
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
