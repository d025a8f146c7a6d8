/*
 * Writes a MailboxHoldResult as the hold id and query followed by a MailboxHoldStatuses list, with
 * each status serialized by a cached MailboxHoldStatusXmlWriter. Both hold response writers
 * request it under the element name MailboxHoldResult in the messages namespace.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class MailboxHoldResultXmlWriter : XmlObjectWriter<MailboxHoldResult>
	{
		/// <summary>
		/// Reassigned from the cache inside the loop in Write.
		/// </summary>
		private MailboxHoldStatusXmlWriter holdStatusWriter;
		public MailboxHoldResultXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static MailboxHoldResultXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		MailboxHoldResultXmlWriter instance=XmlWriterCache.Find<MailboxHoldResultXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new MailboxHoldResultXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, MailboxHoldResult value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// The id and query always precede the status list.
		ValueWriter.Write(writer, value.HoldId, "HoldId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.Query, "Query", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// This wrapper is in the types namespace even when this writer's own element is in the
		// messages namespace.
		if(value.MailboxHoldStatuses!=null) {
		writer.WriteStartElement("t", "MailboxHoldStatuses", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(MailboxHoldStatus status in value.MailboxHoldStatuses) {
		holdStatusWriter=MailboxHoldStatusXmlWriter.GetWriter("MailboxHoldStatus", "http://schemas.microsoft.com/exchange/services/2006/types");
		holdStatusWriter.Write(writer, status);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
