using System.Xml;


namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a list of items, choosing the element name from each item's exact runtime type.
	/// </summary>
	internal class XFC: XmlObjectWriter<OWY>
	{
		
		private TDW meetingMessageSerializer;
		
		private CalendarItemXmlWriter calendarItemSerializer;
		
		private SDW acceptSharingInvitationSerializer;
		
        private RDW meetingResponseSerializer;
		
		private DXC messageSerializer;
		
		private UDW postItemSerializer;
 		
        private CCW postReplyItemSerializer;
		
		private YCW removeItemSerializer;
		
		private FDW replyAllToItemSerializer;
		
		private XDW replyToItemSerializer;
		
		private VDW suppressReadReceiptSerializer;
		
		private GDW taskSerializer;
		
		private OCW tentativelyAcceptItemSerializer;
		
		private DDW contactSerializer;
		
        private QDW meetingRequestSerializer;
		
		private IDW cancelCalendarItemSerializer;
		
		private MDW declineItemSerializer;
		
		private DistributionListXmlWriter distributionListSerializer;
		
		private BDW forwardItemSerializer;
		
		private ItemXmlWriter itemSerializer;
		
		private JDW meetingCancellationSerializer;
		
		private AcceptItemXmlWriter acceptItemSerializer;
		public XFC(string elementName, string xmlNamespace): 
				base(elementName, xmlNamespace)
		{
		}

		public static XFC YE (string elementName, string xmlNamespace)
		{
			XFC result = XmlWriterCache.Find<XFC>(xmlNamespace + "/" + elementName);

			if (result == null)
			{
				result = new XFC(elementName, xmlNamespace);

				XmlWriterCache.Add (result);
			}

			return result;
		}
		
		public override void Write(System.Xml.XmlWriter writer, OWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement (XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// A null list writes only the enclosing element, if there is one.
			if (value.D != null)
			{
				foreach (AWY item in value.D)
				{
					// The checks compare exact types, not "is", so a subclass is never written
					// under its base type's element. The base AWY check further down only matches
					// plain items.
					if (item.GetType() == typeof(GOY))
					{
						meetingMessageSerializer = TDW.YE("MeetingMessage", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						meetingMessageSerializer.Write(writer, (GOY)item);
					}
					
					// The checks are independent ifs with exact-type tests, so at most one branch
					// matches each item.
					if (item.GetType() == typeof(FWY))
					{
						calendarItemSerializer = CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						calendarItemSerializer.Write(writer, (FWY)item);
					}
					
					if (item.GetType() == typeof(BOY))
					{
						acceptSharingInvitationSerializer = SDW.YE("AcceptSharingInvitation", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						acceptSharingInvitationSerializer.Write(writer, (BOY)item);
					}
					
					if (item.GetType() == typeof(NOY))
					{
						meetingResponseSerializer = RDW.YE("MeetingResponse", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						meetingResponseSerializer.Write(writer, (NOY)item);
					}
					
					if (item.GetType() == typeof(TWY))
					{
                        messageSerializer = DXC.YE("Message",
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						messageSerializer.Write(writer, (TWY)item);
					}
					
					if (item.GetType() == typeof(VOY))
					{
						postItemSerializer = UDW.YE("PostItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						postItemSerializer.Write(writer, (VOY)item);
					}
					
					if (item.GetType() == typeof(JAY))
					{
						postReplyItemSerializer = CCW.YE("PostReplyItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						postReplyItemSerializer.Write(writer, (JAY)item);
					}
					
					if (item.GetType() == typeof(QAY))
					{
						removeItemSerializer = YCW.YE("RemoveItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						removeItemSerializer.Write(writer, (QAY)item);
					}
					
					if (item.GetType() == typeof(YAY))
					{
						replyAllToItemSerializer = FDW.YE("ReplyAllToItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						replyAllToItemSerializer.Write(writer, (YAY)item);
					}
					
					if (item.GetType() == typeof(OAY))
					{
						replyToItemSerializer = XDW.YE("ReplyToItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						replyToItemSerializer.Write(writer, (OAY)item);
					}
					
					if (item.GetType() == typeof(FOY))
					{
						suppressReadReceiptSerializer = VDW.YE("SuppressReadReceipt", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						suppressReadReceiptSerializer.Write(writer, (FOY)item);
					}
					
					if (item.GetType() == typeof(ZOY))
					{
						taskSerializer = GDW.YE("Task", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						taskSerializer.Write(writer, (ZOY)item);
					}
					
					if (item.GetType() == typeof(KAY))
					{
						tentativelyAcceptItemSerializer = OCW.YE("TentativelyAcceptItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						tentativelyAcceptItemSerializer.Write(writer, (KAY)item);
					}
					
					if (item.GetType() == typeof(TOY))
					{
						contactSerializer = DDW.YE("Contact", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						contactSerializer.Write(writer, (TOY)item);
					}
					
					if (item.GetType() == typeof(EOY))
					{
						meetingRequestSerializer = QDW.YE("MeetingRequest", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						meetingRequestSerializer.Write(writer, (EOY)item);
					}
					
					if (item.GetType() == typeof(CAY))
					{
						cancelCalendarItemSerializer = IDW.YE("CancelCalendarItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						cancelCalendarItemSerializer.Write(writer, (CAY)item);
					}
					
					if (item.GetType() == typeof(AAY))
					{
						declineItemSerializer = MDW.YE("DeclineItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						declineItemSerializer.Write(writer, (AAY)item);
					}
					
					if (item.GetType() == typeof(DistributionList))
					{
						distributionListSerializer = DistributionListXmlWriter.GetWriter("DistributionList", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						distributionListSerializer.Write(writer, (DistributionList)item);
					}
					
					if (item.GetType() == typeof(WAY))
					{
						forwardItemSerializer = BDW.YE("ForwardItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						forwardItemSerializer.Write(writer, (WAY)item);
					}
					
					// A plain item goes out as Item through the generic item serializer, with no
					// cast needed.
					if (item.GetType() == typeof(AWY))
					{
						itemSerializer = ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						itemSerializer.Write(writer, item);
					}
					
					if (item.GetType() == typeof(LOY))
					{
						meetingCancellationSerializer = JDW.YE("MeetingCancellation", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						meetingCancellationSerializer.Write(writer, (LOY)item);
					}
					
					// An item of any type not listed here matches no branch and is skipped without
					// output.
					if (item.GetType() == typeof(UWY))
					{
						acceptItemSerializer = AcceptItemXmlWriter.GetObjectXmlWriter("AcceptItem", 
								"http://schemas.microsoft.com/exchange/services/2006/types");
						
						acceptItemSerializer.Write(writer, (UWY)item);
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
