using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes date-range paging: the shared MaxEntriesReturned field comes first, then StartDate
	/// and EndDate.
	/// </summary>
	internal class DNW : XmlObjectWriter<TZY>
	{
		private XLW baseWriter;
		public DNW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = XLW.YE(null, xmlNamespace);
		}
		public static DNW YE(string elementName, string xmlNamespace)
		{
			DNW instance = XmlWriterCache.Find<DNW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new DNW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, TZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The shared paging field must come before the dates, because the element order
			// follows the call order.
			baseWriter.WE(writer, value);
			ValueWriter.Write(writer, value.T, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.J, "EndDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
