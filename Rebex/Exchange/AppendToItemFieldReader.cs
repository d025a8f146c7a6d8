using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an append update: the field reference, plus one item payload whose element name picks
	/// the reader.
	/// </summary>
	internal class AppendToItemFieldReader : XmlObjectReader<AppendToItemFieldType>
	{
		private ItemChangeDescriptionReader baseReader;
		private TaskReader taskReader;
		private PostItemReader postItemReader;
		private ItemReader itemReader;
		private MeetingCancellationReader meetingCancellationReader;
		private MessageReader messageReader;
		private CalendarItemReader calendarItemReader;
		private ContactReader contactReader;
		private DistributionListReader distributionListReader;
		private MeetingMessageReader meetingMessageReader;
		private MeetingRequestReader meetingRequestReader;
		private MeetingResponseReader meetingResponseReader;
		public AppendToItemFieldReader(string name) : base(name)
		{
			this.baseReader = ItemChangeDescriptionReader.GetReader(null);
		}
		public static AppendToItemFieldReader GetReader(string name)
		{
			AppendToItemFieldReader a = XmlReaderCache.Find<AppendToItemFieldReader>(name);
			if (a == null)
			{
				a = new AppendToItemFieldReader(name);
				XmlReaderCache.Add(a);
			}
			return a;
		}
		public override void Read(System.Xml.XmlReader reader, AppendToItemFieldType target)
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
					// Every item type writes target.Item; if more than one appears, the last one read
					// is kept.
					switch (reader.LocalName)
					{
					case "Task":
						taskReader = TaskReader.GetReader("Task");
						target.Item = taskReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "Task");
						break;
					case "PostItem":
						postItemReader = PostItemReader.GetReader("PostItem");
						target.Item = postItemReader.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "PostItem");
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
					// Anything that is not an item payload is treated as part of the field
					// reference and passed to the base reader as ItemChangeDescriptionType.
					default:
						// The cast needs AppendToItemFieldType to derive from ItemChangeDescriptionType, because the shared update reader
						// works on that base type.
						this.baseReader.Read(reader, target);
						break;
					}
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				more = HasMoreNodes(reader);
			}
			while (more);
		}
	}
}
