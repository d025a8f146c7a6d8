using System;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Base reader for attachments, used by the file and item kinds for elements they do not handle
	/// themselves.
	/// </summary>
	internal class AttachmentReader : XmlObjectReader<EwsAttachment> {
		private  AttachmentIdReader attachmentIdParser;
		// Constructor

		public AttachmentReader(string name) : base(name) {
		}
		
		// Static factory method

		public static AttachmentReader GetReader(string name) {
			AttachmentReader parser = XmlReaderCache.Find<AttachmentReader>(name);
			if (parser == null) {
				parser = new AttachmentReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, EwsAttachment target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
					case "AttachmentId":
						attachmentIdParser = AttachmentIdReader.GetReader("AttachmentId");
                        // AttachmentId is read by AttachmentIdReader from its own subtree, and SkipToEndElement then skips its
                        // end tag so the loop resumes at the next sibling.
                        target.AttachmentId = attachmentIdParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "AttachmentId");
						break;
					case "Name":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.Name = value;
						}
						break;
					case "ContentType":
						if (!reader.IsEmptyElement) {
							reader.Read();
							target.ContentType = reader.Value;
						}
						break;
					case "ContentId":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.ContentId = value;
						}
						break;
					case "ContentLocation":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.ContentLocation = value;
						}
						break;
					// Size is a 32-bit count; text above Int32.MaxValue throws OverflowException,
					// and SizeSpecified marks that a size was sent.
					case "Size":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.Size = System.Convert.ToInt32(value);
							target.SizeSpecified = true;
						}
						break;
					// Flags IsInlineSpecified, SizeSpecified and LastModifiedTimeSpecified let callers tell a sent zero, false or default time from an
					// absent one.
					case "LastModifiedTime":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.LastModifiedTime = System.Convert.ToDateTime(value);
							target.LastModifiedTimeSpecified = true;
						}
						break;
					case "IsInline":
						if (!reader.IsEmptyElement) {
							reader.Read();
							string value = reader.Value;
							target.IsInline = System.Convert.ToBoolean(value);
							target.IsInlineSpecified = true;
						}
						break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
