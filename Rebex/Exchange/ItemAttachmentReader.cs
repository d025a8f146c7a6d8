using System;
using System.Xml;

namespace Rebex.Exchange {

	/// <summary>
	/// Reads an item attachment: the embedded item of whichever kind appears, otherwise common
	/// attachment fields via AttachmentReader.
	/// </summary>
	internal class ItemAttachmentReader : XmlObjectReader<ItemAttachment> {
		private  AttachmentReader baseParser;
		private  MeetingMessageReader meetingMessageParser;
		private  MeetingCancellationReader meetingCancellationParser;
		private  CalendarItemReader calendarItemParser;
		private  ContactReader contactParser;
		private  ItemReader itemParser;
		private  MeetingResponseReader meetingResponseParser;
		private  MeetingRequestReader meetingRequestParser;
		private  MessageReader messageParser;
		private  PostItemReader postItemParser;
		private  TaskReader taskParser;

		// Constructor

		public ItemAttachmentReader(string name) : base(name) {
			this.baseParser = AttachmentReader.GetReader(null);
		}
		
		// Static factory method

		public static ItemAttachmentReader GetReader(string name) {
			ItemAttachmentReader parser = XmlReaderCache.Find<ItemAttachmentReader>(name);
			if (parser == null) {
				parser = new ItemAttachmentReader(name);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		// Attribute mapping

		public override void Read(XmlReader reader, ItemAttachment target) {

			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					// Every item kind writes the same field Item, so if several appear the last one
					// read wins.
					switch (reader.LocalName) {
					case "MeetingMessage":
						meetingMessageParser = MeetingMessageReader.GetReader("MeetingMessage");
					    // Each kind is read from its own subtree by the cached reader for that
					    // element name; SkipToEndElement then moves past the end tag so sibling elements are
					    // still seen.
					    target.Item = meetingMessageParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "MeetingMessage");						
						break;
					case "MeetingCancellation":
						meetingCancellationParser = MeetingCancellationReader.GetReader("MeetingCancellation");
					    target.Item = meetingCancellationParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "MeetingCancellation");						
						break;
					case "CalendarItem":
						calendarItemParser = CalendarItemReader.GetReader("CalendarItem");
					    target.Item = calendarItemParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "CalendarItem");						
						break;
					case "Contact":
						this.contactParser = ContactReader.GetReader("Contact");
					    target.Item = this.contactParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "Contact");						
						break;
					case "Item":
						itemParser = ItemReader.GetReader("Item");
					    target.Item = itemParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "Item");						
						break;
					case "MeetingResponse":
						meetingResponseParser = MeetingResponseReader.GetReader("MeetingResponse");
					    target.Item = meetingResponseParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "MeetingResponse");						
						break;
					case "MeetingRequest":
						meetingRequestParser = MeetingRequestReader.GetReader("MeetingRequest");
					    target.Item = meetingRequestParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "MeetingRequest");						
						break;
					case "Message":
						messageParser = MessageReader.GetReader("Message");
					    target.Item = messageParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "Message");						
						break;
					case "PostItem":
						postItemParser = PostItemReader.GetReader("PostItem");
					    target.Item = postItemParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "PostItem");						
						break;
					case "Task":
						taskParser = TaskReader.GetReader("Task");
					    target.Item = taskParser.Read(reader.ReadSubtree());
                        SkipToEndElement(reader, "Task");						
						break;
					// Names not listed as item kinds are treated as common attachment fields such
					// as Name or Size.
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
