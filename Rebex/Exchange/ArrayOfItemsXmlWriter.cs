using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a list of items, choosing the element name from each item's exact runtime type.
	/// </summary>
	internal class ArrayOfItemsXmlWriter: XmlObjectWriter<ArrayOfItems>
	{
		
		private MeetingMessageXmlWriter meetingMessageSerializer;
		
		private CalendarItemXmlWriter calendarItemSerializer;
		
		private AcceptSharingInvitationXmlWriter acceptSharingInvitationSerializer;
		
        private MeetingResponseXmlWriter meetingResponseSerializer;
		
		private MessageXmlWriter messageSerializer;
		
		private PostItemXmlWriter postItemSerializer;
 		
        private PostReplyItemXmlWriter postReplyItemSerializer;
		
		private RemoveItemXmlWriter removeItemSerializer;
		
		private ReplyAllToItemXmlWriter replyAllToItemSerializer;
		
		private ReplyToItemXmlWriter replyToItemSerializer;
		
		private SuppressReadReceiptXmlWriter suppressReadReceiptSerializer;
		
		private TaskXmlWriter taskSerializer;
		
		private TentativelyAcceptItemXmlWriter tentativelyAcceptItemSerializer;
		
		private ContactXmlWriter contactSerializer;
		
        private MeetingRequestXmlWriter meetingRequestSerializer;
		
		private CancelCalendarItemXmlWriter cancelCalendarItemSerializer;
		
		private DeclineItemXmlWriter declineItemSerializer;
		
		private DistributionListXmlWriter distributionListSerializer;
		
		private ForwardItemXmlWriter forwardItemSerializer;
		
		private ItemXmlWriter itemSerializer;
		
		private MeetingCancellationXmlWriter meetingCancellationSerializer;
		
		private AcceptItemXmlWriter acceptItemSerializer;
		public ArrayOfItemsXmlWriter(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static ArrayOfItemsXmlWriter GetWriter (string elementName, string xmlNamespace)
		{
			ArrayOfItemsXmlWriter result = XmlWriterCache.Find<ArrayOfItemsXmlWriter>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new ArrayOfItemsXmlWriter(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, ArrayOfItems value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// A null list writes only the enclosing element, if there is one.
			if (value.Items != null)
			{
				foreach (Item item in value.Items)
				{
					// The checks compare exact types, not "is", so a subclass is never written
					// under its base type's element. The base Item check further down only matches
					// plain items.
					if (item.GetType() == typeof(MeetingMessage))
					{
						meetingMessageSerializer = MeetingMessageXmlWriter.GetWriter("MeetingMessage", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						meetingMessageSerializer.Write(writer, (MeetingMessage)item);
					}
					
					// The checks are independent ifs with exact-type tests, so at most one branch
					// matches each item.
					if (item.GetType() == typeof(CalendarItem))
					{
						calendarItemSerializer = CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						calendarItemSerializer.Write(writer, (CalendarItem)item);
					}
					
					if (item.GetType() == typeof(AcceptSharingInvitation))
					{
						acceptSharingInvitationSerializer = AcceptSharingInvitationXmlWriter.GetWriter("AcceptSharingInvitation", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						acceptSharingInvitationSerializer.Write(writer, (AcceptSharingInvitation)item);
					}
					
					if (item.GetType() == typeof(MeetingResponse))
					{
						meetingResponseSerializer = MeetingResponseXmlWriter.GetWriter("MeetingResponse", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						meetingResponseSerializer.Write(writer, (MeetingResponse)item);
					}
					
					if (item.GetType() == typeof(Message))
					{
                        messageSerializer = MessageXmlWriter.GetWriter("Message",
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						messageSerializer.Write(writer, (Message)item);
					}
					
					if (item.GetType() == typeof(PostItem))
					{
						postItemSerializer = PostItemXmlWriter.GetWriter("PostItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						postItemSerializer.Write(writer, (PostItem)item);
					}
					
					if (item.GetType() == typeof(PostReplyItem))
					{
						postReplyItemSerializer = PostReplyItemXmlWriter.GetWriter("PostReplyItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						postReplyItemSerializer.Write(writer, (PostReplyItem)item);
					}
					
					if (item.GetType() == typeof(RemoveItem))
					{
						removeItemSerializer = RemoveItemXmlWriter.GetWriter("RemoveItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						removeItemSerializer.Write(writer, (RemoveItem)item);
					}
					
					if (item.GetType() == typeof(ReplyAllToItem))
					{
						replyAllToItemSerializer = ReplyAllToItemXmlWriter.GetWriter("ReplyAllToItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						replyAllToItemSerializer.Write(writer, (ReplyAllToItem)item);
					}
					
					if (item.GetType() == typeof(ReplyToItem))
					{
						replyToItemSerializer = ReplyToItemXmlWriter.GetWriter("ReplyToItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						replyToItemSerializer.Write(writer, (ReplyToItem)item);
					}
					
					if (item.GetType() == typeof(SuppressReadReceipt))
					{
						suppressReadReceiptSerializer = SuppressReadReceiptXmlWriter.GetWriter("SuppressReadReceipt", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						suppressReadReceiptSerializer.Write(writer, (SuppressReadReceipt)item);
					}
					
					if (item.GetType() == typeof(TaskItem))
					{
						taskSerializer = TaskXmlWriter.GetWriter("Task", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						taskSerializer.Write(writer, (TaskItem)item);
					}
					
					if (item.GetType() == typeof(TentativelyAcceptItem))
					{
						tentativelyAcceptItemSerializer = TentativelyAcceptItemXmlWriter.GetWriter("TentativelyAcceptItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						tentativelyAcceptItemSerializer.Write(writer, (TentativelyAcceptItem)item);
					}
					
					if (item.GetType() == typeof(Contact))
					{
						contactSerializer = ContactXmlWriter.GetWriter("Contact", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						contactSerializer.Write(writer, (Contact)item);
					}
					
					if (item.GetType() == typeof(MeetingRequest))
					{
						meetingRequestSerializer = MeetingRequestXmlWriter.GetWriter("MeetingRequest", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						meetingRequestSerializer.Write(writer, (MeetingRequest)item);
					}
					
					if (item.GetType() == typeof(CancelCalendarItem))
					{
						cancelCalendarItemSerializer = CancelCalendarItemXmlWriter.GetWriter("CancelCalendarItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						cancelCalendarItemSerializer.Write(writer, (CancelCalendarItem)item);
					}
					
					if (item.GetType() == typeof(DeclineItem))
					{
						declineItemSerializer = DeclineItemXmlWriter.GetWriter("DeclineItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						declineItemSerializer.Write(writer, (DeclineItem)item);
					}
					
					if (item.GetType() == typeof(DistributionList))
					{
						distributionListSerializer = DistributionListXmlWriter.GetWriter("DistributionList", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						distributionListSerializer.Write(writer, (DistributionList)item);
					}
					
					if (item.GetType() == typeof(ForwardItem))
					{
						forwardItemSerializer = ForwardItemXmlWriter.GetWriter("ForwardItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						forwardItemSerializer.Write(writer, (ForwardItem)item);
					}
					
					// A plain item goes out as Item through the generic item serializer, with no
					// cast needed.
					if (item.GetType() == typeof(Item))
					{
						itemSerializer = ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						itemSerializer.Write(writer, item);
					}
					
					if (item.GetType() == typeof(MeetingCancellation))
					{
						meetingCancellationSerializer = MeetingCancellationXmlWriter.GetWriter("MeetingCancellation", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						meetingCancellationSerializer.Write(writer, (MeetingCancellation)item);
					}
					
					// An item of any type not listed here matches no branch and is skipped without
					// output.
					if (item.GetType() == typeof(AcceptItem))
					{
						acceptItemSerializer = AcceptItemXmlWriter.GetObjectXmlWriter("AcceptItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						acceptItemSerializer.Write(writer, (AcceptItem)item);
					}
					
				}
				
			}
			
			if (ElementName != null)
			{
				writer.WriteEndElement ();
			}
		}
	}
}
