using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a FailedMailbox's Mailbox, ErrorCode, ErrorMessage and IsArchive as child elements.
	/// </summary>
	internal class FailedMailboxXmlWriter : TPC<ATY>
	{
		public FailedMailboxXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static FailedMailboxXmlWriter YE(string elementName, string xmlNamespace)
		{
		// Instances are shared through the cache, keyed by namespace and element name.
		FailedMailboxXmlWriter instance=VE.T<FailedMailboxXmlWriter>(xmlNamespace+"/"+elementName);
		if(instance==null){
			instance=new FailedMailboxXmlWriter(elementName, xmlNamespace);
			VE.J(instance);
			}
		return instance;
		}
		public override void WE(XmlWriter writer, ATY value)
		{
		// The end element below uses the same test, keeping start and end balanced.
		if(ElementName!=null) {
		writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
		}
		// All four children are passed to ValueWriter unconditionally, in this order.
		ValueWriter.Write(writer, value.D, "Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.C, "ErrorCode", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.O, "ErrorMessage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		ValueWriter.Write(writer, value.A, "IsArchive", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
		if(ElementName!=null) {
		writer.WriteEndElement();
		}
		}
	}
}
