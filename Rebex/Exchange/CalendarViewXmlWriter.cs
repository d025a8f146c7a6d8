using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes date-range paging: the shared MaxEntriesReturned field comes first, then StartDate
	/// and EndDate.
	/// </summary>
	internal class CalendarViewXmlWriter : XmlObjectWriter<CalendarView>
	{
		private BasePagingXmlWriter baseWriter;
		public CalendarViewXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = BasePagingXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static CalendarViewXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			CalendarViewXmlWriter instance = XmlWriterCache.Find<CalendarViewXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new CalendarViewXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, CalendarView value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The shared paging field must come before the dates, because the element order
			// follows the call order.
			baseWriter.Write(writer, value);
			ValueWriter.Write(writer, value.StartDate, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.EndDate, "EndDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
