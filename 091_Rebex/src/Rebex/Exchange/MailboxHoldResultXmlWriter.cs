using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a MailboxHoldResult: HoldId, Query, then the optional MailboxHoldStatuses list.
	/// </summary>
	internal class MailboxHoldResultXmlWriter : TPC<QTY>
	{
		private MailboxHoldStatusXmlWriter holdStatusWriter;
		public MailboxHoldResultXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static MailboxHoldResultXmlWriter YE(string elementName, string xmlNamespace)
		{
		// Shared cached instance per namespace and element name.
		MailboxHoldResultXmlWriter instance=VE.T<MailboxHoldResultXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new MailboxHoldResultXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, QTY value)
		{
		// With a null element name only the children are written.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		ValueWriter.Write(writer, value.D, "HoldId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.C, "Query", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		// A null list omits MailboxHoldStatuses; an empty list writes an empty wrapper.
		if(value.O!=null) {
		writer.WriteStartElement("t", "MailboxHoldStatuses", "http://schemas.microsoft.com/exchange/services/2006/types");
		foreach(KTY status in value.O) {
		// Each status becomes a MailboxHoldStatus element in the types namespace.
		holdStatusWriter=MailboxHoldStatusXmlWriter.YE("MailboxHoldStatus", "http://schemas.microsoft.com/exchange/services/2006/types");
		holdStatusWriter.WE(writer, status);
		}
		writer.WriteEndElement();
		}
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
