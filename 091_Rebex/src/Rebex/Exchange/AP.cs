using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Base reader for attachments, used by the file and item kinds for elements they do not handle
	/// themselves.
	/// </summary>
	internal class AP : BE<HWY> {
		private  GS attachmentIdParser;
		// Constructor

		public AP(string name) : base(name) {
		}
		
		// Static factory method

		public static AP UE(string name) {
			AP parser = (AP)ZE.R<AP>(name);
			if (parser == null) {
				parser = new AP(name);
				ZE.Q(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void WE(XmlReader reader, HWY target) {

			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "AttachmentId":
						attachmentIdParser = GS.UE("AttachmentId");
                        // AttachmentId is read by GS from its own subtree, and TE then skips its
                        // end tag so the loop resumes at the next sibling.
                        target.D = attachmentIdParser.WE(reader.ReadSubtree());
                        TE(reader, "AttachmentId");
						break;
					case "Name":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.C = value;
						}
						break;
					case "ContentType":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.O = reader.Value;
						}
						break;
					case "ContentId":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.A = value;
						}
						break;
					case "ContentLocation":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.T = value;
						}
						break;
					// Size is a 32-bit count; text above Int32.MaxValue throws OverflowException,
					// and R marks that a size was sent.
					case "Size":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.J = System.Convert.ToInt32(value);
							target.R = true;
						}
						break;
					// Flags N, R and U let callers tell a sent zero, false or default time from an
					// absent one.
					case "LastModifiedTime":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.Q = System.Convert.ToDateTime(value);
							target.U = true;
						}
						break;
					case "IsInline":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.L = System.Convert.ToBoolean(value);
							target.N = true;
						}
						break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
