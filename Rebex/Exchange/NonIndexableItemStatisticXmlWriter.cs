/*
 * Writes one NonIndexableItemStatistic as Mailbox, ItemCount and ErrorMessage elements, in that
 * order.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class NonIndexableItemStatisticXmlWriter : XmlObjectWriter<NonIndexableItemStatistic>
	{
		public NonIndexableItemStatisticXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static NonIndexableItemStatisticXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		NonIndexableItemStatisticXmlWriter instance=XmlWriterCache.Find<NonIndexableItemStatisticXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new NonIndexableItemStatisticXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		/// <summary>
		/// Each of the three values is passed on every call, and no flag here skips ErrorMessage or
		/// ItemCount.
		/// </summary>
		public override void Write(XmlWriter writer, NonIndexableItemStatistic value)
		{
		// The statistics response writer requests this writer with the element name
		// NonIndexableItemStatistic, so each entry is wrapped.
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		ValueWriter.Write(writer, value.Mailbox, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.ItemCount, "ItemCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.ErrorMessage, "ErrorMessage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
