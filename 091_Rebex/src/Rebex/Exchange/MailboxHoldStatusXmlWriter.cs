using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a MailboxHoldStatus's Mailbox, Status and AdditionalInfo as child elements.
	/// </summary>
	internal class MailboxHoldStatusXmlWriter : TPC<KTY>
	{
		public MailboxHoldStatusXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static MailboxHoldStatusXmlWriter YE(string elementName, string xmlNamespace)
		{
		// Cached per namespace and element name, so the instance is reused across calls.
		MailboxHoldStatusXmlWriter instance=VE.T<MailboxHoldStatusXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new MailboxHoldStatusXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, KTY value)
		{
		// Start and end are both guarded by the same test, keeping the element balanced.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// All three children are passed to ValueWriter unconditionally, in this order.
		ValueWriter.Write(writer, value.D, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.C, "Status", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.O, "AdditionalInfo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
