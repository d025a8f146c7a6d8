using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads a file attachment: contact-photo flag and content, all other elements going to the
	/// shared AttachmentReader.
	/// </summary>
	internal class FileAttachmentReader : XmlObjectReader<FileAttachment> {
		private AttachmentReader baseParser;
        
		// Constructor

		public FileAttachmentReader(string name) : base(name) {
			this.baseParser = AttachmentReader.GetReader(null);
		}
		
		// Static factory method

		public static FileAttachmentReader GetReader(string name) {
			FileAttachmentReader parser = XmlReaderCache.Find<FileAttachmentReader>(name);
			if (parser == null) {
				parser = new FileAttachmentReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, FileAttachment target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "IsContactPhoto":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.IsContactPhoto = System.Convert.ToBoolean(reader.Value);
							target.IsContactPhotoSpecified = true;
						}
						break;
					case "Content":
						if (!reader.IsEmptyElement) {
						    reader.Read();
							string value = reader.Value;
							target.Content =  System.Convert.FromBase64String(value);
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
