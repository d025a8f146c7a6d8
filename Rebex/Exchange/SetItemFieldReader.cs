using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an item field set: the field reference and one item payload, as in the append reader
	/// but filling SetItemFieldType.
	/// </summary>
	internal class SetItemFieldReader : XmlObjectReader<SetItemFieldType>
	{
		private ItemChangeDescriptionReader baseReader;
		private MessageReader messageReader;
		private CalendarItemReader calendarItemReader;
		private ContactReader contactReader;
		private DistributionListReader distributionListReader;
		private ItemReader itemReader;
		private MeetingCancellationReader meetingCancellationReader;
		private MeetingMessageReader meetingMessageReader;
		private MeetingRequestReader meetingRequestReader;
		private MeetingResponseReader meetingResponseReader;
		private PostItemReader postItemReader;
		private TaskReader taskReader;
		public SetItemFieldReader(string name) : base(name)
		{
			this.baseReader = ItemChangeDescriptionReader.GetReader(null);
		}
		public static SetItemFieldReader GetReader(string name)
		{
			SetItemFieldReader a = XmlReaderCache.Find<SetItemFieldReader>(name);
			if (a == null)
			{
				a = new SetItemFieldReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, SetItemFieldType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
				{
					// Each item type sets target.Item; several payloads in one update leave only the
					// last.
					switch (reader.LocalName)
					{
					case "Message":
						messageReader = MessageReader.GetReader("Message");
						target.Item = messageReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Message");
						break;
					case "CalendarItem":
						calendarItemReader = CalendarItemReader.GetReader("CalendarItem");
						target.Item = calendarItemReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "CalendarItem");
						break;
					case "Contact":
						this.contactReader = ContactReader.GetReader("Contact");
						target.Item = this.contactReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Contact");
						break;
					case "DistributionList":
						distributionListReader = DistributionListReader.GetReader("DistributionList");
						target.Item = distributionListReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "DistributionList");
						break;
					case "Item":
						itemReader = ItemReader.GetReader("Item");
						target.Item = itemReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Item");
						break;
					case "MeetingCancellation":
						meetingCancellationReader = MeetingCancellationReader.GetReader("MeetingCancellation");
						target.Item = meetingCancellationReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MeetingCancellation");
						break;
					case "MeetingMessage":
						meetingMessageReader = MeetingMessageReader.GetReader("MeetingMessage");
						target.Item = meetingMessageReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MeetingMessage");
						break;
					case "MeetingRequest":
						meetingRequestReader = MeetingRequestReader.GetReader("MeetingRequest");
						target.Item = meetingRequestReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MeetingRequest");
						break;
					case "MeetingResponse":
						meetingResponseReader = MeetingResponseReader.GetReader("MeetingResponse");
						target.Item = meetingResponseReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "MeetingResponse");
						break;
					case "PostItem":
						postItemReader = PostItemReader.GetReader("PostItem");
						target.Item = postItemReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "PostItem");
						break;
					case "Task":
						taskReader = TaskReader.GetReader("Task");
						target.Item = taskReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Task");
						break;
					// Elements that are not item payloads are taken as field references by the
					// base reader.
					default:
						this.baseReader.Read(reader, target);
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				// HasMoreNodes decides whether another sibling follows; the loop runs at least once, even
				// for an element with no children.
				more = HasMoreNodes(reader);
			}
			while (more);
		}
	}
}
