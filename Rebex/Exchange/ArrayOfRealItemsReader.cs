/*
 * Reads a run of Exchange item elements into an ArrayOfRealItems by picking a reader for each
 * element from its local name and collecting the results into target.Items. GetReader shares
 * instances through XmlReaderCache. Read walks sibling nodes and hands each recognized element's
 * subtree to the reader for that name, then moves the outer reader past that element's end tag.
 * Element names not in the switch add nothing to the list. The list is written back only after the
 * loop, so target.Items keeps its old value until the whole run has been read.
 */
namespace Rebex.Exchange {

	/// <summary>
	/// Deserializer for ArrayOfMessages.
	/// </summary>
	internal class ArrayOfRealItemsReader : XmlObjectReader<ArrayOfRealItems> {
		/// <summary>
		/// Each of these fields is set from the cache just before Read uses it, and holds the
		/// reader for one element name.
		/// </summary>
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
		public ArrayOfRealItemsReader(string elementName) : base(elementName) {
		}

		/// <summary>
		/// Looks up a reader under elementName in XmlReaderCache and builds and registers a new one
		/// only when none is found, so callers passing the same name share one instance.
		/// </summary>
		public static ArrayOfRealItemsReader GetReader(string elementName) {
			ArrayOfRealItemsReader wOC = XmlReaderCache.Find<ArrayOfRealItemsReader>(elementName);
			if (wOC == null) {
				wOC = new ArrayOfRealItemsReader(elementName);
				XmlReaderCache.Add(wOC);
			}
			return wOC;
		}
		
		/// <summary>
		/// When IsAtStart is true, Advance steps forward once before the children are scanned.
		/// </summary>
		public override void Read(System.Xml.XmlReader reader, ArrayOfRealItems target)  {
			if (IsAtStart(reader)) {
				Advance(reader);
			}

			// Starts from the items already in target.Items, so repeated calls append rather than replace.
			// For example, 4 existing items plus 2 Message elements gives 6.
			System.Collections.Generic.List<Item> list = ((target.Items != null) ? new System.Collections.Generic.List<Item>(target.Items) : new System.Collections.Generic.List<Item>());
			do {
				// Only element and attribute nodes are dispatched by name; text, whitespace and
				// end tags fall through to the advance step.
				if ((reader.NodeType == System.Xml.XmlNodeType.Element) || (reader.NodeType == System.Xml.XmlNodeType.Attribute)) {
					switch (reader.LocalName) {
					case "Message":
						// The reader is fetched again on every match. ReadSubtree keeps it inside
						// this Message, and SkipToEndElement then brings the outer reader to the
						// closing Message tag so the loop resumes at the next sibling.
						this.messageDeserializer = MessageReader.GetReader("Message");
						list.Add(this.messageDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "Message");
						break;
					case "DistributionList":
						this.distributionListDeserializer = DistributionListReader.GetReader("DistributionList");
						list.Add(this.distributionListDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "DistributionList");
						break;
					case "MeetingRequest":
						this.meetingRequestDeserializer = MeetingRequestReader.GetReader("MeetingRequest");
						list.Add(this.meetingRequestDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "MeetingRequest");
						break;
					case "MeetingMessage":
						this.meetingMessageDeserializer = MeetingMessageReader.GetReader("MeetingMessage");
						list.Add(this.meetingMessageDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "MeetingMessage");
						break;
					case "CalendarItem":
						this.calendarItemDeserializer = CalendarItemReader.GetReader("CalendarItem");
						list.Add(this.calendarItemDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "CalendarItem");
						break;
					case "MeetingCancellation":
						this.meetingCancellationDeserializer = MeetingCancellationReader.GetReader("MeetingCancellation");
						list.Add(this.meetingCancellationDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "MeetingCancellation");
						break;
					case "PostItem":
						this.postItemDeserializer = PostItemReader.GetReader("PostItem");
						list.Add(this.postItemDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "PostItem");
						break;
					case "Task":
						this.taskDeserializer = TaskReader.GetReader("Task");
						list.Add(this.taskDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "Task");
						break;
					// Contact uses the same ContactReader that ResolutionReader uses for a mailbox contact.
					case "Contact":
						this.contactDeserializer = ContactReader.GetReader("Contact");
						list.Add(this.contactDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "Contact");
						break;
					// Plain Item elements go to ItemReader and land in the same list, in document
					// order alongside the typed items.
					case "Item":
						this.itemDeserializer = ItemReader.GetReader("Item");
						list.Add(this.itemDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "Item");
						break;
					case "MeetingResponse":
						this.meetingResponseDeserializer = MeetingResponseReader.GetReader("MeetingResponse");
						list.Add(this.meetingResponseDeserializer.Read(reader.ReadSubtree()));
						this.SkipToEndElement(reader, "MeetingResponse");
						break;
					}
				}
				// Advance runs only when NeedsAdvance is set, and HasMoreNodes decides whether
				// another sibling is examined.
				if (NeedsAdvance) {
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
			// For example, a Message, an unrecognized element and a Task yield two new entries in
			// that order, placed after any existing ones.
			target.Items = list.ToArray();
		}
	}

}
