using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes an item set-field update: the base update fields come first, then the single item
	/// element that matches.
	/// </summary>
	internal class SetItemFieldSerializer : XmlObjectWriter<SetItemFieldType>
	{
		private ItemChangeDescriptionSerializer baseWriter;
		private MessageXmlWriter messageWriter;
		private CalendarItemXmlWriter calendarItemWriter;
		private ContactXmlWriter contactWriter;
		private DistributionListXmlWriter distributionListWriter;
		private ItemXmlWriter itemWriter;
		private MeetingCancellationXmlWriter meetingCancellationWriter;
		private MeetingMessageXmlWriter meetingMessageWriter;
		private MeetingRequestXmlWriter meetingRequestWriter;
		private MeetingResponseXmlWriter meetingResponseWriter;
		private PostItemXmlWriter postItemWriter;
		private TaskXmlWriter taskWriter;
		public SetItemFieldSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = ItemChangeDescriptionSerializer.GetInstance(null, xmlNamespace);
		}
		public static SetItemFieldSerializer GetWriter(string elementName, string xmlNamespace)
		{
			SetItemFieldSerializer instance = XmlWriterCache.Find<SetItemFieldSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new SetItemFieldSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, SetItemFieldType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// Base fields must come before the item element, because the child order in the XML
			// follows the call order.
			baseWriter.Write(writer, value);
			if (value.Item != null)
			{
				// Only an exact type match writes the item, so a derived type that is not listed
				// produces no item element.
				if (value.Item.GetType() == typeof(Message))
				{
					messageWriter = MessageXmlWriter.GetWriter("Message", "http://schemas.microsoft.com/exchange/services/2006/types");
					messageWriter.Write(writer, (Message)value.Item);
				}
				if (value.Item.GetType() == typeof(CalendarItem))
				{
					calendarItemWriter = CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types");
					calendarItemWriter.Write(writer, (CalendarItem)value.Item);
				}
				if (value.Item.GetType() == typeof(Contact))
				{
					contactWriter = ContactXmlWriter.GetWriter("Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
					contactWriter.Write(writer, (Contact)value.Item);
				}
				if (value.Item.GetType() == typeof(DistributionList))
				{
					distributionListWriter = DistributionListXmlWriter.GetWriter("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types");
					distributionListWriter.Write(writer, (DistributionList)value.Item);
				}
				// This is the plain item type, so it needs no cast, because Item is already of that
				// type.
				if (value.Item.GetType() == typeof(Item))
				{
					itemWriter = ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types");
					itemWriter.WriteObject(writer, value.Item);
				}
				if (value.Item.GetType() == typeof(MeetingCancellation))
				{
					meetingCancellationWriter = MeetingCancellationXmlWriter.GetWriter("MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingCancellationWriter.Write(writer, (MeetingCancellation)value.Item);
				}
				if (value.Item.GetType() == typeof(MeetingMessage))
				{
					meetingMessageWriter = MeetingMessageXmlWriter.GetWriter("MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingMessageWriter.Write(writer, (MeetingMessage)value.Item);
				}
				if (value.Item.GetType() == typeof(MeetingRequest))
				{
					meetingRequestWriter = MeetingRequestXmlWriter.GetWriter("MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingRequestWriter.Write(writer, (MeetingRequest)value.Item);
				}
				if (value.Item.GetType() == typeof(MeetingResponse))
				{
					meetingResponseWriter = MeetingResponseXmlWriter.GetWriter("MeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingResponseWriter.Write(writer, (MeetingResponse)value.Item);
				}
				if (value.Item.GetType() == typeof(PostItem))
				{
					postItemWriter = PostItemXmlWriter.GetWriter("PostItem", "http://schemas.microsoft.com/exchange/services/2006/types");
					postItemWriter.Write(writer, (PostItem)value.Item);
				}
				if (value.Item.GetType() == typeof(TaskItem))
				{
					taskWriter = TaskXmlWriter.GetWriter("Task", "http://schemas.microsoft.com/exchange/services/2006/types");
					taskWriter.Write(writer, (TaskItem)value.Item);
				}
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
