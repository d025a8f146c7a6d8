using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads attachment fields with a long path name; everything else is passed to the shared AttachmentReader
	/// reader.
	/// </summary>
	internal class ReferenceAttachmentReader : XmlObjectReader<ReferenceAttachment> {
		private AttachmentReader baseParser;
        
		// Constructor

		public ReferenceAttachmentReader(string name) : base(name) {
			this.baseParser = AttachmentReader.GetReader(null);
		}
		
		// Static factory method

		public static ReferenceAttachmentReader GetReader(string name) {
			ReferenceAttachmentReader parser = XmlReaderCache.Find<ReferenceAttachmentReader>(name);
			if (parser == null) {
				parser = new ReferenceAttachmentReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, ReferenceAttachment target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "AttachLongPathName":
						if (!reader.IsEmptyElement) {
							reader.Read();
							// An empty element leaves B null.
							target.AttachLongPathName = reader.Value;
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
