using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a NonIndexableItemDetailsResult as optional Items and FailedMailboxes lists.
	/// </summary>
	internal class NonIndexableItemDetailsResultXmlWriter : TPC<YTY>
	{
		private NonIndexableItemDetailXmlWriter itemDetailWriter;
		private FailedMailboxXmlWriter failedMailboxWriter;
		public NonIndexableItemDetailsResultXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static NonIndexableItemDetailsResultXmlWriter YE(string elementName, string xmlNamespace)
		{
		NonIndexableItemDetailsResultXmlWriter instance=VE.T<NonIndexableItemDetailsResultXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new NonIndexableItemDetailsResultXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, YTY value)
		{
		// With a null element name only the two lists are written.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// A null list omits its wrapper element; an empty list writes an empty wrapper.
		if(value.D!=null) {
		writer.WriteStartElement("t", "Items", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(OTY item in value.D) {
		// Each item becomes a NonIndexableItemDetail element in the types namespace.
		itemDetailWriter=NonIndexableItemDetailXmlWriter.YE("NonIndexableItemDetail", "http://schemas.microsoft.com/exchange/services/2006/types");
		itemDetailWriter.WE(writer, item);
		}
		writer.WriteEndElement();
		}
		// FailedMailboxes always follows Items when both are present.
		if(value.C!=null) {
		writer.WriteStartElement("t", "FailedMailboxes", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(ATY mailbox in value.C) {
		// Each failed mailbox becomes a FailedMailbox element in the types namespace.
		failedMailboxWriter=FailedMailboxXmlWriter.YE("FailedMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
		failedMailboxWriter.WE(writer, mailbox);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
