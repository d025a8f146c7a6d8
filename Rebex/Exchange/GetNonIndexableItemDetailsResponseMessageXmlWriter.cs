/*
 * Writes a non-indexable item details response: the common response fields, then at most one
 * NonIndexableItemDetailsResult element in the messages namespace. The result writer in turn
 * writes the item and failed-mailbox lists.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class GetNonIndexableItemDetailsResponseMessageXmlWriter : XmlObjectWriter<GetNonIndexableItemDetailsResponseMessage>
	{
		private ResponseMessageXmlWriter baseWriter;
		private NonIndexableItemDetailsResultXmlWriter detailsResultWriter;
		public GetNonIndexableItemDetailsResponseMessageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		// Stored once and used by every Write call on this cached instance.
		baseWriter=ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}
		public static GetNonIndexableItemDetailsResponseMessageXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		GetNonIndexableItemDetailsResponseMessageXmlWriter instance=XmlWriterCache.Find<GetNonIndexableItemDetailsResponseMessageXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new GetNonIndexableItemDetailsResponseMessageXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, GetNonIndexableItemDetailsResponseMessage value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		baseWriter.Write(writer, value);
		// The result element is omitted entirely when the result is null.
		if(value.NonIndexableItemDetailsResult!=null) {
		// The cache key is the messages namespace followed by "/NonIndexableItemDetailsResult", so
		// every call after the first gets the same instance.
		detailsResultWriter=NonIndexableItemDetailsResultXmlWriter.GetWriter("NonIndexableItemDetailsResult", "http://schemas.microsoft.com/exchange/services/2006/messages");
		detailsResultWriter.Write(writer, value.NonIndexableItemDetailsResult);
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
