/*
 * Writes one MailboxHoldStatus as Mailbox, Status and AdditionalInfo elements, in that order.
 */
using System.Xml;

namespace Rebex.Exchange
{
	internal class MailboxHoldStatusXmlWriter : XmlObjectWriter<MailboxHoldStatus>
	{
		public MailboxHoldStatusXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static MailboxHoldStatusXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		MailboxHoldStatusXmlWriter instance=XmlWriterCache.Find<MailboxHoldStatusXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new MailboxHoldStatusXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		/// <summary>
		/// Unlike DistributionListMember, Status here has no Specified flag, so all three values
		/// are passed to ValueWriter on each call.
		/// </summary>
		public override void Write(XmlWriter writer, MailboxHoldStatus value)
		{
		// MailboxHoldResultXmlWriter asks for this writer with the element name MailboxHoldStatus,
		// so each status in the list gets its own wrapper.
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		ValueWriter.Write(writer, value.Mailbox, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.Status, "Status", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.AdditionalInfo, "AdditionalInfo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
