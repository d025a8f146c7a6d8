namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ArrayOfMessages.
	/// </summary>
	internal class WOC : BE<VGY> {
		private ZH messageDeserializer;
		private GF distributionListDeserializer;
		private CB meetingRequestDeserializer;
		private XI meetingMessageDeserializer;
		private CalendarItemReader calendarItemDeserializer;
		private MI meetingCancellationDeserializer;
		private YB postItemDeserializer;
		private OB taskDeserializer;
		private ZI contactDeserializer;
		private VH itemDeserializer;
		private DB meetingResponseDeserializer;

		/// <summary>
		/// Creates a new deserializer.
		/// </summary>
		public WOC(string D) : base(D) {
		}

		public static WOC UE(string D) {
			WOC wOC = ZE.R<WOC>(D);
			if (wOC == null) {
				wOC = new WOC(D);
				ZE.Q(wOC);
			}
			return wOC;
		}
		
		public override void WE(System.Xml.XmlReader D, VGY C)  {
			if (OE(D)) {
				AE(D);
			}

			// Starts from the items already in C.D, so repeated calls append rather than replace.
			// For example, 4 existing items plus 2 Message elements gives 6.
			System.Collections.Generic.List<AWY> list = ((C.D != null) ? new System.Collections.Generic.List<AWY>(C.D) : new System.Collections.Generic.List<AWY>());
			do {
				// Element names not listed below are passed over and add nothing to the list.
				if ((D.NodeType == System.Xml.XmlNodeType.Element) || (D.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (D.LocalName) {
					case "Message":
						this.messageDeserializer = ZH.UE("Message");
						list.Add(this.messageDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "Message");
						break;
					case "DistributionList":
						this.distributionListDeserializer = GF.UE("DistributionList");
						list.Add(this.distributionListDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "DistributionList");
						break;
					case "MeetingRequest":
						this.meetingRequestDeserializer = CB.UE("MeetingRequest");
						list.Add(this.meetingRequestDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "MeetingRequest");
						break;
					case "MeetingMessage":
						this.meetingMessageDeserializer = XI.UE("MeetingMessage");
						list.Add(this.meetingMessageDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "MeetingMessage");
						break;
					case "CalendarItem":
						this.calendarItemDeserializer = CalendarItemReader.UE("CalendarItem");
						list.Add(this.calendarItemDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "CalendarItem");
						break;
					case "MeetingCancellation":
						this.meetingCancellationDeserializer = MI.UE("MeetingCancellation");
						list.Add(this.meetingCancellationDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "MeetingCancellation");
						break;
					case "PostItem":
						this.postItemDeserializer = YB.UE("PostItem");
						list.Add(this.postItemDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "PostItem");
						break;
					case "Task":
						this.taskDeserializer = OB.UE("Task");
						list.Add(this.taskDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "Task");
						break;
					// Contact uses the same ZI deserializer that IYC uses for a mailbox contact.
					case "Contact":
						this.contactDeserializer = ZI.UE("Contact");
						list.Add(this.contactDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "Contact");
						break;
					// Item is the generic kind, used when the reply names no more specific type.
					case "Item":
						this.itemDeserializer = VH.UE("Item");
						list.Add(this.itemDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "Item");
						break;
					case "MeetingResponse":
						this.meetingResponseDeserializer = DB.UE("MeetingResponse");
						list.Add(this.meetingResponseDeserializer.WE(D.ReadSubtree()));
						this.TE(D, "MeetingResponse");
						break;
					}
				}
				if (YE) {
					AE(D);
				}
			} while (RE(D));
			// With no matching elements, the result is still an array, not null.
			C.D = list.ToArray();
		}
	}

}
