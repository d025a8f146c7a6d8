using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a NonIndexableItemStatistic's Mailbox, ItemCount and ErrorMessage as child elements.
	/// </summary>
	internal class NonIndexableItemStatisticXmlWriter : TPC<JTY>
	{
		public NonIndexableItemStatisticXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static NonIndexableItemStatisticXmlWriter YE(string elementName, string xmlNamespace)
		{
		// Cached per namespace and element name, so the instance is reused across calls.
		NonIndexableItemStatisticXmlWriter instance=VE.T<NonIndexableItemStatisticXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new NonIndexableItemStatisticXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, JTY value)
		{
		// Without an element name only the three children are written.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// All three children are passed to ValueWriter unconditionally, in this order.
		ValueWriter.Write(writer, value.D, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.C, "ItemCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.O, "ErrorMessage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
