namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ArrayOfMessages.
	/// </summary>
	internal class ArrayOfRealItemsReader : XmlObjectReader<ArrayOfRealItems> {
		private MessageReader messageDeserializer;
		private DistributionListReader distributionListDeserializer;
		private MeetingRequestReader meetingRequestDeserializer;
		private MeetingMessageReader meetingMessageDeserializer;
		private CalendarItemReader calendarItemDeserializer;
		private MeetingCancellationReader meetingCancellationDeserializer;
		private PostItemReader postItemDeserializer;
		private TaskReader taskDeserializer;
		private ContactReader contactDeserializer;
		private ItemReader itemDeserializer;
		private MeetingResponseReader meetingResponseDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public ArrayOfRealItemsReader(string D) : base(D) {
		}

		public static ArrayOfRealItemsReader GetReader(string D) {
			ArrayOfRealItemsReader wOC = XmlReaderCache.Find<ArrayOfRealItemsReader>(D);
			if (wOC == null) {
				wOC = new ArrayOfRealItemsReader(D);
				XmlReaderCache.Add(wOC);
			}
			return wOC;
		}
		
		public override void Read(System.Xml.XmlReader D, ArrayOfRealItems C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			// Starts from the items already in C.D, so repeated calls append rather than replace.
			// For example, 4 existing items plus 2 Message elements gives 6.
			System.Collections.Generic.List<Item> list = ((C.D != null) ? new System.Collections.Generic.List<Item>(C.D) : new System.Collections.Generic.List<Item>());
			do {
				// Element names not listed below are passed over and add nothing to the list.
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Message":
						this.messageDeserializer = MessageReader.GetReader("Message");
						list.Add(this.messageDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "Message");
						break;
					case "DistributionList":
						this.distributionListDeserializer = DistributionListReader.GetReader("DistributionList");
						list.Add(this.distributionListDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "DistributionList");
						break;
					case "MeetingRequest":
						this.meetingRequestDeserializer = MeetingRequestReader.GetReader("MeetingRequest");
						list.Add(this.meetingRequestDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "MeetingRequest");
						break;
					case "MeetingMessage":
						this.meetingMessageDeserializer = MeetingMessageReader.GetReader("MeetingMessage");
						list.Add(this.meetingMessageDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "MeetingMessage");
						break;
					case "CalendarItem":
						this.calendarItemDeserializer = CalendarItemReader.GetReader("CalendarItem");
						list.Add(this.calendarItemDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "CalendarItem");
						break;
					case "MeetingCancellation":
						this.meetingCancellationDeserializer = MeetingCancellationReader.GetReader("MeetingCancellation");
						list.Add(this.meetingCancellationDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "MeetingCancellation");
						break;
					case "PostItem":
						this.postItemDeserializer = PostItemReader.GetReader("PostItem");
						list.Add(this.postItemDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "PostItem");
						break;
					case "Task":
						this.taskDeserializer = TaskReader.GetReader("Task");
						list.Add(this.taskDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "Task");
						break;
					// Contact uses the same ContactReader that ResolutionReader uses for a mailbox contact.
					case "Contact":
						this.contactDeserializer = ContactReader.GetReader("Contact");
						list.Add(this.contactDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "Contact");
						break;
					// Item is the generic kind, used when the reply names no more specific type.
					case "Item":
						this.itemDeserializer = ItemReader.GetReader("Item");
						list.Add(this.itemDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "Item");
						break;
					case "MeetingResponse":
						this.meetingResponseDeserializer = MeetingResponseReader.GetReader("MeetingResponse");
						list.Add(this.meetingResponseDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "MeetingResponse");
						break;
					}
				}
				if (NeedsAdvance) {
					Advance(D);
				}
			} while (HasMoreNodes(D));
			// With no matching elements, the result is still an array, not null.
			C.D = list.ToArray();
		}
	}

}
