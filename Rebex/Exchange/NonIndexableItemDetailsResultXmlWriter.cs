/*
 * Writes a NonIndexableItemDetailsResult as two optional lists, Items and FailedMailboxes, each
 * wrapped in a types-namespace element. Entries go through cached NonIndexableItemDetailXmlWriter
 * and FailedMailboxXmlWriter instances, which are held in fields refreshed inside the loops.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class NonIndexableItemDetailsResultXmlWriter : XmlObjectWriter<NonIndexableItemDetailsResult>
	{
		private NonIndexableItemDetailXmlWriter itemDetailWriter;
		private FailedMailboxXmlWriter failedMailboxWriter;
		public NonIndexableItemDetailsResultXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static NonIndexableItemDetailsResultXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		NonIndexableItemDetailsResultXmlWriter instance=XmlWriterCache.Find<NonIndexableItemDetailsResultXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new NonIndexableItemDetailsResultXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, NonIndexableItemDetailsResult value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// Items is written before FailedMailboxes. A null Items list skips only its own wrapper.
		if(value.Items!=null) {
		writer.WriteStartElement("t", "Items", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(NonIndexableItemDetail item in value.Items) {
		itemDetailWriter=NonIndexableItemDetailXmlWriter.GetWriter("NonIndexableItemDetail", "http://schemas.microsoft.com/exchange/services/2006/types");
		itemDetailWriter.Write(writer, item);
		}
		writer.WriteEndElement();
		}
		// For example, with Items null and FailedMailboxes holding two entries, the output is a
		// FailedMailboxes element with two FailedMailbox children and no Items element.
		if(value.FailedMailboxes!=null) {
		writer.WriteStartElement("t", "FailedMailboxes", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(FailedMailbox mailbox in value.FailedMailboxes) {
		failedMailboxWriter=FailedMailboxXmlWriter.GetWriter("FailedMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
		failedMailboxWriter.Write(writer, mailbox);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
