/*
 * Writes one distribution list member: its Key as an attribute on the member element, an optional
 * Mailbox child, and a Status element when that is flagged as set.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class DistributionListMemberXmlWriter : XmlObjectWriter<DistributionListMember>
	{
		private EmailAddressXmlWriter mailboxWriter;
		public DistributionListMemberXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static DistributionListMemberXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		DistributionListMemberXmlWriter instance=XmlWriterCache.Find<DistributionListMemberXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new DistributionListMemberXmlWriter(elementName, xmlNamespace);
			XmlWriterCache.Add(instance);
			}
		return instance;
		}
		public override void Write(XmlWriter writer, DistributionListMember value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
		}
		// Key must be written before any child element, because XmlWriter only accepts attributes
		// while the start tag is still open. With a null ElementName the attribute lands on the
		// caller's open element.
		ValueWriter.Write(writer, value.Key, "Key", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
		// A null mailbox leaves out the Mailbox element entirely, while Key and Status are still
		// handled.
		if(value.Mailbox!=null) {
		mailboxWriter=EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
		mailboxWriter.Write(writer, value.Mailbox);
		}
		// Status is written only when StatusSpecified is true, so an unset status produces no
		// element rather than a default value.
		if(value.StatusSpecified) {
		ValueWriter.Write(writer, value.Status, "Status", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
