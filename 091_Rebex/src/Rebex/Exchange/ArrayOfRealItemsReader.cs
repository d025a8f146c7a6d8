namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ArrayOfMessages.
	/// </summary>
	internal class WOC : XmlObjectReader<VGY> {
		private MessageReader messageDeserializer;
		private GF distributionListDeserializer;
		private CB meetingRequestDeserializer;
		private MeetingMessageReader meetingMessageDeserializer;
		private CalendarItemReader calendarItemDeserializer;
		private MeetingCancellationReader meetingCancellationDeserializer;
		private YB postItemDeserializer;
		private OB taskDeserializer;
		private ContactReader contactDeserializer;
		private ItemReader itemDeserializer;
		private DB meetingResponseDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public WOC(string D) : base(D) {
		}

		public static WOC GetReader(string D) {
			WOC wOC = XmlReaderCache.Find<WOC>(D);
			if (wOC == null) {
				wOC = new WOC(D);
				XmlReaderCache.Add(wOC);
			}
			return wOC;
		}
		
		public override void Read(System.Xml.XmlReader D, VGY C)  {
			if (IsAtStart(D)) {
				Advance(D);
			}

			// Starts from the items already in C.D, so repeated calls append rather than replace.
			// For example, 4 existing items plus 2 Message elements gives 6.
			System.Collections.Generic.List<AWY> list = ((C.D != null) ? new System.Collections.Generic.List<AWY>(C.D) : new System.Collections.Generic.List<AWY>());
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
						this.distributionListDeserializer = GF.GetReader("DistributionList");
						list.Add(this.distributionListDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "DistributionList");
						break;
					case "MeetingRequest":
						this.meetingRequestDeserializer = CB.GetReader("MeetingRequest");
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
						this.postItemDeserializer = YB.GetReader("PostItem");
						list.Add(this.postItemDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "PostItem");
						break;
					case "Task":
						this.taskDeserializer = OB.GetReader("Task");
						list.Add(this.taskDeserializer.Read(D.ReadSubtree()));
						this.SkipToEndElement(D, "Task");
						break;
					// Contact uses the same ContactReader that IYC uses for a mailbox contact.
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
						this.meetingResponseDeserializer = DB.GetReader("MeetingResponse");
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
