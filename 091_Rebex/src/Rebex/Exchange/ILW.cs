using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes an item set-field update: the base update fields come first, then the single item
	/// element that matches.
	/// </summary>
	internal class ILW : XmlObjectWriter<CZY>
	{
		private ItemChangeDescriptionSerializer baseWriter;
		private DXC messageWriter;
		private CalendarItemXmlWriter calendarItemWriter;
		private DDW contactWriter;
		private DistributionListXmlWriter distributionListWriter;
		private ItemXmlWriter itemWriter;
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
			ILW instance = XmlWriterCache.Find<ILW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ILW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, CZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// Base fields must come before the item element, because the child order in the XML
			// follows the call order.
			baseWriter.Write(writer, (PVY)value);
			if (value.C != null)
			{
				// Only an exact type match writes the item, so a derived type that is not listed
				// produces no item element.
				if (value.C.GetType() == typeof(TWY))
				{
					messageWriter = DXC.YE("Message", "http://schemas.microsoft.com/exchange/services/2006/types");
					messageWriter.Write(writer, (TWY)(object)value.C);
				}
				if (value.C.GetType() == typeof(FWY))
				{
					calendarItemWriter = CalendarItemXmlWriter.GetObjectXmlWriter("CalendarItem", "http://schemas.microsoft.com/exchange/services/2006/types");
					calendarItemWriter.Write(writer, (FWY)(object)value.C);
				}
				if (value.C.GetType() == typeof(TOY))
				{
					contactWriter = DDW.YE("Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
					contactWriter.Write(writer, (TOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(DistributionList))
				{
					distributionListWriter = DistributionListXmlWriter.GetWriter("DistributionList", "http://schemas.microsoft.com/exchange/services/2006/types");
					distributionListWriter.Write(writer, (DistributionList)(object)value.C);
				}
				// This is the plain item type, so it needs no cast, because C is already of that
				// type.
				if (value.C.GetType() == typeof(AWY))
				{
					itemWriter = ItemXmlWriter.GetWriter("Item", "http://schemas.microsoft.com/exchange/services/2006/types");
					itemWriter.WE(writer, value.C);
				}
				if (value.C.GetType() == typeof(LOY))
				{
					meetingCancellationWriter = JDW.YE("MeetingCancellation", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingCancellationWriter.Write(writer, (LOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(GOY))
				{
					meetingMessageWriter = TDW.YE("MeetingMessage", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingMessageWriter.Write(writer, (GOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(EOY))
				{
					meetingRequestWriter = QDW.YE("MeetingRequest", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingRequestWriter.Write(writer, (EOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(NOY))
				{
					meetingResponseWriter = RDW.YE("MeetingResponse", "http://schemas.microsoft.com/exchange/services/2006/types");
					meetingResponseWriter.Write(writer, (NOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(VOY))
				{
					postItemWriter = UDW.YE("PostItem", "http://schemas.microsoft.com/exchange/services/2006/types");
					postItemWriter.Write(writer, (VOY)(object)value.C);
				}
				if (value.C.GetType() == typeof(ZOY))
				{
					taskWriter = GDW.YE("Task", "http://schemas.microsoft.com/exchange/services/2006/types");
					taskWriter.Write(writer, (ZOY)(object)value.C);
				}
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
