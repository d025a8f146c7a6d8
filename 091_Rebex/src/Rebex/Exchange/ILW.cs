using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes an item set-field update: the base update fields come first, then the single item
	/// element that matches.
	/// </summary>
	internal class ILW : TPC<CZY>
	{
		private ItemChangeDescriptionSerializer baseWriter;
		private DXC messageWriter;
		private CalendarItemXmlWriter calendarItemWriter;
		private DDW contactWriter;
		private DistributionListXmlWriter distributionListWriter;
		private MFC itemWriter;
		private JDW meetingCancellationWriter;
		private TDW meetingMessageWriter;
		private QDW meetingRequestWriter;
		private RDW meetingResponseWriter;
		private UDW postItemWriter;
		private GDW taskWriter;
		public ILW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = ItemChangeDescriptionSerializer.GetInstance(null, xmlNamespace);
		}
		public static ILW YE(string elementName, string xmlNamespace)
		{
			ILW instance = VE.T<ILW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ILW(elementName, xmlNamespace);
				VE.J(instance);
			}
			return instance;
		}
		public override void WE(XmlWriter writer, CZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			// Base fields must come before the item element, because the child order in the XML
			// follows the call order.
			baseWriter.WE(writer, (PVY)value);
			if (value.C != null)
			{
				// Only an exact type match writes the item, so a derived type that is not listed
				// produces no item element.
				if (value.C.GetType() == typeof(TWY))
				{
					messageWriter = DXC.YE("Message", "http://schemas.microsoft.com/exchange/services/2006/types");
					messageWriter.WE(writer, (TWY)(object)value.C);
				}
				if (value.C.GetType() == typeof(FWY))
				{
					calendarItemWriter = CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types");
					calendarItemWriter.WE(writer, (FWY)(object)value.C);
				}
				if (value.C.GetType() == typeof(TOY))
				{
					contactWriter = DDW.YE("Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
					contactWriter.WE(writer, (TOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(DTY))
				{
					distributionListWriter = DistributionListXmlWriter.GetWriter("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types");
					distributionListWriter.WE(writer, (DTY)(object)value.C);
				}
				// This is the plain item type, so it needs no cast, because C is already of that
				// type.
				if (value.C.GetType() == typeof(AWY))
				{
					itemWriter = MFC.YE("Item", "http://schemas.microsoft.com/exchange/services/2006/types");
					itemWriter.WE(writer, value.C);
				}
				if (value.C.GetType() == typeof(LOY))
				{
					meetingCancellationWriter = JDW.YE("MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingCancellationWriter.WE(writer, (LOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(GOY))
				{
					meetingMessageWriter = TDW.YE("MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingMessageWriter.WE(writer, (GOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(EOY))
				{
					meetingRequestWriter = QDW.YE("MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingRequestWriter.WE(writer, (EOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(NOY))
				{
					meetingResponseWriter = RDW.YE("MeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingResponseWriter.WE(writer, (NOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(VOY))
				{
					postItemWriter = UDW.YE("PostItem", "http://schemas.microsoft.com/exchange/services/2006/types");
					postItemWriter.WE(writer, (VOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(ZOY))
				{
					taskWriter = GDW.YE("Task", "http://schemas.microsoft.com/exchange/services/2006/types");
					taskWriter.WE(writer, (ZOY)(object)value.C);
				}
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
