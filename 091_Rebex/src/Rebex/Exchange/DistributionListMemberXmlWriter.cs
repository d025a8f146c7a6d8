using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a distribution list member: Key as an attribute, then an optional Mailbox and an
	/// optional Status.
	/// </summary>
	internal class DistributionListMemberXmlWriter : TPC<CTY>
	{
		private SBC mailboxWriter;
		public DistributionListMemberXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static DistributionListMemberXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
		DistributionListMemberXmlWriter instance=VE.T<DistributionListMemberXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new DistributionListMemberXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, CTY value)
		{
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// Key is written first because attributes must precede any child element on the same
		// element.
		ValueWriter.Write(writer, value.A, "Key", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
		// A null Mailbox is skipped, so no Mailbox element appears.
		if(value.D!=null) {
		mailboxWriter=SBC.YE("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
		mailboxWriter.WE(writer, value.D);
		}
		// Status is written only when its Specified flag is set.
		if(value.O) {
		ValueWriter.Write(writer, value.C, "Status", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
